/*
 * Quits the application when EndGame runs, after a debug log line.
 */
using UnityEngine;

public class QuitButton : MonoBehaviour
{
    public void EndGame()
    {
        Debug.Log("sus");
        Application.Quit();
    }
}
