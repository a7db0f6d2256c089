/*
 * Popup panel with the same behaviour as PopUpErrand: hidden at start, opened with a message by
 * ShowPopupMessage, closed by its button and tracked through isShowing.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class PopUpMessage : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI messageText;
    [SerializeField] private Button closeButton;
    private bool isShowing = false;

    private void Start()
    {
        HidePopupMessage();

        closeButton.onClick.AddListener(HidePopupMessage);
    }

    public void ShowPopupMessage(string message)
    {
        messageText.text = message;
        gameObject.SetActive(true);
        isShowing = true;
    }

    public void HidePopupMessage()
    {
        // Deactivates the GameObject this component sits on, so the whole panel disappears with
        // it.
        gameObject.SetActive(false);
        isShowing = false;
    }

    public bool IsShowing()
    {
        return isShowing;
    }
}
