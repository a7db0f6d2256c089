/*
 * Shows a text through the TextTyper component on the same object while the game is frozen.
 * StartTyping sets timeScale to 0, runs the typer's TypeText coroutine, keeps the text up for one
 * real-time second, then hides it and restores timeScale. isTyping blocks a second start until the
 * run finishes or StopTyping cuts it short.
 */
using System.Collections;
using UnityEngine;

public class BridgeTextTyper : MonoBehaviour
{
    public TextTyper textTyper;
    private bool isTyping = false;

    private void Awake()
    {
        textTyper = GetComponent<TextTyper>();
    }

    public void StartTyping(string fullText)
    {
        if (!isTyping)
        {
            isTyping = true;
            StartCoroutine(TypeTextLetterByLetter(fullText));
        }
    }

    public void StopTyping()
    {
        if (isTyping)
        {
            // Stopping early skips the unfreeze at the end of the coroutine, so it is done here.
            StopAllCoroutines();
            textTyper.ResetText();
            Time.timeScale = 1f;
            isTyping = false;
        }
    }

    private IEnumerator TypeTextLetterByLetter(string fullText)
    {
        Time.timeScale = 0f;
        textTyper.gameObject.SetActive(true);
        yield return StartCoroutine(textTyper.TypeText(fullText));
        // This wait uses real time, because a scaled wait would never finish while timeScale is 0.
        yield return new WaitForSecondsRealtime(1f);

        textTyper.gameObject.SetActive(false);
        Time.timeScale = 1f;
        isTyping = false;
    }
}
