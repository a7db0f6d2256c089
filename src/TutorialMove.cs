/*
 * Runs a staged tutorial on the basket it is attached to and lets the player drag that basket
 * sideways with the mouse. Each stage method sets one stage flag and swaps the help texts. Update
 * checks the current stage's flag and the task flags set by TutorialSticky, TutorialPause,
 * TutorialFood and the drag code. It schedules food spawns with Invoke and, once a task is done,
 * shows feedback and invokes the next stage after a delay. StageOne starts or restarts the
 * tutorial.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

public class TutorialMove : MonoBehaviour
{
    private Rigidbody2D rb;
    private bool isGrabbed;
    private Vector3 grabOffset;
    /// <summary>
    /// These are the bounds, in world units, within which OnMouseDrag keeps the basket's x.
    /// </summary>
    public float minX = -9.15f;
    public float maxX = 9.12f;
    /// <summary>
    /// Captured in Awake; ReturnBasket moves the basket back here, and the drag code measures
    /// distance from it.
    /// </summary>
    public Vector3 originalPos;

    private Camera mainCamera;
    private float initialTouchX;
    private Vector3 initialObjectPosition;

    /// <summary>
    /// Counts the foods dropped in stage three; only StageOne sets it back to zero.
    /// </summary>
    private int fallcount;
    public bool stageOne;
    public bool stageTwo;
    public bool stageThree;
    public bool stageFour;
    public bool stageFive;
    public bool finalStage;
    public bool hasMovedBasket;
    public bool secondTask;
    public bool thirdTask;
    public bool fourthTask;
    public bool fifthTask;
    /// <summary>
    /// Set when Update schedules a spawn; cleared when the food hits the floor, when TutorialSticky
    /// catches it, or when SpawnTutorialFood declines to spawn. While it is set, Update schedules
    /// no further food.
    /// </summary>
    internal bool itemFalling;
    public bool tutorialPaused;
    internal bool basketCleared;

    internal GameObject[] tutorialFoodInBasket;
    internal GameObject[] fallingTutorialFoods;
    public GameObject tutorialFood;
    public GameObject[] tutorialFoods;
    public Transform tutorialFoodSpawn;

    internal GameObject sticky;
    internal GameObject tutorialInfoBackground;
    internal GameObject tutorialFeedbackBackground;
    internal GameObject tutorialPointsBackground;


    private Vector3 touchOffset;
    private Vector3 initialPosition;
    private Vector3 offset;
    private float offsetX;
    private Vector3 touchPosition;
    internal Button pauseButton;
    private Button tutorialBackButton;

    private UIController UI;
    private TutorialFood food;
    private TutorialPause pause;
    private TutorialSticky stickyScript;

    /// <summary>
    /// Holds the most recent food from SpawnTutorialFood; stage four reads its infoSeen flag.
    /// </summary>
    internal TutorialFood currentFood;

    private TextMeshProUGUI tutorialPointsText;
    private TextMeshProUGUI debug;

    /// <summary>
    /// Each object looked up by name must exist in the scene at load, since calling GetComponent on
    /// a null result from GameObject.Find throws.
    /// </summary>
    private void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
        originalPos = gameObject.transform.position;
        mainCamera = Camera.main;
        UI = FindObjectOfType<UIController>();
        food = FindObjectOfType<TutorialFood>();
        pause = FindObjectOfType<TutorialPause>();
        stickyScript = FindObjectOfType<TutorialSticky>();
        sticky = GameObject.Find("TutorialSticky");
        pauseButton = GameObject.Find("TutorialPause").GetComponent<Button>();
        tutorialBackButton = GameObject.Find("TutorialBackButton").GetComponent<Button>();
        tutorialPointsText = GameObject.Find("tutorialPointsText").GetComponent<TextMeshProUGUI>();
        tutorialInfoBackground = GameObject.Find("tutorialInfoBackground");
        tutorialFeedbackBackground = GameObject.Find("backgroundFeedback");
        tutorialPointsBackground = GameObject.Find("backgroundPoints");
    }

    void Start()
    {
        ResetTutorial();
    }

    /// <summary>
    /// Clears every stage and task flag, hides the help texts, destroys leftover foods and moves
    /// the basket back. Only StageOne resets fallcount, the sticky points and basketCleared, and
    /// UI.tutorialCompleted is left as it is.
    /// </summary>
    public void ResetTutorial()
    {
        stageOne = false;
        stageTwo = false;
        stageThree = false;
        stageFour = false;
        stageFive = false;
        finalStage = false;
        pause.tutorialPaused = false;
        UI.tutorialOn = false;
        itemFalling = false;
        UI.aboutInfoText.enabled = false;
        UI.aboutItemsText.enabled = false;
        UI.aboutPauseText.enabled = false;
        UI.aboutPointsText.enabled = false;
        UI.aboutBasketText.enabled = false;
        hasMovedBasket = false;
        secondTask = false;
        thirdTask = false;
        fourthTask = false;
        fifthTask = false;
        UI.tutorialFeedbackText.text = " ";

        // Caught foods carry the InBasket tag set by TutorialSticky and falling foods keep the
        // tutorialFood tag, so these two searches remove both kinds.
        tutorialFoodInBasket = GameObject.FindGameObjectsWithTag("InBasket");
        if (tutorialFoodInBasket != null && tutorialFoodInBasket.Length > 0)
        {
            foreach (GameObject foodObject in tutorialFoodInBasket)
            {
                Destroy(foodObject);
            }

        }

        fallingTutorialFoods = GameObject.FindGameObjectsWithTag("tutorialFood");
        if (fallingTutorialFoods != null && fallingTutorialFoods.Length > 0)
        {
            foreach (GameObject foodObject in fallingTutorialFoods)
            {
                Destroy(foodObject);
            }
        }

        ReturnBasket();
    }

    /// <summary>
    /// Starts or restarts the tutorial from a reset scene, then turns on stage one and its help
    /// text; the pause button stays disabled until StageThree enables it.
    /// </summary>
    internal void StageOne()
    {
        ResetTutorial();

        // Cancels stage changes and food spawns still scheduled from an earlier run so they can't
        // jump a restarted tutorial ahead or drop a stale food into it.
        CancelInvoke("SpawnTutorialFood");
        CancelInvoke("SpawnRandomTutorialFoods");
        CancelInvoke("StageOne");
        CancelInvoke("StageTwo");
        CancelInvoke("StageThree");
        CancelInvoke("StageFour");
        CancelInvoke("StageFive");
        CancelInvoke("FinalStage");
        // ResetTutorial cleared UI.tutorialOn, so it is set again here; stages two and three
        // invoke their next stage only while it holds.
        UI.tutorialOn = true;
        stageOne = true;
        stageTwo = false;
        stageThree = false;
        stageFour = false;
        stageFive = false;
        finalStage = false;
        UI.tutorialFeedbackText.text = " ";
        UI.aboutBasketText.enabled = true;
        tutorialInfoBackground.SetActive(true);
        pauseButton.interactable = false;
        basketCleared = false;
        // Sticky points and the foods of stage three reset here so each run counts from zero.
        stickyScript.points = 0;
        fallcount = 0;
        tutorialPointsText.text = "Pisteet: ";
        tutorialFeedbackBackground.SetActive(false);
        tutorialPointsBackground.SetActive(false);
    }

    internal void StageTwo()
    {
        stageOne = false;
        stageTwo = true;
        UI.tutorialFeedbackText.text = " ";
        tutorialFeedbackBackground.SetActive(false);
        UI.aboutBasketText.enabled = false;
        UI.aboutItemsText.enabled = true;
    }

    internal void StageThree()
    {
        stageTwo = false;
        stageThree = true;
        UI.tutorialFeedbackText.text = " ";
        tutorialFeedbackBackground.SetActive(false);
        UI.aboutItemsText.enabled = false;
        UI.aboutPauseText.enabled = true;
        pauseButton.interactable = true;
    }

    /// <summary>
    /// StageFour, StageFive and FinalStage run only through Invoke by name, so renaming any stage
    /// method also means changing the strings passed to Invoke and CancelInvoke.
    /// </summary>
    private void StageFour()
    {
        stageThree = false;
        stageFour = true;
        UI.tutorialFeedbackText.text = " ";
        tutorialFeedbackBackground.SetActive(false);
        UI.aboutPauseText.enabled = false;
        UI.aboutInfoText.enabled = true;
    }

    private void StageFive()
    {
        stageFour = false;
        stageFive = true;
        UI.tutorialFeedbackText.text = " ";
        tutorialFeedbackBackground.SetActive(false);
        UI.aboutInfoText.enabled = false;
        UI.aboutPointsText.enabled = true;
        tutorialPointsText.enabled = true;
        tutorialPointsBackground.SetActive(true);
    }

    /// <summary>
    /// Also enables the back button; Update has no branch for finalStage, so the points text is
    /// hidden in this stage.
    /// </summary>
    private void FinalStage()
    {
        stageFive = false;
        finalStage = true;
        UI.tutorialCompleted = true;
        tutorialFeedbackBackground.SetActive(true);
        UI.tutorialFeedbackText.text = "Voit nyt klikata takaisin - nappia oikeassa yläkulmassa";
        tutorialInfoBackground.SetActive(false);
        tutorialPointsBackground.SetActive(false);
        UI.aboutPointsText.enabled = false;
        tutorialFoodInBasket = GameObject.FindGameObjectsWithTag("InBasket");
        tutorialBackButton.interactable = true;
        UI.tutorialCompleted = true;
    }

    /// <summary>
    /// Once a task is done, its branch runs on every frame until the stage changes and calls Invoke
    /// each time, so the next stage method can be invoked many times, the first call coming after
    /// the given delay.
    /// </summary>
    void Update()
    {
        if (stageOne)
        {
            // OnMouseDrag sets hasMovedBasket once the basket is more than 3 units from its start.
            if (hasMovedBasket)
            {
                tutorialFeedbackBackground.SetActive(true);
                UI.tutorialFeedbackText.text = "Hienoa! Osaat nyt liikutella koria";
                Invoke("StageTwo", 5f);
            }
        }

        else if (stageTwo)
        {
            if (!secondTask && !itemFalling)
            {
                // Setting itemFalling in the same frame keeps this to one scheduled spawn per
                // food.
                Invoke("SpawnTutorialFood", 5f);
                itemFalling = true;
            }

            else if (secondTask)
            {
                tutorialFeedbackBackground.SetActive(true);
                UI.tutorialFeedbackText.text = "Hienoa! Osaat nyt napata tuotteita koriin";
                if (UI.tutorialOn)
                {
                    Invoke("StageThree", 5f);
                }
            }
        }

        else if (stageThree)
        {
            if (!thirdTask)
            {
                // Up to 11 foods fall while waiting for the player to pause; after that StageThree
                // is invoked again only to reset the text and flags, and fallcount is cleared only
                // when the tutorial starts again.
                if (fallcount < 11 && !itemFalling)
                {
                    Invoke("SpawnTutorialFood", 2f);
                    itemFalling = true;
                    fallcount += 1;
                }

                else if (pause.hasPaused)
                {
                    thirdTask = true;
                }

                else if (fallcount > 10 && UI.tutorialOn)
                {
                    Invoke("StageThree", 2f);
                }
            }

            if (thirdTask)
            {
                // The text comparison sets the background and text only once, but StageFour is
                // still invoked on every frame this branch runs.
                if (UI.tutorialFeedbackText.text != "Hienoa! Osaat nyt pysäyttää pelin")
                {
                    tutorialFeedbackBackground.SetActive(true);
                    UI.tutorialFeedbackText.text = "Hienoa! Osaat nyt pysäyttää pelin";
                }
                Invoke("StageFour", 5f);
            }

        }

        else if (stageFour)
        {
            if (!fourthTask && !itemFalling)
            {
                Invoke("SpawnTutorialFood", 5f);
                itemFalling = true;

                // This is checked on the previous food when a new spawn is scheduled; TutorialFood
                // sets infoSeen when that food's info panel is opened.
                if (currentFood != null && currentFood.infoSeen)
                {
                    fourthTask = true;
                }
            }
            else if (fourthTask)
            {

                tutorialFeedbackBackground.SetActive(true);
                UI.tutorialFeedbackText.text = "Hienoa! Osaat nyt tarkastella tuoteselosteita";
                Invoke("StageFive", 5f);


                // Caught foods are removed so stage five starts with an empty basket;
                // basketCleared, which stage-five spawns wait for, is set only if at least one
                // food was found.
                tutorialFoodInBasket = GameObject.FindGameObjectsWithTag("InBasket");

                if (tutorialFoodInBasket.Length > 0)
                {
                    foreach (GameObject foodObject in tutorialFoodInBasket)
                    {
                        Destroy(foodObject);
                        basketCleared = true;
                    }
                }
            }
        }

        else if (stageFive)
        {
            if (!fifthTask && !itemFalling && !UI.tutorialCompleted && basketCleared)
            {
                Invoke("SpawnRandomTutorialFoods", 3f);
                itemFalling = true;
                // The score is read only when a spawn is scheduled, so the text and the check
                // below lag behind the latest catch until the next scheduling.
                tutorialPointsText.text = "Pisteet: " + stickyScript.points.ToString();

                // TutorialSticky adds or subtracts 2 per catch, so five good catches with no bad
                // ones reach 10, the first value above 9.
                if (stickyScript.points > 9)
                {
                    fifthTask = true;
                }
            }
            else if (fifthTask)
            {
                tutorialInfoBackground.SetActive(false);
                tutorialFeedbackBackground.SetActive(true);
                UI.tutorialFeedbackText.text = "Hienoa! Ymmärrät nyt miten pisteet toimivat";
                Invoke("FinalStage", 5f);
            }
        }

        else
        {
            // This branch runs before StageOne and during the final stage.
            tutorialPointsText.enabled=false;
        }
    }

    private void OnMouseDown()
    {
        Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // The offset between cursor and basket at grab time keeps the basket from jumping to
        // centre under the cursor.
        grabOffset = transform.position - mousePosition;
        isGrabbed = true;
    }

    private void OnMouseUp()
    {
        isGrabbed = false;
    }

    private void OnMouseDrag()
    {
        // While the tutorial is paused the drag is ignored, but isGrabbed stays set, so the basket
        // moves again after unpausing if the button is still held.
        if (pause.tutorialPaused == true)
        {
            return;
        }
        if (isGrabbed)
        {

            Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // The basket's own x, cursor plus grab offset, is kept between minX and maxX.
            float constrainedX = Mathf.Clamp(mousePosition.x + grabOffset.x, minX, maxX);

            transform.position = new Vector2(constrainedX, rb.position.y);

            // For example, moving from a start x of 0 to 3.5 with y unchanged gives a distance of
            // 3.5 and sets the flag; only ResetTutorial clears it.
            if (Vector3.Distance(originalPos, gameObject.transform.position) > 3)
            {
                hasMovedBasket = true;
            }
        }
    }

    public void ReturnBasket()
    {
        gameObject.transform.position = originalPos;
    }

    public void SpawnTutorialFood()
    {
        // No food spawns while the help screen is open or the tutorial canvas is closed;
        // itemFalling is then cleared, so Update asks for the food again once the stage runs.
        if (tutorialFood != null && UI.tutorialCanvasIsOn == true && UI.showHelp == false)
        {
            // currentFood is replaced on each spawn, so stage four only ever checks the latest
            // food.
            currentFood = Instantiate(tutorialFood, tutorialFoodSpawn.position, Quaternion.identity).GetComponent<TutorialFood>();
        }
        else
        {
            itemFalling = false;
        }
    }

    public void SpawnRandomTutorialFoods()
    {
        // This is checked when the delayed call runs, so a spawn scheduled just before the fifth
        // task or final stage is reached is dropped.
        if (finalStage == false && fifthTask == false)
        {
            if (tutorialFoods == null || tutorialFoods.Length == 0)
            {
                return; // No foods to spawn
            }

            int randomIndex = Random.Range(0, tutorialFoods.Length);
            Instantiate(tutorialFoods[randomIndex], tutorialFoodSpawn.position, Quaternion.identity);
        }
    }
}
