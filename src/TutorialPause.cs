/*
 * Toggles the tutorial's pause flag from the pause button, labelling the button " > " while paused
 * and " I I " while running. hasPaused becomes true on the first resume and stays true;
 * TutorialMove reads it to complete stage three. TutorialFood also writes the pause flag and label
 * directly.
 */
using TMPro;
using UnityEngine;

public class TutorialPause : MonoBehaviour
{
    private TutorialFood food;
    private TutorialMove move;
    private UIController UI;

    public bool tutorialPaused;
    internal bool hasPaused;
    internal TextMeshProUGUI pauseButtonText;

    private void Start()
    {
        food = FindObjectOfType<TutorialFood>();
        move = FindObjectOfType<TutorialMove>();
        UI = FindObjectOfType<UIController>();
        // pauseButton is assigned in TutorialMove's Awake, which runs before any Start.
        pauseButtonText = move.pauseButton.GetComponentInChildren<TextMeshProUGUI>();
    }

    public void PauseTutorial()
    {
        tutorialPaused = !tutorialPaused;

        if (tutorialPaused == true)
        {
            pauseButtonText.text = " > ";
        }

        else if(tutorialPaused == false)
        {
            pauseButtonText.text = " I I ";

            if (hasPaused == false)
            {
                hasPaused = true;
            }
        }
    }
}
