/*
 * Slides the camera along X with the player while keeping its starting height and depth, and turns
 * it to face the player.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    [SerializeField] private Transform player;

    private Vector3 startingPosition;

    private void Start()
    {
        startingPosition = transform.position;
    }

    /// <summary>
    /// LateUpdate runs after every Update call of the frame, so the camera reads the player's
    /// position after this frame's scripted movement.
    /// </summary>
    private void LateUpdate()
    {
        Vector3 newPosition = new Vector3(player.position.x, startingPosition.y, startingPosition.z);
        transform.position = newPosition;

        transform.LookAt(player);
    }
}
