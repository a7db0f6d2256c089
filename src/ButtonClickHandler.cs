/*
 * Button handler that reveals a target object, plays an optional sound and asks
 * PlayerCollissionHandler to remove the enemy.
 */
using UnityEngine;

public class ButtonClickHandler : MonoBehaviour
{
    public GameObject gameObjectToActivate;

    [SerializeField] private AudioSource audioSource;
    [SerializeField] private PlayerCollissionHandler playerCollissionHandler;

    public void OnButtonClick()
    {
        gameObjectToActivate.SetActive(true);

        if (audioSource != null)
        {
            audioSource.Play();
        }

        if (playerCollissionHandler != null)
        {
            // DeactivateEnemy acts on the enemy it recorded from its own trigger; it does not use
            // the object passed here.
            playerCollissionHandler.DeactivateEnemy(gameObjectToActivate);
        }
    }
}
