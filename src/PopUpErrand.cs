/*
 * Popup panel that hides itself at start, shows a given message when ShowPopupMessage is called
 * and hides again from its close button. isShowing mirrors the active state, so callers such as
 * PopUpErrandTrigger can avoid reopening it.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class PopUpErrand : MonoBehaviour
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
