/*
 * Gates a bridge behind one collected plank. While the player stands in this trigger without the
 * plank, a hint is shown. ClickToMove reports a WoodenPiece pickup through SetPieceFound, and
 * after that the next entry swaps the gap object for the bridge, removes the blocking wall and
 * hides the objective UI. isPieceFound is the only state that decides which branch runs, and the
 * objective text is rewritten from it.
 */
using TMPro;
using UnityEngine;

public class BridgePuzzle : MonoBehaviour
{
    [SerializeField] private Animator playerAnimator;
    [SerializeField] private GameObject player;
    private ClickToMove clickToMoveScript;

    [SerializeField] private GameObject missingWooden;
    [SerializeField] private GameObject hiddenBridge;
    [SerializeField] private GameObject invisibleWall;

    [SerializeField] private GameObject objectiveCanvas;
    [SerializeField] private GameObject beginMessage;

    [SerializeField] private GameObject findWoodenText;
    [SerializeField] private GameObject findWoodenTrigger;
    [SerializeField] private GameObject goToBridgeText;

    [SerializeField] private AudioSource collectSound;

    private bool isPieceFound = false;
    private bool isCollidingWithWall = false;

    private TextMeshProUGUI objectiveText;

    private void Start()
    {
        // Replaces any player assigned in the Inspector with the object named Grandma. The
        // Animator used by SetPieceFound comes from it.
        player = GameObject.Find("Grandma");
        playerAnimator = player.GetComponent<Animator>();
        clickToMoveScript = player.GetComponent<ClickToMove>();
        objectiveText = objectiveCanvas.GetComponentInChildren<TextMeshProUGUI>();

        // Sets the counter to 0/1 at start. If the canvas has no TextMeshProUGUI child,
        // objectiveText stays null and UpdateObjectiveText does nothing.
        UpdateObjectiveText();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            if (isPieceFound)
            {
                // Completes the bridge; this code never turns these objects back on.
                missingWooden.SetActive(false);
                hiddenBridge.SetActive(true);
                invisibleWall.SetActive(false);
                objectiveCanvas.SetActive(false);
                beginMessage.SetActive(false);
                goToBridgeText.SetActive(false);
            }
            else
            {
                ShowBeginMessage();
                isCollidingWithWall = true;
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            beginMessage.SetActive(false);

            // Keeps the plank counter visible after the player leaves without the plank. After
            // completion the canvas stays hidden.
            if (!isPieceFound)
            {
                objectiveCanvas.SetActive(true);
            }

            isCollidingWithWall = false;
        }
    }

    public void SetPieceFound()
    {
        isPieceFound = true;
        UpdateObjectiveText();
        objectiveCanvas.SetActive(true);
        findWoodenText.SetActive(false);
        findWoodenTrigger.SetActive(false);

        // The crouch animation is tied to the sound: with no collectSound assigned, neither of
        // them plays.
        if (collectSound != null)
        {
            playerAnimator.Play("Crouch");
            collectSound.Play();
        }
    }

    private void ShowBeginMessage()
    {
        beginMessage.SetActive(true);
    }

    private void UpdateObjectiveText()
    {
        if (objectiveText != null)
        {
            // Only two states exist, so the counter reads either 0/1 or 1/1.
            objectiveText.text = isPieceFound ? "Lankku: 1/1" : "Lankku: 0/1";
        }
    }
}
