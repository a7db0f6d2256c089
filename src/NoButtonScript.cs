/*
 * Backs the confirm dialog's no button: DisableMenu hides the message and both the yes and no
 * buttons and shows the menu button again.
 */
using UnityEngine;

public class NoButtonScript : MonoBehaviour{

    public GameObject yesButton;
    public GameObject noButton;
    public GameObject confirmMessage;
    public HamburgerMenu hamburgerMenuScript;
    // Start is called before the first frame update
    void Start()
    {
        // GameObject.Find returns only active objects, so if the message or either button is
        // inactive when Start runs, its field stays null and DisableMenu does nothing.
        hamburgerMenuScript = GameObject.Find("MenuButton").GetComponent<HamburgerMenu>();
        confirmMessage = GameObject.Find("ConfirmMessage");
        yesButton = GameObject.Find("YesButton");
        noButton = GameObject.Find("NoButton");
    }

    public void DisableMenu(){


        if (confirmMessage != null && yesButton != null && noButton != null && hamburgerMenuScript.menuButton != null)
        {
            confirmMessage.SetActive(false);
            hamburgerMenuScript.menuButton.SetActive(true);
            yesButton.SetActive(false);
            noButton.SetActive(false);
        }
    }


}
