/*
 * Handles the player touching an Npc-tagged trigger. It plays the mosquito sound, puts the player
 * in the holding animation and blocks click movement through ClickToMove.isPicking. It then shows
 * the spray button canvas and the spray, remembers the enemy and starts the blink effect. Clicking
 * the spray button reaches DeactivateEnemy through ButtonClickHandler, which hides the remembered
 * enemy and restores the animation and movement three seconds later. collidedEnemy is the state
 * shared between the trigger and that button path.
 */
using System.Collections;
using UnityEngine;

public class PlayerCollissionHandler : MonoBehaviour
{
    [SerializeField] private Animator playerAnimator;
    [SerializeField] private GameObject player;
    private ClickToMove clickToMoveScript;

    [SerializeField] private GameObject canvasWithButtonSpray;
    [SerializeField] private GameObject spray;
    [SerializeField] private PlayerTwinklingEffect playerTwinklingEffect;
    [SerializeField] private ButtonClickHandler buttonClickHandler;

    [SerializeField] private GameObject collidedEnemy;

    [SerializeField] private AudioSource audioSource;
    [SerializeField] private AudioSource mosquitoSource;

    private void Start()
    {
        // Replaces the Inspector values with the object named Grandma and with components on this
        // object. The delayed restore depends on the buttonClickHandler found here.
        player = GameObject.Find("Grandma");
        playerAnimator = player.GetComponent<Animator>();
        clickToMoveScript = player.GetComponent<ClickToMove>();
        playerTwinklingEffect = GetComponent<PlayerTwinklingEffect>();
        buttonClickHandler = GetComponent<ButtonClickHandler>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Npc"))
        {
            mosquitoSource.Play();
            playerAnimator.SetBool("IsHolding", true);
            clickToMoveScript.isPicking = true;
            canvasWithButtonSpray.SetActive(true);
            spray.SetActive(true);
            // Overwritten on each Npc entry, so DeactivateEnemy always acts on the most recently
            // touched enemy.
            collidedEnemy = other.gameObject;

            // When the recorded enemy is inactive, the object that ButtonClickHandler reveals is
            // hidden again.
            if (!collidedEnemy.activeSelf)
            {
                ButtonClickHandler buttonClickHandler = GetComponent<ButtonClickHandler>();
                if (buttonClickHandler != null)
                {
                    buttonClickHandler.gameObjectToActivate.SetActive(false);
                }
            }

            playerTwinklingEffect.StartTwinklingEffect();
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Npc"))
        {
            // Leaving hides only the spray UI. isPicking and IsHolding stay set until the delayed
            // restore after a spray.
            canvasWithButtonSpray.SetActive(false);
            spray.SetActive(false);
        }
    }

    public void DeactivateEnemy(GameObject enemy)
    {
        if (collidedEnemy != null)
        {
            // Both sounds are guarded by audioSource alone, so without it the mosquito sound keeps
            // playing.
            if (audioSource != null)
            {
                audioSource.Play();
                mosquitoSource.Stop();
            }

            collidedEnemy.SetActive(false);
            StartCoroutine(DeactivateGameObjectToActivate());
        }
    }

    /// <summary>
    /// After 3 s the spray UI is hidden and movement restored, but only if the player has a
    /// ButtonClickHandler.
    /// </summary>
    private IEnumerator DeactivateGameObjectToActivate()
    {
        yield return new WaitForSeconds(3f);

        if (buttonClickHandler != null)
        {
            playerAnimator.SetBool("IsHolding", false);
            buttonClickHandler.gameObjectToActivate.SetActive(false);
            canvasWithButtonSpray.SetActive(false);
            spray.SetActive(false);
            clickToMoveScript.isPicking = false;
        }
    }
}
