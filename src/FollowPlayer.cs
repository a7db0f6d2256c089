/*
 * Companion that starts following the player on its first player trigger entry, if the player is
 * within followDistance. It moves on the horizontal plane at followSpeed and briefly shows a UI
 * object. Touching a StopFollowTrigger stops the follow and enables activateOnStopFollow; leaving
 * that trigger disables it again without resuming the follow.
 */
using System.Collections;
using UnityEngine;

public class FollowPlayer : MonoBehaviour
{
    public Transform player;
    public float followSpeed = 5f;
    public float followDistance = 10f;
    public GameObject activateOnStopFollow;
    public GameObject uiGameObject;

    private bool isFollowing = false;
    private bool isFirstTrigger = true;

    [SerializeField] private GameObject goToDucksText;

    private void Start()
    {
        if (player == null)
        {
            Debug.LogError("Player reference not set in the FollowPlayer script!");
            // Disabling the component stops Update from running while the player reference is
            // missing.
            enabled = false;
        }
    }

    private void Update()
    {
        if (isFollowing)
        {
            // Keeps this object's own height, so only X and Z track the player.
            Vector3 targetPosition = new Vector3(player.position.x, transform.position.y, player.position.z);
            // MoveTowards never passes the target, so the follower stops on the player's spot
            // instead of overshooting. The step is followSpeed times deltaTime, for example 5 ×
            // 0.02 = 0.1 units per frame.
            transform.position = Vector3.MoveTowards(transform.position, targetPosition, followSpeed * Time.deltaTime);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && isFirstTrigger)
        {
            // Cleared before the distance check, so a first entry from farther than followDistance
            // uses up the only chance to start following.
            isFirstTrigger = false;

            if (Vector3.Distance(transform.position, player.position) <= followDistance)
            {
                isFollowing = true;

                if (uiGameObject != null)
                {
                    uiGameObject.SetActive(true);
                    StartCoroutine(DeactivateUIGameObject());
                }
            }
        }
        else if (other.CompareTag("StopFollowTrigger"))
        {
            // Reached only when the first branch fails, so a StopFollowTrigger is handled whatever
            // the value of isFirstTrigger.
            isFollowing = false;

            if (activateOnStopFollow != null)
            {
                activateOnStopFollow.SetActive(true);
                // goToDucksText is hidden only when activateOnStopFollow is assigned.
                goToDucksText.SetActive(false);
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("StopFollowTrigger"))
        {
            isFollowing = false;

            if (activateOnStopFollow != null)
            {
                activateOnStopFollow.SetActive(false);
            }
        }
    }

    private IEnumerator DeactivateUIGameObject()
    {
        // Waits five seconds of scaled time.
        yield return new WaitForSeconds(5f);
        uiGameObject.SetActive(false);
    }
}
