/*
 * Holds player settings and the saved high score in PlayerPrefs. Start collects every
 * TextMeshProUGUI present at that moment, then loads the stored volume and sound flag and pushes
 * them to the audio mixer and the volume slider. Slider callbacks change fields, and only
 * saveSettings writes the sound flag and volume back. saveGame compares Score.instance.score with
 * the stored high score.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;
using TMPro;

public class SaveGame : MonoBehaviour
{
    public static SaveGame instance { get; private set; }

    public string User_name
    {
        set { user_name = value; }
        get { return user_name; }
    }

    private string user_name = "";


    private TextMeshProUGUI[] textObjects;
    private float textSize = 30f;
    private bool isFontChanged;

    //volume
    [SerializeField]
    private AudioMixer audioMixer;
    /// <summary>
    /// Sent to the mixer's volume parameter; setVolume sets it to -80 for off and 1 for on.
    /// </summary>
    private float volumeValue = 0.5f;
    private bool areSoundsOn = true;
 

    //theme
    private bool isDarkmode = false;

    //notifications
    private bool arePushNotifOn = false;

    //friend tasks
    private bool isFriendTaskOn = false;

    [SerializeField]
    private Slider volume_slider;

    [SerializeField]
    private Slider darkMode_slider;

    [SerializeField]
    private Slider pushNotif_slider;

    [SerializeField]
    private Slider friendTask_slider;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }
    private void Start()
    {
        textObjects = FindObjectsOfType<TextMeshProUGUI>();
        loadGame();
    }

    private void Update()
    {
        // Because the value is written every frame, a change from setVolume takes effect at once,
        // without saving.
        audioMixer.SetFloat("volume", volumeValue);
    }

    public void saveGame()
    {
        // Save high score only
        if (Score.instance.score > PlayerPrefs.GetFloat("HighScore", 0f))
        {
            // The stored high score only ever rises; with no saved value, the default of 0 is
            // compared.
            PlayerPrefs.SetFloat("HighScore", Score.instance.score);
        }

        PlayerPrefs.Save();
    }

    public void loadGame()
    {
        // Load volume
        volumeValue = PlayerPrefs.GetFloat("Volume");
        // With no saved Volume, GetFloat returns 0, not the field's starting 0.5.
        audioMixer.SetFloat("volume", volumeValue);

        // Load sound
        // Sounds are on until the player turns them off, as areSoundsOn starts.
        areSoundsOn = Convert.ToBoolean(PlayerPrefs.GetInt("SoundsOn", 1));
        // The slider shows 1 for sounds on and 0 for off; a missing slider is skipped.
        setSliderByBoolean(volume_slider, areSoundsOn);

        // load font
        changeFontSize();

    }

    private void setSliderByBoolean(Slider slider, bool boolValue)
    {
        if (slider != null)
        {
            slider.value = Convert.ToInt32(boolValue);
        }

    }

    public void setFontSize(Slider slider)
    {
        textSize = slider.value;
        changeFontSize();
    }

    public void testFont(TextMeshProUGUI txt)
    {
        Debug.Log(txt.fontSize);
    }

    private void changeFontSize()
    {
        if (textObjects != null)
        {
            foreach (TextMeshProUGUI txt in textObjects)
            {
                // Sizes are rounded to whole numbers and applied only to the texts found in Start,
                // so texts created later keep their own size.
                txt.fontSize = Convert.ToInt32(textSize);
            }
        }
    }

    public void setVolume(Slider slider)
    {
        // Any nonzero slider value counts as on.
        areSoundsOn = Convert.ToBoolean(slider.value);
        if (areSoundsOn == false)
        {
            volumeValue = -80f;
        }
        else
        {
            volumeValue = 1f;
        }
    }

    public void setTheme(Slider slider)
    {
        // Unlike the sound flag, this flag and the two below are not written by saveSettings.
        isDarkmode = Convert.ToBoolean(slider.value);
    }

    public void setPushNotifs(Slider slider)
    {
        arePushNotifOn = Convert.ToBoolean(slider.value);
    }

    public void setFriendTasks(Slider slider)
    {
        isFriendTaskOn = Convert.ToBoolean(slider.value);
    }
    public void sliderOnOff(Slider slider)
    {
        // Flips the slider between 0 and 1; any nonzero value becomes 0.
        if(slider.value == 0)
        {
            slider.value = 1;
        }
        else
        {
            slider.value = 0;
        }
    }

    public void saveSettings()
    {
        // Set sounds to save 
        PlayerPrefs.SetInt("SoundsOn", Convert.ToInt32(areSoundsOn));
        // Stores the derived volume, -80 or 1, rather than the slider position; loadGame reads it
        // back as it is.
        PlayerPrefs.SetFloat("Volume", volumeValue);
        
        // Save
        PlayerPrefs.Save();
    }
}
