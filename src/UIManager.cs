using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The memory game's menus: board size buttons, icons, toggles and the timer text, the match
/// count, the win and time-out panels and the saved results; in difficult mode it starts a card
/// swap every swapInterval seconds while a board is played.
/// </summary>
public class UIManager : MonoBehaviour
{
    public Button sixPairs;
    public Button eightPairs;
    public Button tenPairs;
    public Button twelvePairs;
    public Button tutorialButton;
    public Button[] playButtons;

    public Sprite normalIcon;
    public Sprite lockIcon;

    public GameObject timerToggle;
    public GameObject difficultToggle;

    public TextMeshProUGUI TimerText;
    public GameObject timerTextGameObject;

    public TextMeshProUGUI matchText;
    public GameObject victoryPanel;
    public GameObject gameOverPanel;

    // Seconds from the start of a board to the first swap, and between swaps; a swap itself takes
    // MuistiPeliSettings.swapDuration.
    public float swapInterval = 3f;

    private MuistiPeliSettings muistiPeliSettings;
    private MouseJee cardTouchInput;
    private float nextSwapTime;

    private void Awake()
    {
        muistiPeliSettings = GetComponent<MuistiPeliSettings>();
        cardTouchInput = GetComponent<MouseJee>();
    }

    private void Update()
    {
        // SwapTwoCards is the one that refuses a second swap while one is running.
        if (!muistiPeliSettings.toggleOmegaDifficult || !muistiPeliSettings.gameStarted)
        {
            nextSwapTime = Time.time + swapInterval;
        }
        else if (Time.time >= nextSwapTime)
        {
            nextSwapTime += swapInterval;
            muistiPeliSettings.SwapTwoCards();
        }
    }

    /// <summary>
    /// Shows the pairs found out of the pairs on the board, e.g. "2/6".
    /// </summary>
    public void UpdateMatchText()
    {
        matchText.text = cardTouchInput.matchAmount + "/" + muistiPeliSettings.selectedAmount;
    }

    /// <summary>
    /// Shows the win panel, stops the game and saves the board just won (its timed flag in timed
    /// mode) under the keys that MuistiPeliSettings.Awake loads. What that win unlocks opens at
    /// once: the next size, or after twelve pairs the timer toggle, and after twelve timed the
    /// difficulty toggle. The tutorial saves nothing.
    /// </summary>
    public void Victory()
    {
        victoryPanel.SetActive(true);
        muistiPeliSettings.GameOff();

        bool timed = muistiPeliSettings.timedGameOn;
        string board;
        switch (muistiPeliSettings.selectedAmount)
        {
            case 4:
                board = "Four";
                if (timed) muistiPeliSettings.passedTimedFourPairs = true; else muistiPeliSettings.passedFourPairs = true;
                Unlock(sixPairs);
                break;
            case 6:
                board = "Six";
                if (timed) muistiPeliSettings.passedTimedSixPairs = true; else muistiPeliSettings.passedSixPairs = true;
                Unlock(eightPairs);
                break;
            case 8:
                board = "Eight";
                if (timed) muistiPeliSettings.passedTimedEightPairs = true; else muistiPeliSettings.passedEightPairs = true;
                Unlock(tenPairs);
                break;
            case 10:
                board = "Ten";
                if (timed) muistiPeliSettings.passedTimedTenPairs = true; else muistiPeliSettings.passedTenPairs = true;
                Unlock(twelvePairs);
                break;
            case 12:
                board = "Twelve";
                if (timed) muistiPeliSettings.passedTimedTwelvePairs = true; else muistiPeliSettings.passedTwelvePairs = true;
                (timed ? difficultToggle : timerToggle).SetActive(true);
                break;
            default:
                return;
        }

        GameDataManager.SaveInt((timed ? "PassedTimed" : "Passed") + board + "Pairs", 1);
    }

    /// <summary>
    /// Time is up: shows the time-out panel and stops the game. The cards and the settings menu
    /// are hidden, as a win hides the settings menu, so no card turns after it.
    /// </summary>
    public void GameOver()
    {
        gameOverPanel.SetActive(true);
        muistiPeliSettings.GameOff();
        muistiPeliSettings.HideCards();
        cardTouchInput.SettingsMenu.SetActive(false);
    }

    // Opens a size button as MuistiPeliSettings.Start does for a size already won.
    private void Unlock(Button sizeButton)
    {
        sizeButton.interactable = true;
        sizeButton.GetComponent<Image>().sprite = normalIcon;
        sizeButton.transform.GetChild(0).gameObject.SetActive(true);
    }
}
