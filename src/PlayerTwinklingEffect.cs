/*
 * Makes the player blink by toggling every SkinnedMeshRenderer under it on and off at
 * twinklingSpeed intervals for twinklingDuration, then forcing them all back on. The blink starts
 * either from this object's own Npc trigger or from PlayerCollissionHandler through
 * StartTwinklingEffect. isTwinkling keeps only one blink running.
 */
using System.Collections;
using UnityEngine;

public class PlayerTwinklingEffect : MonoBehaviour
{
    [SerializeField] private float twinklingDuration = 1f;
    [SerializeField] private float twinklingSpeed = 0.2f;

    private SkinnedMeshRenderer[] playerMeshRenderers;
    private bool isTwinkling = false;

    private void Start()
    {
        // Cached once, so renderers added under the player later are not toggled.
        playerMeshRenderers = GetComponentsInChildren<SkinnedMeshRenderer>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Npc") && !isTwinkling)
        {
            StartTwinklingEffect();
        }
    }

    public void StartTwinklingEffect()
    {
        // One blink at a time, whether this trigger or the collision handler asks first.
        if (!isTwinkling)
        {
            StartCoroutine(TwinkleEffect());
        }
    }

    private IEnumerator TwinkleEffect()
    {
        isTwinkling = true;

        float elapsedTime = 0f;

        while (elapsedTime < twinklingDuration)
        {
            foreach (SkinnedMeshRenderer renderer in playerMeshRenderers)
            {
                renderer.enabled = !renderer.enabled;
            }

            // Counts planned waits rather than measured time. With the defaults 1 and 0.2, the
            // loop runs about five times.
            elapsedTime += twinklingSpeed;
            yield return new WaitForSeconds(twinklingSpeed);
        }

        // An odd number of toggles would leave the meshes hidden, so all of them are re-enabled
        // regardless.
        foreach (SkinnedMeshRenderer renderer in playerMeshRenderers)
        {
            renderer.enabled = true;
        }

        isTwinkling = false;
    }
}
