using UnityEngine;

/// <summary>
/// The menu button: pressing it opens the quit confirmation and hides the button;
/// NoButtonScript.DisableMenu closes the confirmation and brings the button back.
/// </summary>
public class HamburgerMenu : MonoBehaviour
{
    public GameObject menuButton;
    public GameObject confirmMessage;
    public GameObject yesButton;
    public GameObject noButton;

    void Start()
    {
        // NoButtonScript finds the prompt by name in its Start, so it is hidden only here, after
        // that lookup.
        ShowConfirmation(false);
    }

    public void OpenMenu()
    {
        ShowConfirmation(true);
        menuButton.SetActive(false);
    }

    private void ShowConfirmation(bool isShown)
    {
        confirmMessage.SetActive(isShown);
        yesButton.SetActive(isShown);
        noButton.SetActive(isShown);
    }
}
