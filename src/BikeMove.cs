/*
 * Lets the player drag the bike with the first touch and reports its collisions. A touch that
 * begins on the bike's collider grabs it, and moving that touch then sends the bike, through its
 * rigidbody, to follow the finger. The sprite flips to face the direction of travel. Touches are
 * ignored while the tutorial or game-over image is active, and dragging stops while
 * BikeLogic.goalReached is set. Hitting "OutOfBounds" raises game over and re-enables every gate
 * lock. Hitting "Goal" advances the fact list and sets goal, which BikeLogic then consumes.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class BikeMove : MonoBehaviour
{
    private Rigidbody2D rb;
    private bool isGrabbed;
    private Vector3 grabOffset;
    private BikeLogic bikeLogic;
    public bool goal;
    private GameObject tutorialImg, gameOverImg;
    public InfoListScript infoListScript;
    /// <summary>
    /// The gate locks are set active again on going out of bounds, so gates opened by touching them
    /// are closed for the retry.
    /// </summary>
    [SerializeField] private List<GameObject> ugandanLocks;


    void Start()
    {
        infoListScript = FindAnyObjectByType<InfoListScript>();
        tutorialImg = GameObject.Find("TutorialImg");
        gameOverImg = GameObject.Find("GameOver");
        bikeLogic = FindAnyObjectByType<BikeLogic>();
        rb = GetComponent<Rigidbody2D>();
    }   

    void Update()
    {
        if (!tutorialImg.activeSelf && !gameOverImg.activeSelf){
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Began)
            {
                Vector3 touchPosition = Camera.main.ScreenToWorldPoint(touch.position);
                Collider2D colliderObject = GetComponent<Collider2D>();
                if (colliderObject.OverlapPoint(touchPosition))
                {
                    // Only the x part of this offset is used later. For example, grabbing 0.5
                    // units right of the bike's centre gives x = -0.5, so a finger at x = 3 puts
                    // the bike at x = 2.5.
                    grabOffset = transform.position - touchPosition;
                    isGrabbed = true;
                }
            }
            else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
            {
                isGrabbed = false;
            }
            else if (touch.phase == TouchPhase.Moved)
            {
                if (isGrabbed && !bikeLogic.goalReached)
                {
                    {
                        Vector3 touchPosition = Camera.main.ScreenToWorldPoint(touch.position);
                        // The y coordinate follows the finger exactly, with no offset.
                        Vector2 newPosition = new Vector2(touchPosition.x + grabOffset.x, touchPosition.y);
                        rb.MovePosition(newPosition);

                        // MovePosition takes effect on the next physics step, so rb.position still
                        // holds the old position here. A negative x means the bike is moving left.
                        Vector2 direction = newPosition - rb.position;
                        if (direction.x < 0)
                        {
                            this.GetComponentInChildren<SpriteRenderer>().flipX = true;
                        }
                        else
                        {
                            this.GetComponentInChildren<SpriteRenderer>().flipX = false;
                        }

                    }
                }
            }
        }
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (this.gameObject != null && collision.collider.CompareTag("OutOfBounds"))
        {
            bikeLogic.audioSource.Play();
            bikeLogic.gameOver.SetActive(true);
            bikeLogic.gameOver.GetComponentInChildren<TextMeshProUGUI>().enabled = true;
            bikeLogic.infoHider = true;
            bikeLogic.timeTrialStopper = true;
            goal = false;
            foreach (var gateLock in ugandanLocks)
            {
                gateLock.SetActive(true);
            }
        }

        // Once the countdown is below zero, any collision at all counts as reaching the goal.
        if ((this.gameObject != null && collision.collider.CompareTag("Goal")) || bikeLogic.startMenu.time < 0)
        {
            infoListScript.FactUpdater();
            goal = true;
        }
    }
}
