/*
 * Plays the assigned audio while the player is inside this trigger and stops it on exit. Each
 * entry restarts the clip from the beginning.
 */
using UnityEngine;

public class PlayAudio : MonoBehaviour
{
    [SerializeField] private AudioSource audioSource;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && audioSource != null)
        {
            audioSource.Play();
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player") && audioSource != null)
        {
            audioSource.Stop();
        }
    }
}
