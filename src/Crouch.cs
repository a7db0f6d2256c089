/*
 * Looks up the object named Grandma at start and caches its Animator and ClickToMove components;
 * it has no other behaviour.
 */
using UnityEngine;

public class Crouch : MonoBehaviour
{
    [SerializeField] private Animator playerAnimator;
    [SerializeField] private GameObject player;
    private ClickToMove clickToMoveScript;

    private void Start()
    {
        player = GameObject.Find("Grandma");
        playerAnimator = player.GetComponent<Animator>();
        clickToMoveScript = player.GetComponent<ClickToMove>();
    }
}
