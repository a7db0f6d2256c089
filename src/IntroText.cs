/*
 * Plays a time-frozen intro at scene start. It reveals the first text one character at a time
 * through maxVisibleCharacters, pauses for a second, then swaps to the second text for three
 * seconds. Finally it hides the canvas and sets timeScale back to 1. Every wait is realtime
 * because timeScale is 0 throughout.
 */
using System.Collections;
using TMPro;
using UnityEngine;

public class IntroText : MonoBehaviour
{
    [SerializeField] private GameObject introCanvas;
    [SerializeField] private TextMeshProUGUI firstText;
    [SerializeField] private TextMeshProUGUI secondText;
    [SerializeField] private float typingSpeed = 0.07f;

    private bool isTypingCompleted = false;

    void Start()
    {
        if (introCanvas != null)
        {
            introCanvas.SetActive(false);
        }

        if (firstText != null)
        {
            firstText.gameObject.SetActive(false);
        }

        if (secondText != null)
        {
            secondText.gameObject.SetActive(false);
        }

        StartCoroutine(ShowIntroAndStartGame());
    }

    private IEnumerator ShowIntroAndStartGame()
    {
        Time.timeScale = 0f;

        introCanvas.SetActive(true);

        firstText.gameObject.SetActive(true);
        string textToType = firstText.text;
        int totalCharacters = textToType.Length;
        // Runs Length + 1 steps, from no characters visible to all of them. A 20-character text at
        // 0.07 s per step takes about 1.47 s.
        for (int i = 0; i <= totalCharacters; i++)
        {
            firstText.maxVisibleCharacters = i;

            yield return new WaitForSecondsRealtime(typingSpeed);
        }

        yield return new WaitForSecondsRealtime(1f);

        firstText.gameObject.SetActive(false);
        secondText.gameObject.SetActive(true);

        yield return new WaitForSecondsRealtime(3f);

        introCanvas.SetActive(false);

        isTypingCompleted = true;

        Time.timeScale = 1f;
    }

    private void Update()
    {
        // Applies only if time has been frozen again after the intro finished, since the coroutine
        // sets timeScale to 1 right after marking completion. Any touch then resumes time.
        if (isTypingCompleted && Time.timeScale == 0f && (Input.touchCount > 0))
        {
            secondText.gameObject.SetActive(false);
            Time.timeScale = 1f;
        }
    }
}
