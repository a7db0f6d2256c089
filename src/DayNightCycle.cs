/*
 * Runs a day clock that advances timeOfDay by one each second and fades the day light down and the
 * night light up in proportion. At set night intensities it briefly shows a message and then
 * freezes the game: timeScale goes to 0, the settings button is hidden, isGamePaused is set and
 * the GamePaused event fires. ClickToMove reads isGamePaused to ignore input. PauseUnpause toggles
 * the same flag by hand, stopping or restarting the clock coroutine and the player's Animator.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class DayNightCycle : MonoBehaviour
{
    [SerializeField] private float dayDurationInSeconds = 1200f;
    public Light dayLight;
    public Light nightLight;
    public Button settings;

    public GameObject grandma;

    [SerializeField] private GameObject uiImage;
    [SerializeField] private GameObject messageObject;

    private Coroutine closePopupCoroutine;

    public UnityEvent GamePaused;

    public float timeOfDay;
    public bool isGamePaused = false;

    private void Start()
    {
        grandma = GameObject.Find("Grandma");
        settings = GameObject.Find("Settings").GetComponent<Button>();
        timeOfDay = 0;
        StartCoroutine(UpdateDayNightCycle());
    }

    public void SetButtonVisible(bool isVisible)
    {
        settings.gameObject.SetActive(isVisible);
    }

    private IEnumerator UpdateDayNightCycle()
    {
        while (true)
        {
            if (isGamePaused)
            {
                yield return null;
                continue;
            }

            // Example with the default 1200: at timeOfDay 300 the fraction is 0.25, which gives
            // day 0.75 and night 0.25.
            float cyclePercentage = timeOfDay / dayDurationInSeconds;
            UpdateLighting(cyclePercentage);
            // This wait uses scaled time, so it does not elapse once timeScale is 0.
            yield return new WaitForSeconds(1f);
            timeOfDay++;

            if (timeOfDay >= dayDurationInSeconds)
            {
                timeOfDay = 0f;
            }
        }
    }

    private void UpdateLighting(float cyclePercentage)
    {
        dayLight.intensity = Mathf.Lerp(1f, 0f, cyclePercentage);
        nightLight.intensity = Mathf.Lerp(0f, 1f, cyclePercentage);

        // Night intensity equals the fraction. With 1200 seconds the message turns on at timeOfDay
        // 480, and the next check turns it off again from about 486, so it stays visible for
        // roughly six seconds.
        if (nightLight.intensity >= 0.400f)
        {
            messageObject.SetActive(true);
        }

        if (nightLight.intensity >= 0.405f)
        {
            messageObject.SetActive(false);
        }

        // With the default duration this is reached at timeOfDay 600, halfway through the day.
        if (nightLight.intensity >= 0.500f)
        {
            uiImage.SetActive(true);
            SetButtonVisible(false);
            isGamePaused = true;
            Time.timeScale = 0f;
            GamePaused.Invoke();
        }
    }

    public void PauseUnpause()
    {
        isGamePaused = !isGamePaused;

        if (isGamePaused)
        {
            // Stops the clock coroutine so timeOfDay stops advancing. Unpausing starts a fresh
            // coroutine that continues from the stored timeOfDay.
            StopAllCoroutines();
            grandma.GetComponent<Animator>().enabled = false;
            settings.interactable = false;
        }
        else
        {
            StartCoroutine(UpdateDayNightCycle());
            grandma.GetComponent<Animator>().enabled = true;
            settings.interactable = true;
        }
    }
}
