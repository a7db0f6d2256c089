/*
 * Catches tutorial foods that touch the basket's trigger: each food is parented to the basket,
 * stopped, freed from gravity, has its box collider turned off and is retagged InBasket. A catch
 * during stage two also completes that stage's task. During stage five, each entering object is
 * scored by its clone name, adding or subtracting 2.
 */
using UnityEngine;

public class TutorialSticky : MonoBehaviour
{
    private TutorialMove move;

    internal int points;

    private void Start()
    {
        move=FindObjectOfType<TutorialMove>();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "tutorialFood")
        {
            Rigidbody2D rb = other.GetComponent<Rigidbody2D>();
            BoxCollider2D boxCollider = other.GetComponent<BoxCollider2D>();

            other.transform.parent=transform;

            rb.velocity = Vector2.zero;
            rb.gravityScale = 0f;

            boxCollider.enabled = false;

            other.tag = "InBasket";

            if (move.stageTwo == true)
            {
                move.secondTask = true;
            }

            // This check comes before the scoring below, so the catch that takes points from 8 to
            // 10 still clears itemFalling; Update can then schedule once more and see a score
            // above 9.
            if (points != 10)
            {
                move.itemFalling = false;
            }

        }

        // The scoring sits outside the tag check, so every object entering during stage five is
        // matched by name. Instantiate adds "(Clone)" to the names, and names matching no case
        // score nothing.
        if (move.stageFive == true)
        {

            string spawnedTutorialFood = other.name;

            switch (spawnedTutorialFood)
            {
                case "tutorialFood(Clone)":
                    points += 2;
                    break;
                case "tutorialFood2(Clone)":
                    points += -2;
                    break;
                case "tutorialFood3(Clone)":
                    points += 2;
                    break;
            }
        }
    }
}
