/*
 * Moves the player with a NavMeshAgent to the point where a click or new touch ray hits the scene,
 * snapped onto the NavMesh. It drives the IsWalking animator flag from whether a path is still
 * being followed. Input is ignored while DayNightCycle reports a pause, while SetGamePaused(true)
 * is in effect, or while timeScale is 0. isPicking, set by collecting scripts, blocks new
 * destinations but lets the current walk finish. Touching a WoodenPiece trigger hides the missing
 * plank and reports it to BridgePuzzle.
 */
using UnityEngine;
using UnityEngine.AI;

public class ClickToMove : MonoBehaviour
{
    public Animator animator;
    private NavMeshAgent agent;
    private bool isMoving = false;
    private bool isGamePaused = false;

    private DayNightCycle dayNightCycle;

    public bool isPicking;
    [SerializeField] private BridgePuzzle bridgePuzzle;
    [SerializeField] private GameObject missingWood;

    private bool hasWoodenPiece = false;

    [SerializeField] private ParticleSystem clickParticleEffect;

    private void Start()
    {
        dayNightCycle = FindObjectOfType<DayNightCycle>();

        animator = GetComponent<Animator>();
        agent = GetComponent<NavMeshAgent>();

        clickParticleEffect.gameObject.SetActive(false);
    }

    private void Update()
    {
        // Returning here also skips UpdateMovement, so IsWalking keeps its last value during any
        // pause.
        if (dayNightCycle.isGamePaused)
        {
            return;
        }

        if (isGamePaused || Time.timeScale == 0f)
        {
            return;
        }

        if (!isPicking && (Input.GetMouseButtonDown(0) || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)))
        {
            MoveToClickPosition();
        }

        UpdateMovement();
    }

    private void MoveToClickPosition()
    {
        Vector3 targetPosition;
        RaycastHit hit;
        // Both branches below build the ray from Input.mousePosition; the touch position itself is
        // never read.
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Began && Physics.Raycast(ray, out hit))
            {
                // SamplePosition snaps the hit to the nearest NavMesh point within 1 unit. A click
                // farther than that from any walkable area sets no destination.
                if (NavMesh.SamplePosition(hit.point, out NavMeshHit navHit, 1.0f, NavMesh.AllAreas))
                {
                    targetPosition = navHit.position;
                    agent.SetDestination(targetPosition);
                    isMoving = true;
                }
            }
        }

        // Runs for mouse and touch alike, repeating any destination set above. It is the only
        // branch that moves and plays the click particle.
        if (Physics.Raycast(ray, out hit))
        {
            if (NavMesh.SamplePosition(hit.point, out NavMeshHit navHit, 1.0f, NavMesh.AllAreas))
            {
                targetPosition = navHit.position;
                agent.SetDestination(targetPosition);
                isMoving = true;

                if (clickParticleEffect != null)
                {
                    clickParticleEffect.gameObject.SetActive(true);
                    clickParticleEffect.transform.position = hit.point;
                    clickParticleEffect.Play();
                }
            }
        }
    }

    private void UpdateMovement()
    {
        // pathPending is checked first because remainingDistance is not meaningful until the path
        // has been computed.
        if (isMoving && !agent.pathPending)
        {
            if (agent.remainingDistance <= agent.stoppingDistance)
            {
                isMoving = false;
            }
        }

        animator.SetBool("IsWalking", isMoving);
    }

    public void SetGamePaused(bool value)
    {
        isGamePaused = value;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("WoodenPiece"))
        {
            // Sets the flag, hides the plank in the world and advances the bridge puzzle. Entering
            // another WoodenPiece trigger repeats all three.
            hasWoodenPiece = true;
            missingWood.SetActive(false);
            bridgePuzzle.SetPieceFound();
        }
    }
}
