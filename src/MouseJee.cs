/*
 * Turns left mouse clicks into card flips for a pair-matching board. A 2D raycast at the cursor
 * finds the clicked card, the first and second picks are held in two fields, and their tags decide
 * whether they match. A match plays the die animation on both cards and counts toward matchAmount;
 * once that count reaches MuistiPeliSettings.selectedAmount, the UI victory and the win sound are
 * triggered. A mismatch flips both cards back after one second, and clicks are ignored while it
 * waits. Start finds the sound, settings and UI components through the SoundManager and
 * GameManager object names, so those objects must exist before the first click.
 */
using System.Collections;
using UnityEngine;


public class MouseJee : MonoBehaviour
{
    /// <summary>
    /// These hold the current picks. Both null means no card is face up in this turn, and a
    /// non-null second pick means the turn is being resolved.
    /// </summary>
    private GameObject firstFlippedCard;
    private GameObject secondFlippedCard;
    public MuistiPeliSettings muistiPeliSettings;
    public GameObject SettingsMenu;
    private UIManager uiManager;
    private MuistiSound muistiSound;
    public int matchAmount;
    /// <summary>
    /// False only while ResetCardsAfterDelay waits, so a third card can't be turned over while a
    /// mismatched pair is still showing.
    /// </summary>
    private bool canFlip = true;

    private void Start()
    {
        muistiSound = GameObject.Find("SoundManager").GetComponent<MuistiSound>();
        muistiPeliSettings = GameObject.Find("GameManager").GetComponent<MuistiPeliSettings>();
        uiManager = GameObject.Find("GameManager").GetComponent<UIManager>();
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(0) && canFlip)
        {

            // A zero direction makes the ray a point test at the cursor's world position, so it
            // hits whatever 2D collider lies under the cursor.
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);

            if (hit.collider != null)
            {
                GameObject clickedCard = hit.collider.gameObject;

                if (clickedCard != null && !clickedCard.GetComponent<Card>().isFlipped)
                {
                    muistiSound.CardFlipSound();
                    clickedCard.GetComponent<Card>().Flip();

                    if (firstFlippedCard == null)
                    {
                        firstFlippedCard = clickedCard;
                    }
                    else if (secondFlippedCard == null)
                    {
                        secondFlippedCard = clickedCard;

                        // SpawnPairs creates both copies of a pair from the same prefab, so equal
                        // tags mark a match.
                        if (firstFlippedCard.tag == secondFlippedCard.tag)
                        {
                            // Invoke calls these by method name after 0.5 s, so renaming
                            // PairMatchedSound, NoMatchSound, WinSound or Victory breaks them
                            // without a compile error.
                            muistiSound.Invoke("PairMatchedSound", 0.5f);
                            matchAmount++;
                            firstFlippedCard.GetComponentInParent<Animation>().Play("die");
                            secondFlippedCard.GetComponentInParent<Animation>().Play("die");

                            // The win check compares against selectedAmount; SpawnPairs resets
                            // matchAmount for each new board.
                            if (matchAmount == muistiPeliSettings.selectedAmount)
                            {
                                uiManager.UpdateMatchText();
                                uiManager.Invoke("Victory", 0.5f);
                                muistiSound.Invoke("WinSound", 0.5f);
                                SettingsMenu.SetActive(false);
                                return;
                            }

                            uiManager.UpdateMatchText();
                            ResetFlippedCards();
                        }
                        else
                        {
                            muistiSound.Invoke("NoMatchSound", 0.5f);
                            StartCoroutine(ResetCardsAfterDelay());
                        }
                    }
                }
            }
        }
    }

    public void ResetFlippedCards()
    {
        firstFlippedCard = null;
        secondFlippedCard = null;
    }


    private IEnumerator ResetCardsAfterDelay()
    {
        // StartCoroutine runs the coroutine up to its first yield at once, so flips are already
        // blocked in the same frame as the mismatching click.
        canFlip = false;
        yield return new WaitForSeconds(1f);

        firstFlippedCard.GetComponent<Card>().Flip();
        secondFlippedCard.GetComponent<Card>().Flip();

        ResetFlippedCards();
        canFlip = true;
    }
}
