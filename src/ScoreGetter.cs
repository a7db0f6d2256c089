using UnityEngine;
using TMPro;

/// <summary>
/// Shows the stored "Score" once at start; call GetScore to refresh it.
/// </summary>
public class ScoreGetter : MonoBehaviour
{

    public TextMeshProUGUI scoreText;
    private void Start()
    {
        GetScore();
    }

    private void Update()
    {
        
    }

    public void GetScore()
    {
        scoreText.text = GameDataManager.LoadInt("Score").ToString();
        
    }

    // The menu's own Score is destroyed as a duplicate after a return, so reset the kept one.
    public void ResetScore()
    {
        Score.instance.ResetScore();
    }
}
