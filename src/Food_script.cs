using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Picks a random recipe, moves correct ingredients to pot points and handles dragging them into
/// the pot.
/// </summary>
public class Food_script : MonoBehaviour
{
    [SerializeField] GameObject[] foodTeleportPoints;
    [SerializeField] GameObject[] foods;
    [SerializeField] GameObject[] teleportButtons;
    [SerializeField] Collider pot;

    [SerializeField] AudioSource audioSource;
    [SerializeField] AudioClip audioClip;
    [SerializeField] AudioClip wrongClip;


    // hard coding different recipe lists for now
    List<string> recipeList;

    private int foodLeft;
    private int currentIndex;
    private int currentRecipeIndex;
    private int foodMoving;
    private bool isMoving;
    private Touch currentTouch;

    // name of the recipe for the actual recipe book etc.
    private string nameOfRecipe = "";

    void Start()
    {
        // currentIndex counts free teleport points downward; each collected food takes slot
        // currentIndex-1, so the last point fills first.
        currentIndex = foodTeleportPoints.Length;
        // Integer Range excludes 5, giving 0 to 4, so the default branch is never reached from
        // this call.
        currentRecipeIndex = Random.Range(0, 5); // randonly choosing which recipe the next level will use
        
        // hard coding different recipe lists for now
        switch(currentRecipeIndex)
        {
            case 0:
                recipeList = new List<string>{"Kana", "Salaatti", "Juusto", "Leipä", "Jogurtti", "Suola"};
                nameOfRecipe = "Kana-caesarsalaatti";
                break;
            case 1:
                recipeList = new List<string>{"Muna", "Maito", "Juusto", "Tomaatti", "Basilika", "Pippuri"};
                nameOfRecipe = "Uunimunakas";
                break;

            case 2:
                recipeList = new List<string>{"Porkkana", "Peruna", "Sipuli", "Pippuri", "Ruokakerma", "Öljy"};
                nameOfRecipe = "Kasvissosekeitto";
                break;

            case 3:
                recipeList = new List<string>{"Lohi", "Sitruuna", "Pippuri", "Ruokakerma", "Juusto", "Pasta"};
                nameOfRecipe = "Uunilohipasta";
                break;

            case 4:
                recipeList = new List<string>{"Rieska", "Salaatti", "Lohi", "Kurkku", "Juusto", "Muna"};
                nameOfRecipe = "Savulohirieskakääröt";
                break;
                
            // default option copied form first option
            default:
                recipeList = new List<string>{"Kana", "Salaatti", "Juusto", "Leipä", "Jogurtti", "Suola"};
                nameOfRecipe = "Kana-caesarsalaatti";
                break;

        }
        

        // foodLeft reaching zero in Update is the win condition, so it must equal the number of
        // foods that can actually reach the pot.
        foodLeft = recipeList.Count; // check how much food is left from the recipe
        // call related finctions from KitchenUI_script
        KitchenUI_script.instance.addToRecipeBook(recipeList, nameOfRecipe);

        // save path too for saving recipes
        KitchenUI_script.instance.CurrentRecipePath = currentRecipeIndex;
    }

    void Update()
    {
        if(isMoving)
        {
            dragMoving(foodMoving);
            
            // Checking activeInHierarchy stops an already hidden food from being counted again
            // while it stays inside the pot bounds.
            if(pot.bounds.Contains(foods[foodMoving].transform.position) && foods[foodMoving].activeInHierarchy)
            {
                foods[foodMoving].SetActive(false);
                audioSource.PlayOneShot(audioClip);

                // check if all the food is added
                foodLeft--;
                    if (foodLeft == 0)
                    {
                        KitchenUI_script.instance.IsGameWon = true; // communicate with KitchenUI_script to add point and destroy object holders
                        // Clearing isMoving stops further drag handling until stopDrag or
                        // startDragging changes it.
                        isMoving = false; // don't let the player to pick up foods again until they enter new game
                    }
            }
        } 
    }

    //teleport food to pot
    public void teleport(int arrayIndex)
    {
        if(currentIndex != 0)
        {
            // Food names must equal the recipe strings exactly, or a correct item plays the wrong
            // sound.
            if(recipeList.Contains(foods[arrayIndex].name))
            {
                foods[arrayIndex].transform.position = foodTeleportPoints[currentIndex - 1].transform.position;
                foods[arrayIndex].transform.rotation = foodTeleportPoints[currentIndex - 1].transform.rotation;
                foods[arrayIndex].transform.localScale = new Vector3(0.015f, 1, 0.015f);

                // call KitchenUI_script for checking foodItems when they are collected
                for(int i = 0; i < recipeList.Count; i++)
                {
                    if(recipeList[i] == foods[arrayIndex].name)
                    {
                        // i is the recipe position, which matches the ingredientText slot filled
                        // by addToRecipeBook.
                        KitchenUI_script.instance.foodCollectedCheck(i);
                        break;
                    }
                }

                currentIndex--;
                teleportButtons[arrayIndex].SetActive(false);

                // arrow that points to the pot (going forward)
                if(currentIndex == 0)
                {
                    KitchenUI_script.instance.IsHelpTextOn = true;
                }
            }
            else
            {
                audioSource.PlayOneShot(wrongClip);
            }    
        }
        
        else
        {
            KitchenUI_script.instance.IsHelpTextOn = true;
        }

    }

    //move food/object on the touch screen
    void dragMoving(int moverIndex)
    {
        // Keeping the object's current screen depth lets the touch map to a world point at the
        // same distance.
        float zAxis = Camera.main.WorldToScreenPoint(foods[moverIndex].transform.position).z;
        
        if(Input.touchCount > 0)
        {
            currentTouch = Input.GetTouch(0);

            if(currentTouch.phase == TouchPhase.Moved)
            {
                Vector3 touchWithZAxis = new Vector3(currentTouch.position.x, currentTouch.position.y, zAxis);
                Vector3 newTouchPosition = Camera.main.ScreenToWorldPoint(touchWithZAxis);
                float tempY = foods[moverIndex].transform.position.y;

                // Clamping keeps the dragged food inside a fixed rectangle of world X/Z; height is
                // never changed.
                float tempZ = Mathf.Clamp(newTouchPosition.z, 4.1f, 4.6f);
                float tempX = Mathf.Clamp(newTouchPosition.x, -2.7f, -1.6f);

                foods[moverIndex].transform.position = new Vector3(tempX, tempY, tempZ);
            }
        }
    }

    public void startDragging(int moveIndex)
    {
        isMoving = true;
        foodMoving = moveIndex;
    }
    public void stopDrag()
    {
        isMoving = false;
    }
}
