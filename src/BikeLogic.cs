/*
 * Drives floor progression and end states. Update watches BikeMove.goal, which BikeMove sets on
 * reaching a goal. Each goal raises floorCounter: values 0 to 3 move the player to the next map
 * through LevelManager, show the stage-completed panel and pause the countdown through
 * timeTrialStopper, while 4 ends the game. infoHider blocks goal handling until HideGameWon or
 * RestartGame clears it. SaveAndGoToMap adds the earned points to the stored "Score" and returns
 * to scene 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class BikeLogic : MonoBehaviour
{
    public Rigidbody2D rb;
    /// <summary>
    /// Starts at -1, so the first goal raises it to 0 and loads allMaps[0].
    /// </summary>
    public int floorCounter = -1;
    private GameObject[] foundObjects;
    public AudioSource audioSource;
    private AudioSource crowdCheer;
    public bool infoHider;
    public bool goalReached;
    public LayerMask ground;
    public LayerMask goal;
    public GameObject totalPoints;
    public GameObject gameOver;
    public TextMeshProUGUI pointsText;
    public float currentPoints;
    public GameObject gameWon;
    public GameObject gameCompleted;
    public GameObject infoBox;
    public LevelManager levelManager;
    private float time;
    public StartMenu startMenu;
    public bool timeTrialStopper;
    private BikeMove bikeMove;
    void Start()
    {
        levelManager = FindObjectOfType<LevelManager>();
        rb = GetComponent<Rigidbody2D>();
        crowdCheer = GameObject.Find("VictoryAudio").GetComponent<AudioSource>();
        gameOver = GameObject.Find("GameOver");
        gameWon = GameObject.Find("StageCompleted");
        gameCompleted = GameObject.Find("GameCompleted");
        audioSource = GameObject.Find("AudioSource").GetComponent<AudioSource>();
        infoBox = GameObject.Find("InfoBox");
        // The objects are found before they are hidden, because GameObject.Find does not return
        // inactive objects. The references kept here are what later code reactivates.
        infoBox.SetActive(false);
        gameOver.SetActive(false);
        gameWon.SetActive(false);
        gameCompleted.SetActive(false);
        currentPoints = 0.0f;
        bikeMove = FindAnyObjectByType<BikeMove>();
    }
    void Update()
    {
        if (infoHider)
        {
            infoBox.SetActive(true);
        }

        // A goal after the final one raises the counter to 5. That matches no branch below and
        // closes this block, including the game-over check, for the rest of the scene.
        if (!infoHider && floorCounter < 5)
        {
            if (bikeMove.goal)
            {
                // The tag search runs at the moment of the goal, so NPCs already destroyed by the
                // player drop out of the count used for scoring.
                foundObjects = GameObject.FindGameObjectsWithTag("NPC");
                floorCounter++;
                if (floorCounter < 4)
                {
                    goalReached = true;
                    levelManager.ChangeLevel(floorCounter);
                    gameWon.SetActive(true);
                    timeTrialStopper = true;
                    infoHider = true;
                }
                // The fifth goal (counter 4) scores: 5 per NPC still standing plus the time left
                // when the trial runs.
                if (floorCounter == 4)
                {
                    for (int i = 0; i < foundObjects.Length; i++)
                    {
                        currentPoints += 5;
                    }
                    if (startMenu.isRunning)
                    {
                        // The seconds left on the countdown are added as they are. For example,
                        // 42.7 s left adds 42.7 points.
                        currentPoints += startMenu.time;
                    }
                }
                // The fifth goal (counter 4) ends the game, stops the timer and unlocks the time
                // trial through PlayerWinsGame.
                if (floorCounter == 4)
                {
                    timeTrialStopper = true;
                    crowdCheer.Play();
                    gameCompleted.SetActive(true);
                    startMenu.PlayerWinsGame();
                }
                // Clearing the flag makes one goal contact count once.
                bikeMove.goal = false;
            }

            // When the countdown reaches zero, the game-over panel appears, as long as progress is
            // not blocked by infoHider.
            if (startMenu.time <= 0)
            {
                gameOver.SetActive(true);
            }
        }
    }
    public void SaveAndGoToMap()
    {
        // The cast truncates the points, so 57.9 adds 57 to the stored total.
        GameDataManager.SaveInt("Score", GameDataManager.LoadInt("Score") + (int)currentPoints);
        SceneManager.LoadScene(0);
    }
    public void RestartGame()
    {
        // Time still left reloads the current floor; otherwise, and on the starting map, which
        // LevelManager has no entry for, the scene at build index 2 reloads.
        if (startMenu.time >= 0 && floorCounter >= 0)
        {
            gameOver.SetActive(false);
            // ChangeLevel with the current counter puts the player back at the start of the
            // current floor's map.
            levelManager.ChangeLevel(floorCounter);
            infoHider = false;
            timeTrialStopper = false;
        }
        else
        {
            SceneManager.LoadScene(2);
        }

    }
    public void HideGameWon()
    {
        // Clearing goalReached lets BikeMove drag the bike again. Clearing timeTrialStopper
        // resumes StartMenu's countdown.
        goalReached = false;
        gameWon.SetActive(false);
        timeTrialStopper = false;
        infoHider = false;

    }
}
