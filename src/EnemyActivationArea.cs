/*
 * One-shot trigger that activates an enemy the first time the player enters and shows a warning
 * image for three seconds. enemyIsActive is never cleared here, so later entries do nothing. The
 * image wait uses scaled time.
 */
using UnityEngine;
using System.Collections;

public class EnemyActivationArea : MonoBehaviour
{
    [SerializeField] private Animator playerAnimator;
    [SerializeField] private GameObject enemyToActivate;
    [SerializeField] private GameObject uiImage;

    private bool enemyIsActive = false;

    private void Start()
    {
        playerAnimator.GetComponent<Animator>();

        // Hidden at start so the image appears only through ShowUIImageForSeconds.
        uiImage.SetActive(false);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && !enemyIsActive)
        {
            ActivateEnemy();
        }
    }

    private void ActivateEnemy()
    {
        enemyToActivate.SetActive(true);
        enemyIsActive = true;

        StartCoroutine(ShowUIImageForSeconds(3));
    }

    private IEnumerator ShowUIImageForSeconds(float seconds)
    {
        uiImage.SetActive(true);
        yield return new WaitForSeconds(seconds);
        uiImage.SetActive(false);
    }
}
