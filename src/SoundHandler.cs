/*
 * Plays the assigned audio sources on request. PlayWin uses PlayOneShot with winClip, so repeated
 * calls can overlap instead of restarting the source's own clip.
 */
using UnityEngine;

public class SoundHandler : MonoBehaviour
{
    public AudioSource ambience;
    public AudioSource pickup;
    public AudioSource correct;
    public AudioSource incorrect;
    public AudioSource win;
    public AudioClip winClip;

    public void PlayPickUp() { pickup.Play(); }

    public void PlayCorrect() { correct.Play(); }

    public void PlayIncorrect() { incorrect.Play(); }

    public void PlayAmbience() { ambience.Play(); }

    public void PlayWin() { win.PlayOneShot(winClip); }
}
