/*
 * Plays the game's four sound effects from AudioSources assigned in the inspector. MouseJee calls
 * these methods directly or by name through Invoke, so their names must stay unchanged. The win
 * sound is skipped while MuistiPeliSettings, found on the GameManager object in Start, reports
 * isInTutorial.
 */
using UnityEngine;

public class MuistiSound : MonoBehaviour
{
    public AudioSource cardSource;
    public AudioSource pairMatched;
    public AudioSource noMatch;
    public AudioSource winSound;
    private MuistiPeliSettings muistiPeliSettings;

    // Start is called before the first frame update
    void Start()
    {
        muistiPeliSettings = GameObject.Find("GameManager").GetComponent<MuistiPeliSettings>();
    }

    public void CardFlipSound()
    {
        cardSource.Play();
    }

    public void PairMatchedSound()
    {
        pairMatched.Play();
    }

    public void NoMatchSound()
    {
        noMatch.Play();
    }

    public void WinSound()
    {
        if (!muistiPeliSettings.isInTutorial)
        {
            winSound.Play();
        }
    }
}
