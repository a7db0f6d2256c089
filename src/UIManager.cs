using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The memory game's menus: board size buttons, icons, toggles and the timer text.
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

    public void UpdateMatchText()
    {
    }

    public void Victory()
    {
    }

    public void GameOver()
    {
    }
}
