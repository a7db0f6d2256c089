/*
 * Moves a tutorial food item and shows or hides its info panel to match the tutorial's pause state
 * and stage. While the tutorial runs and its canvas is shown, Update moves the item down at 2
 * units per second unless it is tagged InBasket, and closes an open panel. The info button appears
 * only during TutorialMove's stage four. tutorialInfo opens or closes the panel and pauses or
 * resumes the tutorial with it; it also sets infoSeen, which TutorialMove reads to finish stage
 * four.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TutorialFood : MonoBehaviour
{
    private TutorialMove move;
    private TutorialPause pause;
    private UIController UI;

    private Vector2 initialSpeed;
    private float initialGravity;

    internal ScrollRect scrollView;

    internal bool infoSeen;

    internal bool tutorialInfoOn;
    internal GameObject infoButton;

    private void Awake()
    {
        move = FindObjectOfType<TutorialMove>();
        pause = FindObjectOfType<TutorialPause>();
        UI = FindObjectOfType<UIController>();
        initialSpeed = gameObject.GetComponent<Rigidbody2D>().velocity;
        initialGravity = gameObject.GetComponent<Rigidbody2D>().gravityScale;

        infoButton = gameObject.transform.Find("Canvas/InfoButton").gameObject;
        scrollView = infoButton.transform.Find("Info").GetComponent<ScrollRect>();
        scrollView.gameObject.SetActive(false);
        infoButton.SetActive(false);
    }

    public void Update()
    {
        // A paused item still falling returns before the info button update; an item already in
        // the basket falls through to it.
        if (pause.tutorialPaused == true)
        {
            if (gameObject != null && gameObject.tag != "InBasket")
            {
                return;
            }
        }
        else if(pause.tutorialPaused == false && UI.tutorialCanvasIsOn == true)

        {
            if (gameObject != null)
            {
                if (gameObject.tag == "InBasket")
                {
                    return;
                }
                transform.Translate(Vector3.down * 2f * Time.deltaTime);
            }
            // Resuming with the pause button therefore closes an open panel and clears
            // tutorialInfoOn, so the next tutorialInfo call opens the panel again.
            if (scrollView.gameObject.activeSelf)
            {
                scrollView.gameObject.SetActive(false);
                tutorialInfoOn = false;
            }
        }

        // The button is visible only in stage four, the stage whose task is opening the info
        // panel.
        if (move.stageFour == true)
        {
            infoButton.SetActive(true);
        }
        else
        {
            infoButton.SetActive(false);
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Floor")
        {
            Destroy(gameObject);
            // Clearing itemFalling lets TutorialMove schedule the next food.
            move.itemFalling = false;
        }
        if (other.tag == "Basket")
        {
            // Once the item is caught, its info button stops responding.
            gameObject.transform.Find("Canvas/InfoButton").GetComponent<Button>().enabled = false;
        }
    }

    public void tutorialInfo()
    {
        tutorialInfoOn = !tutorialInfoOn;
        scrollView.gameObject.SetActive(tutorialInfoOn);

        if (tutorialInfoOn)
        {
            infoSeen = true;
            // This writes the pause flag and button label directly, using the same labels as
            // TutorialPause, but it leaves hasPaused unset, so opening the panel does not complete
            // stage three.
            pause.tutorialPaused = true;
            pause.pauseButtonText.text = " > ";
        }
        else if (!tutorialInfoOn)
        {
            pause.tutorialPaused = false;
            pause.pauseButtonText.text = " I I ";
        }
    }
}
