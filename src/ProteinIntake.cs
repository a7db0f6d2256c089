/*
 * Adds the protein of each object entering the trigger to a running total and shows it with one
 * decimal in UI.proteinInBasketText. The first time the total passes Counter.proteinNeedMin, it
 * adds 10 points to BasketController.points2; proteinPointsGiven stops any further award.
 */
using TMPro;
using UnityEngine;

public class ProteinIntake : MonoBehaviour
{
    private UIController UI;
    private Counter counter;
    private BasketController basket;

    public float proteinInBasket;
    public bool proteinPointsGiven;

    private void Start()
    {
        UI = FindObjectOfType<UIController>();
        counter = FindObjectOfType<Counter>();
        basket = FindObjectOfType<BasketController>();
        proteinPointsGiven = false;

        UI.proteinInBasketText.text = "Proteiinia: " + proteinInBasket.ToString("0.0") + " g";
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        //Add the protein of the other to the current protein in the basket.
        proteinInBasket += other.GetComponent<FallingObject>().protein;
        UI.proteinInBasketText.text = "Proteiinia: " + proteinInBasket.ToString("0.0") + " g";

        // The comparison is strictly greater, so with a minimum of 50, a total of 50.0 gives no
        // points and a total of 50.1 does.
        if (proteinInBasket > counter.proteinNeedMin && !proteinPointsGiven)
        {
            basket.points2 += 10;
            basket.UpdatePoints();
            proteinPointsGiven = true;
        }
    }
}
