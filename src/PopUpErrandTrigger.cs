/*
 * When the player enters this trigger and the popup is closed, copies the text from
 * messageObject's TextMeshProUGUI into the PopUpErrand and opens it.
 */
using UnityEngine;
using TMPro;

public class PopUpErrandTrigger : MonoBehaviour
{
    [SerializeField] private PopUpErrand popUpErrand;
    [SerializeField] private GameObject messageObject;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && !popUpErrand.IsShowing())
        {
            TextMeshProUGUI textMeshProUGUI = messageObject.GetComponent<TextMeshProUGUI>();
            // Nothing opens if messageObject has no TextMeshProUGUI component.
            if (textMeshProUGUI != null)
            {
                popUpErrand.ShowPopupMessage(textMeshProUGUI.text);
            }
        }
    }
}
