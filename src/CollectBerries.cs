/*
 * Berry bush trigger. When the player enters, it locks click movement and plays the picking
 * animation. After 5.4 scaled seconds it plays the sound, adds one to the shared
 * ScoringSystem.collectedBerries count, refreshes the score UI and destroys the bush. Because the
 * wait is scaled, it stalls while timeScale is 0.
 */
using System.Collections;
using UnityEngine;

public class CollectBerries : MonoBehaviour
{
    [SerializeField] private AudioSource collectSound;
    [SerializeField] private Animator playerAnimator;
    [SerializeField] private GameObject player;

    private ClickToMove clickToMoveScript;

    private void Start()
    {
        player = GameObject.Find("Grandma");
        playerAnimator = player.GetComponent<Animator>();
        clickToMoveScript = player.GetComponent<ClickToMove>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            clickToMoveScript.isPicking = true;
            playerAnimator.SetBool("IsPicking", true);
            StartCoroutine(HandleCollectActions());
        }
    }

    private IEnumerator HandleCollectActions()
    {
        yield return new WaitForSeconds(5.4f);

        if (collectSound != null)
        {
            collectSound.Play();
        }

        ScoringSystem.collectedBerries++;

        GameObject.Find("ScoringSystem").GetComponent<ScoringSystem>().UpdateCollectibleUI();

        // Destroy takes effect at the end of the frame, so the two lines below still run and
        // release the player.
        Destroy(gameObject);

        playerAnimator.SetBool("IsPicking", false);
        clickToMoveScript.isPicking = false;
    }
}
