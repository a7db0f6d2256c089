using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;

/// <summary>
/// Keeps a four-line shopping list of distinct random foods and recolors each line every frame
/// depending on whether that food is in the basket.
/// </summary>
public class UpdateList : MonoBehaviour
{
    // for the food list
    internal TextMeshProUGUI product1, product2, product3, product4;
    public GameObject[] goodFoods;
    internal GameObject[] selectedFoodArray; // array of game objects from food list

    public List<GameObject> selectedFoods = new List<GameObject>(); // list of food items
    private BasketController basket;

    public Color selectedColor; // color of the text when the correct items are in the basket
    public Color defaultColor; // color of the text when the items are not in the basket
    
    void Start()
    {
        // getting references to all 4 text objects
        product1 = GameObject.Find("product1").GetComponent<TextMeshProUGUI>();
        product2 = GameObject.Find("product2").GetComponent<TextMeshProUGUI>();
        product3 = GameObject.Find("product3").GetComponent<TextMeshProUGUI>();
        product4 = GameObject.Find("product4").GetComponent<TextMeshProUGUI>();

        basket = FindObjectOfType<BasketController>(); // get the reference of BasketController

        for (int i = 0; i < 4; i++)
        {
            // Random.Range with ints excludes the upper bound, so index is always a valid slot of
            // goodFoods.
            int index = Random.Range(0, goodFoods.Length);

            // to prevent dublicates items in the shopping list
            if (!selectedFoods.Contains(goodFoods[index]))
            {
                selectedFoods.Add(goodFoods[index]);
                switch (i)
                {
                    case 0:
                        product1.text = goodFoods[index].name;
                        break;
                    case 1:
                        product2.text = goodFoods[index].name;    
                        break;
                    case 2:
                        product3.text = goodFoods[index].name;
                        break;
                    case 3:
                        product4.text = goodFoods[index].name;
                        break;
                }
            }
            else // in case of a duplicate, this allows me to retake that same index in the iteration
            {
                // Stepping i back repeats the same list slot until an unused food is drawn, so
                // goodFoods needs at least four distinct entries or this loop never ends.
                i--;
            }
        }
        // GetCorrespondingObject searches selectedFoodArray, so it must be filled before the first
        // Update runs.
        selectedFoodArray = selectedFoods.ToArray(); //converting list to array
    }
    private void Update()
    {
        UpdateTextColors();
    }
    private void UpdateTextColors()
    {
        SetTextColorBasedOnBasket(product1);
        SetTextColorBasedOnBasket(product2);
        SetTextColorBasedOnBasket(product3);
        SetTextColorBasedOnBasket(product4);
    }


    /// <summary>
    /// The lookup matches the label text against GameObject names, so a label that no longer equals
    /// a selected food's name always gets defaultColor.
    /// </summary>
    private void SetTextColorBasedOnBasket(TextMeshProUGUI product)
    {
        // Assuming the text in product corresponds directly to its GameObject's name
        GameObject correspondingObject = GetCorrespondingObject(product);

        if (IsInBasket(correspondingObject))
        {
            SetTextColor(product, selectedColor); // Apply the selected color
        }
        else
        {
            SetTextColor(product, defaultColor);
        }
    }

    private GameObject GetCorrespondingObject(TextMeshProUGUI product)
    {
        // Matching is exact and case-sensitive; duplicate names resolve to the first match in
        // selectedFoodArray.
        string productName = product.text;

        // LINQ is used to find the first selectedFoodArray element that matches the
        // product's name and return it, or null if no such object is found
        return selectedFoodArray.FirstOrDefault(obj => obj.name == productName);
    }

    private bool IsInBasket(GameObject product)
    {
        // A null object counts as not in the basket rather than being passed on to
        // BasketController.
        return product != null && basket.IsInBasket(product);
    }

    private void SetTextColor(TextMeshProUGUI textMeshProUGUI, Color color)
    {
        // Both faceColor and color are set so the label shows the new tint however its material
        // combines the two.
        textMeshProUGUI.faceColor = color;
        textMeshProUGUI.color = color;
    }

}
