/*
 * Drives the menus and run state of a game in which falling food items are caught in a basket for
 * points, with hearts, a protein target and a shopping list. Nine canvases are switched by hand:
 * each Show method stores the current canvas in previousCanvas, hides every canvas, activates one,
 * clears the *CanvasIsOn flags with ResetBools and sets its own flag. GetCurrentCanvas reads those
 * flags, so that order of steps must be kept. A run starts through StartCheck or StartGame, whose
 * coroutine sets gameOn after five seconds. Update then reads gameOn every frame to lock or unlock
 * buttons, queues the victory canvas when basketScript.commonObjects reaches four entries, and
 * shows the defeat canvas when hearts run out. Help and check canvases open over whatever was
 * showing and return to it through previousCanvas and ShowPreviousCanvas.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIController : MonoBehaviour
{
    /// <summary>
    /// True only while a run is being played; StartGameCoroutine sets it and Pause toggles it, and
    /// every frame Update derives pauseOn, the pause glyph and the list and basket button locks
    /// from it.
    /// </summary>
    internal bool gameOn;
    internal bool pauseOn;
    internal bool gameWon;
    internal bool gameLost;

    /// <summary>
    /// GetCurrentCanvas, HidePreviousCanvas and several branches read these *CanvasIsOn flags
    /// rather than the canvases' activeSelf, so each flag must match its canvas.
    /// </summary>
    internal bool mainCanvasIsOn;
    internal bool doctorCanvasIsOn;
    internal bool calculateCanvasIsOn;
    internal bool helpCanvasIsOn;
    internal bool tutorialCanvasIsOn;
    internal bool victoryCanvasIsOn;
    internal bool defeatCanvasIsOn;
    internal bool startCheckCanvasIsOn;
    internal bool checkCanvasIsOn;

    internal bool listAlwaysVisible;
    internal bool showList;
    internal bool showHelp;
    internal bool startButtonPressed;
    internal bool noteShowing;
    internal bool checkingRecommendations;
    internal bool tutorialOn;
    /// <summary>
    /// Ends true only when PauseButtonPressed toggles it while gameOn is false; the close branch of
    /// help reads it to decide whether to resume the run.
    /// </summary>
    internal bool pauseButtonPressed;
    internal bool previousGameOnState;
    /// <summary>
    /// While true, Update does not queue the victory canvas; it is set when a check canvas opens
    /// and cleared by CloseCheckCanvas or when a run starts.
    /// </summary>
    internal bool checking;

    public bool tutorialCompleted;
    public bool proteinNeedCounted;

    Coroutine listCoroutine;

    public GameObject mainCanvas;
    public GameObject victoryCanvas;
    public GameObject calculateCanvas;
    public GameObject helpCanvas;
    public GameObject checkCanvas;
    public GameObject doctorCanvas;
    public GameObject defeatCanvas;
    public GameObject tutorialCanvas;
    public GameObject startCheckCanvas;

    GameObject basket;
    GameObject tutorialBasket;
    GameObject shoppingList;
    GameObject returnBasketButton;
    GameObject startButton;
    GameObject tutorialButton;
    
    GameObject pauseButtonObject;
    GameObject doctorButton;
    GameObject listButton;
    GameObject counterButton;

    GameObject storeQuestion;
    GameObject recommendation;
    GameObject doctorsNote;
    GameObject noteBackButton;
    internal GameObject ifNotProteinCalculated;
    internal GameObject ifNotTutorialWatched;
    internal GameObject billboard;
    internal GameObject heartSystem;
    internal GameObject startGuide;

    /// <summary>
    /// Canvas to return to after help or a check closes; it is null when no canvas flag was set at
    /// the moment it was saved, and ShowPreviousCanvas then falls back to the main canvas.
    /// </summary>
    public GameObject previousCanvas;

    internal GameObject[] fallingFoods;
    /// <summary>
    /// Every object tagged MenuButton. StartCheck and MenuCheck lock them together;
    /// CloseCheckCanvas, ShowMainCanvas and the start of a run unlock them.
    /// </summary>
    GameObject[] buttons;

    Button listButtonDisabler;
    Button returnBasketButtonDisabler;
    Button pauseButton;
    Button menuButton;
    Button helpButton;
    internal Button startGameButton;

    public Toggle listToggle;

    /// <summary>
    /// Number of list peeks taken; five are allowed, the first lasting 10 s and the rest 5 s each.
    /// </summary>
    internal int listShown;
    internal int finalPoints;
    /// <summary>
    /// High score read once in Awake; ShowVictoryCanvas compares against this value and does not
    /// update it.
    /// </summary>
    int savedPoints;

    /// <summary>
    /// Basket position saved when help opens and restored on close unless the tutorial or the
    /// doctor's note was in use.
    /// </summary>
    Vector3 previousBasketLocation;

    BasketController basketScript;
    Counter counter;
    ProteinIntake proteinScript;
    BasketMove basketMove;
    SoundHandler sounds;
    Score scoreScript;
    TutorialMove move;
    FallingObject fall;
    ItemInfo info;
    GameDataManager data;
    HeartController heart;

    TextMeshProUGUI finalPointsText;
    TextMeshProUGUI finalProteinInBasketText;

    internal TextMeshProUGUI proteinText;
    internal TextMeshProUGUI pointsText;
    internal TextMeshProUGUI proteinInBasketText;
    internal TextMeshProUGUI feedbackText;
    TextMeshProUGUI listShownText;
    internal TextMeshProUGUI pauseText;
    internal TextMeshProUGUI highscoreText;
    internal TextMeshProUGUI newHighscoreText;
    internal TextMeshProUGUI tutorialFeedbackText;
    internal TextMeshProUGUI aboutBasketText;
    internal TextMeshProUGUI aboutItemsText;
    internal TextMeshProUGUI aboutPauseText;
    internal TextMeshProUGUI aboutInfoText;
    internal TextMeshProUGUI aboutPointsText;
    internal TextMeshProUGUI pointsGottenText;
    internal TextMeshProUGUI proteinGottenText;


    private void Awake()
    {
        // All lookups go by object name and must match the scene; GameObject.Find returns only
        // active objects, so each named object must be active when Awake runs, and Start
        // deactivates many of them afterwards.
        startButton = GameObject.Find("StartButton");
        doctorButton = GameObject.Find("DoctorButton");
        tutorialButton = GameObject.Find("TutorialButton");

        menuButton = GameObject.Find("MenuButton").GetComponent<Button>();
        helpButton = GameObject.Find("HelpButton").GetComponent<Button>();
        startGameButton = GameObject.Find("StartGameCheckButton").GetComponent<Button>();
        returnBasketButton = GameObject.Find("BasketButton");
        returnBasketButtonDisabler = returnBasketButton.GetComponent<Button>();
        listButton = GameObject.Find("ListButton");
        listButtonDisabler = listButton.GetComponent<Button>();
        counterButton = GameObject.Find("CalculateButton");

        pauseButtonObject = GameObject.Find("PauseButton");
        pauseButton = GameObject.Find("PauseButton").GetComponent<Button>();
        // In this class only the close branch of ToggleHelpCanvas makes this button interactable
        // again.
        pauseButton.interactable = false;

        buttons = GameObject.FindGameObjectsWithTag("MenuButton");
        noteBackButton = GameObject.Find("NoteBackButton");

        basket = GameObject.Find("Basket");
        tutorialBasket = GameObject.Find("TutorialBasket");

        shoppingList = GameObject.Find("ShoppingList");
        storeQuestion = GameObject.Find("StoreQuestion");
        recommendation = GameObject.Find("Recommendation");
        doctorsNote = GameObject.Find("Doctor'sNote");
        ifNotProteinCalculated = GameObject.Find("IfNotProtein");
        ifNotTutorialWatched = GameObject.Find("IfNotTutorial");
        billboard = GameObject.Find("tausta");
        heartSystem = GameObject.Find("HeartSystem");
        startGuide = GameObject.Find("Selitys");

        basketScript = FindObjectOfType<BasketController>();
        counter = FindObjectOfType<Counter>();
        proteinScript = FindObjectOfType<ProteinIntake>();
        basketMove = FindObjectOfType<BasketMove>();
        sounds = FindObjectOfType<SoundHandler>();
        scoreScript = FindObjectOfType<Score>();
        move = FindObjectOfType<TutorialMove>();
        fall = FindObjectOfType<FallingObject>();
        info = FindObjectOfType<ItemInfo>();
        heart = FindObjectOfType<HeartController>();

        pointsText = GameObject.Find("Points").GetComponent<TextMeshProUGUI>();
        finalPointsText = GameObject.Find("FinalPoints").GetComponent<TextMeshProUGUI>();
        finalProteinInBasketText = GameObject.Find("FinalProteinInBasket").GetComponent <TextMeshProUGUI>();
        pointsGottenText = GameObject.Find("PointsGotten").GetComponent<TextMeshProUGUI>();
        proteinGottenText = GameObject.Find("ProteinGotten").GetComponent<TextMeshProUGUI>();

        proteinText = GameObject.Find("Protein").GetComponent<TextMeshProUGUI>();
        proteinInBasketText = GameObject.Find("ProteinInBasket").GetComponent<TextMeshProUGUI>();
        feedbackText = GameObject.Find("Feedback").GetComponent<TextMeshProUGUI>();
        listShownText = GameObject.Find("ListShownText").GetComponent<TextMeshProUGUI>();
        pauseText = GameObject.Find("PauseText").GetComponent<TextMeshProUGUI>();
        tutorialFeedbackText = GameObject.Find("TutorialFeedback").GetComponent<TextMeshProUGUI>();
        aboutBasketText = GameObject.Find("AboutBasket").GetComponent<TextMeshProUGUI>();
        aboutItemsText = GameObject.Find("AboutItems").GetComponent<TextMeshProUGUI>();
        aboutPauseText = GameObject.Find("AboutPause").GetComponent<TextMeshProUGUI>();
        aboutInfoText = GameObject.Find("AboutInfo").GetComponent<TextMeshProUGUI>();
        aboutPointsText = GameObject.Find("AboutPoints").GetComponent<TextMeshProUGUI>();
        highscoreText = GameObject.Find("SavedFinalPoints").GetComponent<TextMeshProUGUI>();
        newHighscoreText = GameObject.Find("NewHighscoreText").GetComponent<TextMeshProUGUI>();

        // Defaults to 0 when nothing is stored, so the first victory with positive points counts
        // as a new high score.
        savedPoints = PlayerPrefs.GetInt("SavedFinalPoints", 0);
    }

    void Start()
    {
        listToggle.onValueChanged.AddListener(HandleListToggle);
        // ShowMainCanvas also resets the tutorial and sets mainCanvasIsOn, which the first Update
        // relies on to lay out the start button.
        HideAllCanvases();
        ShowMainCanvas();
        startGuide.SetActive(false);

        billboard.SetActive(false);
        heartSystem.SetActive(false);
        pauseButtonObject.SetActive(false);
        noteBackButton.SetActive(false);
        recommendation.SetActive(false);
        shoppingList.SetActive(false);
        tutorialBasket.SetActive(false);
        ifNotProteinCalculated.SetActive(false);
        ifNotTutorialWatched.SetActive(false);

        // The basket is parked at x = -13, with the y and z of this script's own transform, until
        // a run returns it; the calculate and help canvases use the same spot.
        basket.transform.position = new Vector3(-13, transform.position.y, transform.position.z);
        highscoreText.text = "Piste-ennätys : " + savedPoints;

        previousGameOnState = gameOn;
    }

    void Update()
    {
        previousGameOnState = !gameOn;

        // The gameOn block below sets pauseOn to true on any frame where gameOn is false. This
        // branch therefore only runs on a frame that starts with pauseOn still false, such as the
        // first frame after Start, and restores the pre-start layout.
        if (gameOn == false && mainCanvasIsOn == true && pauseOn == false && startButtonPressed == false)
        {
            startButton.SetActive(true);
            shoppingList.SetActive(false);
            listButton.SetActive(false);
            returnBasketButton.SetActive(false);
        }
        else if (basketScript.commonObjects.Length == 4 && victoryCanvasIsOn == false && checking == false && gameWon == false)
        {
            // The win is reached when basketScript.commonObjects holds exactly four entries. It is
            // not checked while a check canvas is open (checking), once the victory canvas is
            // flagged on or once the run is won, so the victory is queued once. The canvas appears
            // 0.5 s later, but gameOn and gameWon are set right away.
            Invoke("ShowVictoryCanvas", 0.5f);
            gameOn = false;
            gameWon = true;
        }

        // Once ProteinIntake reports its points given, this label is overwritten every frame, so
        // later writes to proteinText, such as the one in ShowMainCanvas, are replaced on the next
        // frame.
        if (proteinScript.proteinPointsGiven == true)
        {
            proteinText.faceColor = Color.green;
            proteinText.text = "Päivittäinen proteiinintarve saavutettu";
        }

        // Any frame without a running game locks both gameplay buttons and shows the play glyph,
        // whatever canvas is open.
        if (gameOn == false)
        {
            listButtonDisabler.interactable = false;
            returnBasketButtonDisabler.interactable = false;
            pauseOn = true;
            pauseText.text = " > ";
        }

        // When the list is always visible, only the peek button stays locked.
        if (gameOn == true)
        {
            returnBasketButtonDisabler.interactable = true;
            
            if (showList == false && listAlwaysVisible == false)
            {
                // Example: after the fifth peek listShown is 5, so this keeps the button locked
                // even though ShowListForDuration unlocked it. During a peek showList is true, so
                // this block leaves alone the lock set by ListHandler.
                if (listShown < 5)
                {
                    listButtonDisabler.interactable = true;
                }
                else
                {
                    listButtonDisabler.interactable = false;
                }
            }

            pauseOn = false;
            pauseText.text = " I I ";
        }

        // This block re-marks the main, calculate, doctor, tutorial and help canvases from
        // activeSelf each frame and only ever sets flags. Clearing is left to ResetBools and
        // HidePreviousCanvas, and this also restores the flags that ShowPreviousCanvas clears.
        if (mainCanvas.activeSelf == true)
        {
            mainCanvasIsOn = true;
        }
        
        if (calculateCanvas.activeSelf == true)
        {
            calculateCanvasIsOn = true;
        }
        
        if (doctorCanvas.activeSelf == true)
        {
            doctorCanvasIsOn = true;
        }
        
        if (tutorialCanvas.activeSelf == true)
        {
            tutorialCanvasIsOn = true;
        }
        
        if (helpCanvas.activeSelf == true)
        {
            helpCanvasIsOn = true;
        }

        // Runs on every frame while hearts are below 1, so the defeat screen is rebuilt each frame
        // and any canvas opened over it is hidden again.
        if (heart.currentHearts < 1)
        {
            ShowDefeatCanvas();
        }
    }

    /// <summary>
    /// Help calls this on open and on close. With help open it forces gameOn false. With neither
    /// help nor tutorial it toggles gameOn, but only once a run has started. During a tutorial
    /// without help it changes nothing.
    /// </summary>
    public void Pause()
    {
        // A won run or an open check canvas always stops the game, so pausing cannot resume play
        // in either state.
        if (gameWon == true || checkCanvas.activeSelf == true)
        {
            gameOn = false;
            return;
        }

        if (showHelp == false && tutorialOn == false)
        {
            if (startButtonPressed == true)
            {
                gameOn = !gameOn;
            }
        }
        else if (showHelp == true)
        {
            gameOn = false;
        }
    }
    
    public void PauseButtonPressed()
    {
        // Example: pressed while paused, false becomes true; pressed while gameOn is true, the
        // flag is forced back to false whatever it was.
        pauseButtonPressed = !pauseButtonPressed;
        
        if (gameOn == true)
        {
            pauseButtonPressed = false;
        }
    }

    public void ResetPauseButtonPressedBool()
    {
        pauseButtonPressed = false;
    }

    public void StartGame()
    {
        // The coroutine runs at once up to its first wait, so none of its work happens before the
        // rest of this method; for five seconds the start guide shows while gameOn stays false.
        StartCoroutine(StartGameCoroutine());
        // Saved before HideAllCanvases and ResetBools clear the flags, so previousCanvas names the
        // canvas being left.
        SavePreviousCanvas();
        HideAllCanvases();
        ResetBools();

        mainCanvas.SetActive(true);
        mainCanvasIsOn = true;
        startGuide.SetActive(true);

        billboard.SetActive(true);
        heartSystem.SetActive(true);

        basketMove.ReturnBasket();

        startButton.SetActive(false);

        doctorButton.SetActive(false);
        counterButton.SetActive(false);
        tutorialButton.SetActive(false);
        highscoreText.enabled = false;
    }

    public IEnumerator StartGameCoroutine()
    {
        // WaitForSeconds counts scaled time and is not cancelled here. A pause press during these
        // five seconds does nothing, because Pause needs startButtonPressed, which is still false.
        yield return new WaitForSeconds(5);
        startGuide.SetActive(false);

        gameOn = true;
        checking = false;
        startButtonPressed = true;

        proteinText.text = counter.proteinNeedText.text;

        proteinText.enabled = true;
        pauseButtonObject.SetActive(true);
        returnBasketButton.SetActive(true);
        listButton.SetActive(true);
        proteinText.enabled = true;
        foreach(GameObject item in buttons)
        {
            item.GetComponent<Button>().interactable = true;
        }
        // In always-visible mode the list stays shown for the whole run and the peek button is
        // removed.
        if (listAlwaysVisible == true)
        {
            shoppingList.SetActive(true);
            listButton.SetActive(false);
        }
    }

    public void ExitGame()
    {
        if(gameWon == true)
        {
        // Only a won run adds its points to the running Score total before the scene loads.
        GameDataManager.SaveInt("Score", GameDataManager.LoadInt("Score") + basketScript.points);
        }
        SceneManager.LoadScene("SampleScene");
    }

    public void PlayAgain()
    {
        SceneManager.LoadScene("Kauppapeli");
    }

    public void StartCheck()
    {        
        // With both prerequisites done, the check screen is skipped and the run starts at once.
        if (proteinNeedCounted == true && tutorialCompleted == true)
        {
            StartGame();
            return;
        }

        SavePreviousCanvas();

        HidePreviousCanvas();
        startCheckCanvasIsOn = true;
        foreach(GameObject item in buttons)
        {
            item.GetComponent<Button>().interactable = false;
        }
        // Mid-run the general check canvas is shown instead, with checking set so that the victory
        // check in Update waits.
        if (startButtonPressed == true)
        {
            checkCanvas.SetActive(true);
            checking = true;
            noteBackButton.SetActive(false);
            return;
        }
        else if (startButtonPressed == false)
        {
            startCheckCanvas.SetActive(true);

            // Check if the player has completed the tutorial
            if (tutorialCompleted == false || proteinNeedCounted == false)
        {
            // Worked cases: with only the tutorial missing, its notice shows and start stays
            // usable. With protein missing, its notice shows and start is locked. With both
            // missing, both notices show, and the protein branch runs second and leaves start
            // locked.
            if (tutorialCompleted == false)
            {
                ifNotTutorialWatched.SetActive(true);
                startGameButton.interactable = true;

                if (proteinNeedCounted == true)
                {
                    ifNotProteinCalculated.SetActive(false);
                    startGameButton.interactable = true;
                }
            }
            if(proteinNeedCounted == false)
            {
                ifNotProteinCalculated.SetActive(true);
                startGameButton.interactable = false;

                if (tutorialCompleted == true)
                {
                    ifNotTutorialWatched.SetActive(false);
                }
            }
        }
        else
        {
            ifNotProteinCalculated.SetActive(false);
            ifNotTutorialWatched.SetActive(false);
            startGameButton.interactable = true;
        }
        }
        
    }

    public void MenuCheck()
    {
         // Opens the check canvas over any screen; while it is open Pause keeps gameOn false and
         // Update holds back the victory check.
         SavePreviousCanvas();

         HidePreviousCanvas();
            checkCanvas.SetActive(true);
            checkCanvasIsOn = true;
            checking = true;
        foreach(GameObject item in buttons)
        {
            item.GetComponent<Button>().interactable = false;
        }
        noteBackButton.SetActive(false);
    }

    public void CloseCheckCanvas()
    {
        checkCanvas.SetActive(false);
        checkCanvasIsOn = false;
        startCheckCanvas.SetActive(false);
        startCheckCanvasIsOn = false;
        checking = false;
        foreach(GameObject item in buttons)
        {
            item.GetComponent<Button>().interactable = true;
        }

        // HideAllCanvases inside ShowPreviousCanvas does not touch the doctor's note, so the note
        // is shown here, along with its back button when the recommendations were open.
        if (previousCanvas == doctorCanvas)
        {
            doctorsNote.SetActive(true);
            
            if (checkingRecommendations == true)
            {
                noteBackButton.SetActive(true);
            }
        }

        ShowPreviousCanvas();
    }

    public void HideAllCanvases()
    {
       // Only deactivates objects and leaves the *CanvasIsOn flags as they are, so callers pair
       // this with ResetBools or set the flags themselves.
       mainCanvas.SetActive(false);
       doctorCanvas.SetActive(false);
       calculateCanvas.SetActive(false);
       tutorialCanvas.SetActive(false);
       helpCanvas.SetActive(false);
       victoryCanvas.SetActive(false);
       defeatCanvas.SetActive(false);
       checkCanvas.SetActive(false);
       startCheckCanvas.SetActive(false);
       noteShowing = false;
       tutorialBasket.SetActive(false);
    }

    public void ResetBools()
    {
        // Clears seven of the nine canvas flags; in this class only CloseCheckCanvas clears the
        // start-check and check flags.
        mainCanvasIsOn = false;
        doctorCanvasIsOn = false;
        calculateCanvasIsOn = false;
        tutorialCanvasIsOn = false;
        helpCanvasIsOn = false;
        victoryCanvasIsOn = false;
        defeatCanvasIsOn = false;
    }

    public void HidePreviousCanvas()
    {
        // Each branch saves before clearing its flag, so with several flags set previousCanvas
        // ends as the last canvas hidden. With main and help both flagged, it first holds main and
        // then help. The two check canvases are not handled here.
        if (mainCanvasIsOn == true)
        {
            SavePreviousCanvas();

            mainCanvas.SetActive(false);
            mainCanvasIsOn = false;
        }
        if (doctorCanvasIsOn == true)
        {
            SavePreviousCanvas();

            doctorCanvas.SetActive(false);
            doctorCanvasIsOn = false;
        }
        if (calculateCanvasIsOn == true)
        {
            SavePreviousCanvas();

            calculateCanvas.SetActive(false);
            calculateCanvasIsOn = false;
        }
        if (tutorialCanvasIsOn == true)
        {
            SavePreviousCanvas();

            tutorialCanvas.SetActive(false);
            tutorialCanvasIsOn = false;
        }
        if (helpCanvasIsOn == true)
        {
            SavePreviousCanvas();

            helpCanvas.SetActive(false);
            helpCanvasIsOn = false;
        }
        if (victoryCanvasIsOn == true)
        {
            SavePreviousCanvas();

            victoryCanvas.SetActive(false);
            victoryCanvasIsOn = false;
        }
        if (defeatCanvasIsOn == true)
        {
            SavePreviousCanvas();

            defeatCanvas.SetActive(false);
            defeatCanvasIsOn = false;
        }
    }

    public void ShowPreviousCanvas()
    {
        // The flags are cleared first and the canvas is then reopened without its flag; Update
        // restores that flag on the next frame for the main, doctor, calculate, tutorial and help
        // canvases.
        ResetBools();

        if (previousCanvas != null)
        {
            HideAllCanvases();
            previousCanvas.SetActive(true);

            // With the seven flags just cleared, this sets previousCanvas to null unless a check
            // flag is still set.
            SavePreviousCanvas();
        }
        else
            ShowMainCanvas();
    }

    public void SavePreviousCanvas()
    {
        previousCanvas = GetCurrentCanvas();
    }

    GameObject GetCurrentCanvas()
    {
        // Returns the first flagged canvas in this fixed order, or null when none is flagged.
        if (mainCanvasIsOn)
            return mainCanvas;
        if (doctorCanvasIsOn)
            return doctorCanvas;
        if (calculateCanvasIsOn)
            return calculateCanvas;
        if (tutorialCanvasIsOn)
            return tutorialCanvas;
        if (helpCanvasIsOn)
            return helpCanvas;
        if (victoryCanvasIsOn)
            return victoryCanvas;
        if (defeatCanvasIsOn)
            return defeatCanvas;
        if (startCheckCanvasIsOn)
            return startCheckCanvas;
        if (checkCanvasIsOn)
            return checkCanvas;

        return null;
    }

    public void ShowMainCanvas()
    {
        // The tutorial is reset whenever the main canvas opens, including the call from Start.
        move.ResetTutorial();
        SavePreviousCanvas();

        HideAllCanvases();
        mainCanvas.SetActive(true);
        ResetBools();
        mainCanvasIsOn = true;
        proteinText.text = counter.proteinNeedText.text;

        // Before the first run starts, the counter and start buttons come back; after it they stay
        // hidden.
        if (startButtonPressed == false)
        {
            counterButton.SetActive(true);
        }
        
        if (startButtonPressed == false)
        {
            startButton.SetActive(true);
        }

        foreach(GameObject item in buttons)
        {
            item.GetComponent<Button>().interactable = true;
        }

        proteinText.text = counter.proteinNeedText.text;
    }

    public void ShowDoctorCanvas()
    {
        // Same order as every Show method: save while the old flag is still set, hide, activate,
        // clear the flags, then set the new flag. Clearing before saving would leave
        // previousCanvas null.
        SavePreviousCanvas();
        HideAllCanvases();
        doctorCanvas.SetActive(true);
        ResetBools();
        doctorCanvasIsOn = true;
        doctorsNote.SetActive(true);
        storeQuestion.SetActive(true);
        recommendation.SetActive(false);
    }

    public void ShowDoctorsNote()
    {
        noteBackButton.SetActive(true);
        // In this class only HideAllCanvases resets noteShowing, and while it is true, closing
        // help leaves the basket at x = -13.
        noteShowing = true;
        recommendation.SetActive(true);
        // Tells CloseCheckCanvas and the close branch of help to show the recommendation and its
        // back button again.
        checkingRecommendations = true;
    }

    public void CloseDoctorsNote()
    {
        recommendation.SetActive(false);
        noteBackButton.SetActive(false);
        checkingRecommendations = false;
    }
    public void ShowCalculateCanvas()
    {
        SavePreviousCanvas();
        HideAllCanvases();
        calculateCanvas.SetActive(true);
        ResetBools();
        calculateCanvasIsOn = true;
        basket.transform.position = new Vector3(-13, transform.position.y, transform.position.z);
    }

    public void CancelInvokes()
    {
        // Cancels, by method name, the tutorial stage calls queued with Invoke on this component.
        CancelInvoke("StageOne");
        CancelInvoke("StageTwo");
        CancelInvoke("StageThree");
        CancelInvoke("StageFour");
        CancelInvoke("StageFive");
        CancelInvoke("FinalStage");
    }

    public void ShowTutorialCanvas()
    {
        move.ResetTutorial();

        SavePreviousCanvas();
        HideAllCanvases();
        tutorialCanvas.SetActive(true);
        ResetBools();
        tutorialCanvasIsOn = true;
        // tutorialOn makes Pause skip its toggle and changes help: no pause when it opens, and no
        // basket restore or resume when it closes.
        tutorialOn = true;

        // Activated after HideAllCanvases, which hides the tutorial basket.
        tutorialBasket.SetActive(true);

        move.StageOne();
    }

    public void ToggleHelpCanvas()
    {
        // One method both opens and closes help, chosen by the flipped showHelp; the help canvas
        // is switched before either branch runs.
        showHelp = !showHelp;
        helpCanvas.SetActive(showHelp);
        if (showHelp == true)
        {
            // helpCanvasIsOn is set only after this, so previousCanvas names the screen under
            // help, which ShowPreviousCanvas reopens on close.
            SavePreviousCanvas();
            HidePreviousCanvas();

            helpCanvasIsOn = true;
            previousBasketLocation = basket.transform.position;
            pauseButton.interactable = false;
            menuButton.interactable = false;
            
            calculateCanvas.SetActive(false);
            proteinText.enabled = false;
            counterButton.SetActive(false);
            startButton.SetActive(false);
            shoppingList.SetActive(false);
            recommendation.SetActive(false);
            tutorialBasket.SetActive(false);
            noteBackButton.SetActive(false);
            
            
            basket.transform.position = new Vector3(-13, transform.position.y, transform.position.z);

            // With showHelp now true, Pause forces gameOn false.
            if (tutorialOn == false)
            {
                Pause();
            }
        }
        else if (showHelp == false)
        {
            helpCanvasIsOn = false;
            pauseButton.interactable = true;
            menuButton.interactable = true;
            proteinText.enabled = true;
            if (mainCanvasIsOn == true && gameOn == true)
            {
                listButton.SetActive(true);
            }

            // The basket goes back to its saved spot only when neither the tutorial nor the
            // doctor's note was in use; otherwise it stays at x = -13.
            if (tutorialOn == false && checkingRecommendations == false && noteShowing == false)
            {
                basket.transform.position = previousBasketLocation;
            }


            if (startButtonPressed == false)
            {
                counterButton.SetActive(true);
            }
            
            if (startButtonPressed == false && tutorialOn == false)
            {
                startButton.SetActive(true);
            }

            if (showList == true)
            {
            shoppingList.SetActive(true);
            }

            // These previousCanvas checks must come before ShowPreviousCanvas, which usually
            // leaves previousCanvas null.
            if (previousCanvas == doctorCanvas)
            {
                storeQuestion.SetActive(true);

                if (checkingRecommendations == true)
                {
                    recommendation.SetActive(true);
                    noteBackButton.SetActive(true);
                }
            }

            if (previousCanvas == tutorialCanvas)
            {
                tutorialBasket.SetActive(true);
            }

            // On closing, showHelp is false, so Pause() toggles gameOn. A run that was playing
            // before help resumes; one the player had paused stays paused.
            if (tutorialOn == false && pauseButtonPressed == false)
            {
                Pause();
                pauseButtonPressed = false;
            }

            ShowPreviousCanvas();

            // ShowPreviousCanvas hides the tutorial basket with the canvases, so a tutorial under
            // help gets it back here.
            if (tutorialOn == true)
            {
                tutorialBasket.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Reached through the delayed Invoke queued in Update.
    /// </summary>
    void ShowVictoryCanvas()
    {
        SavePreviousCanvas();

        HideAllCanvases();
        victoryCanvas.SetActive(true);
        ResetBools();
        victoryCanvasIsOn = true;

        sounds.ambience.Stop();
        sounds.PlayWin();

        // basketScript.points is read when the canvas appears, 0.5 s after the win was detected.
        finalPoints = basketScript.points;
        
        finalPointsText.text = "Pisteet: " + finalPoints;
        finalProteinInBasketText.text = proteinInBasketText.text;

        // Example: with a saved 120, finishing with 150 shows the new-high-score label and saves
        // 150 through GameDataManager under the key name Awake reads; finishing with exactly 120
        // does neither.
        if (finalPoints > savedPoints)
            {
                newHighscoreText.enabled = true;
                GameDataManager.SaveInt("SavedFinalPoints", finalPoints);
            }

        // FindGameObjectsWithTag returns an empty array when nothing matches, so the loop then
        // does nothing; otherwise every Food object still in the scene is destroyed.
        fallingFoods = GameObject.FindGameObjectsWithTag("Food");

        if(fallingFoods !=null && fallingFoods.Length > 0)
        {
            foreach(var food in fallingFoods)
            {
                Destroy(food);
            }
        }
    }

    void ShowDefeatCanvas()
    {
         // Unlike victory, this neither saves previousCanvas nor sets defeatCanvasIsOn, and it
         // writes its totals to the defeat canvas's own labels.
         HideAllCanvases();
        ResetBools();
        gameLost = true;
        defeatCanvas.SetActive(true);
        gameOn = false;

        finalPoints = basketScript.points;
        
        pointsGottenText.text = "Pisteet: " + finalPoints;
        proteinGottenText.text = proteinInBasketText.text;

        fallingFoods = GameObject.FindGameObjectsWithTag("Food");

        if(fallingFoods != null && fallingFoods.Length > 0)
        {
            foreach(var food in fallingFoods)
            {
                Destroy(food);
            }
        }
    }

    void ToggleList()
    {
        // Update and the close branch of help read showList, so the flag flips even when the list
        // object is absent.
        showList = !showList;
        
        if (shoppingList != null)
        {
            shoppingList.SetActive(showList);
        }
    }

    public void ListHandler()
    {
        // The count rises on every press, but the button is locked here and unlocked again only
        // when ShowListForDuration ends, so peeks cannot overlap.
        listShown++;
        listButtonDisabler.interactable = false;

        if (listShown <= 5)
        {
            // Call ToggleList to show the list
            ToggleList();

            // Start the coroutine to show the list for a short period of time
            listCoroutine = StartCoroutine(ShowListForDuration());

            listShownText.text = listShown.ToString() + " / 5";
        }
    }

    /// <summary>
    /// Example: peek 1 waits 10 s and peeks 2 to 5 wait 5 s each. After peek 5 the button is
    /// unlocked here, but Update locks it again on the next frame because listShown is no longer
    /// below 5.
    /// </summary>
    IEnumerator ShowListForDuration()
    {
        // Wait for the specified duration
        if (listShown == 1)
        {
            yield return new WaitForSeconds(10f);
        }
        else
        {
            yield return new WaitForSeconds(5f);
        }
        
        // Hide the list after the specified duration
        if (listShown < 6) // If list was shown 5 times or less
        {
             listButtonDisabler.interactable = true;
        }

        // Hides the list by flipping showList rather than setting it false, which relies on the
        // flag still being true from the flip in ListHandler.
        ToggleList();
        listShownText.text = listShown.ToString() + " / 5";
    }

    // Method to handle toggle value changes
    public void HandleListToggle(bool isOn)
    {
        // A checked toggle selects peek mode and an unchecked one always-visible mode. The list
        // object itself is shown in always-visible mode only when StartGameCoroutine runs, or when
        // help closes with showList true.
        if (isOn)
        {
            // Toggle is checked
            showList = false;
            listButton.SetActive(true);
            listAlwaysVisible = false;
        }
        else if(!isOn)
        {
            // Toggle is unchecked
            showList = true;
            listAlwaysVisible = true;
        }
    }
}
