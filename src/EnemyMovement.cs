/*
 * Chases the player with a Rigidbody by setting its velocity toward the player on each physics
 * step. When closer than minimumDistance, it adds an outward push. Touching the player zeroes the
 * velocity and suspends the chase for hitRecoveryTime seconds through the isHit flag.
 */
using System.Collections;
using UnityEngine;

public class EnemyMovement : MonoBehaviour
{
    [SerializeField] private float speed = 5f;
    [SerializeField] private float minimumDistance = 2f;
    [SerializeField] private float pushForce = 10f;
    [SerializeField] private float hitRecoveryTime = 1f;
    [SerializeField] private Transform playerTransform;

    private Rigidbody rb;
    private bool isHit;

    private void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    private void FixedUpdate()
    {
        if (!isHit)
        {
            Vector3 direction = (playerTransform.position - transform.position).normalized;
            // Velocity is overwritten on every step, so the speed is exact and momentum from
            // earlier forces does not carry over.
            rb.velocity = direction * speed;

            if (Vector3.Distance(transform.position, playerTransform.position) < minimumDistance)
            {
                Vector3 pushDirection = (transform.position - playerTransform.position).normalized;
                // Acceleration mode ignores mass. The push only offsets the current step, since
                // the next step resets the velocity toward the player.
                rb.AddForce(pushDirection * pushForce, ForceMode.Acceleration);
            }
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            isHit = true;
            rb.velocity = Vector3.zero;
            StartCoroutine(RecoverFromHit());
        }
    }

    private IEnumerator RecoverFromHit()
    {
        // This wait uses scaled time, so recovery stalls while timeScale is 0.
        yield return new WaitForSeconds(hitRecoveryTime);
        isHit = false;
    }
}
