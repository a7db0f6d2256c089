/*
 * Runs the start menu, the countdown and the saved win flag. Awake finds the timer text and the
 * bell button. Start then hides them, loads "WinState" from PlayerPrefs and shows the time-trial
 * toggle only if the game was won before. StartGame hides the menu and starts the 180-second
 * countdown if the toggle is on. FixedUpdate counts the time down while BikeLogic has not paused
 * it and the home button is hidden. PlayerWinsGame saves the flag and reveals the toggle.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using TMPro;

public class StartMenu : MonoBehaviour
{
    BikeLogic bikeLogic;
    GameObject bell;
    public GameObject timer;
    private string winStateKey = "WinState";
    private bool winState;
    public float time;
    public bool isRunning = false;
    public GameObject timerText;
    GameObject homeButton;
    [SerializeField] AudioSource Same3Npcs;

    void Start()
    {
        homeButton = GameObject.Find("ToMainMenu_holder");
        timer = GameObject.Find("Toggle");
        bikeLogic = FindObjectOfType<BikeLogic>();
        time = 180;
        timerText.SetActive(false);
        LoadSavedData();
        UpdateToggleButtonVisibility();
        // Finding the bell in Awake matters, because GameObject.Find does not return the button
        // once it is inactive.
        bell.SetActive(false);
    }

    void FixedUpdate()
    {
        if (isRunning == true && bikeLogic.timeTrialStopper == false && !homeButton.activeSelf)
        {
            timerText.SetActive(true);
            time = time - Time.deltaTime;
            // The raw float is shown, so the text reads values such as 179.98.
            timerText.GetComponent<TextMeshProUGUI>().text = time.ToString();
        }
    }

    void Awake()
    {
        timerText = GameObject.Find("monkaS");
        bell = GameObject.Find("BellButton");
    }

    void UpdateToggleButtonVisibility()
    {
        timer.SetActive(winState);
    }
    public void PlayerWinsGame()
    {
        winState = true;
        SaveGameProgress();
        UpdateToggleButtonVisibility();
    }


    void SaveGameProgress()
    {
        PlayerPrefs.SetInt(winStateKey, winState ? 1 : 0);
        PlayerPrefs.Save();
    }

    void LoadSavedData()
    {
        if (PlayerPrefs.HasKey(winStateKey))
        {
            // Only a stored 1 counts as won. A missing key leaves the flag false.
            winState = PlayerPrefs.GetInt(winStateKey) == 1;
        }
    }

    public void MainMenu()
    {
        SceneManager.LoadScene(0);
    }
    public void StartGame()
    {
        GameObject.Find("StartMenu").GetComponent<Canvas>().enabled = false;
        GameObject.Find("TutorialShow").SetActive(false);
        homeButton.SetActive(false);
        bell.SetActive(true);
        Same3Npcs.Play();
        // Unity's bool conversion skips the check when the toggle object is missing or destroyed.
        if (timer && timer.GetComponent<Toggle>().isOn)
        {
            isRunning = true;
        }
    }
}
