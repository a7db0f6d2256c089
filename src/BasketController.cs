/*
 * Scores the items a basket catches. Update refreshes objectsArray each frame from the objects
 * tagged InBasket, stripping the clone suffix from their names so they compare equal to the names
 * held in the other arrays. When anything enters the basket's trigger, OnTriggerEnter2D appends it
 * to savedFoodArray and rebuilds goodObjects, badObjects and commonObjects by matching names
 * against goodArray, badArray and the UpdateList's selectedFoodArray. Along the way it plays
 * sounds and takes a heart for a newly caught bad item, then calls UpdatePoints to total the score
 * and show it.
 */
using UnityEngine;
using System.Linq;

public class BasketController : MonoBehaviour
{
    private UpdateList list;
    private UIController UI;
    private SoundHandler sounds;
    private HeartController heart;

    /// <summary>
    /// Per-item weights used by UpdatePoints: each selected match counts 5, each good item 2 and
    /// each bad item -2.
    /// </summary>
    private int rightProductPoint = 5;
    private int goodProductPoint = 2;
    private int badProductPoint = -2;

    public GameObject[] savedFoodArray; //stores all the objects that go into the basket
    internal GameObject[] objectsArray; //gets all the game objects that are in the basket

    public string[] commonObjects; //objects that are in both arrays, objectsArray and savedFoodArray aka gets gets points
                                   //on the counter
    public GameObject[] goodArray; //gets points on the counter
    public string[] goodObjects;
    public GameObject[] badArray;
    public string[] badObjects; //takes away from the counter

    public int points;
    /// <summary>
    /// Added as it stands in UpdatePoints; nothing in this class changes it.
    /// </summary>
    public int points2;
    internal int commonObjectPoints;
    private int goodObjectPoints;
    private int badObjectPoints;

    private int previousGoodLength = 0;
    private int previousBadLength = 0;

    void Start()
    {
        list = FindObjectOfType<UpdateList>();
        UI = FindObjectOfType<UIController>();
        sounds = FindObjectOfType<SoundHandler>();
        heart = FindObjectOfType<HeartController>();
        UI.pointsText.text = "Pisteet: " + points;
    }

    void Update()
    {
        // Re-queried every frame, so it holds only the objects tagged InBasket at that moment; the
        // edit renames the scene objects themselves, so later passes find no suffix and change
        // nothing.
        objectsArray = GameObject.FindGameObjectsWithTag("InBasket").Select(obj =>
        {
            obj.name = obj.name.Replace("(Clone)", "");
            return obj;
        }).ToArray();
    }

    /// <summary>
    /// Matches by name rather than by reference, so any object sharing a name with a caught or
    /// tagged one counts; null entries are skipped.
    /// </summary>
    public bool IsInBasket(GameObject product)
    {
        return savedFoodArray.Any(item => item != null && item.name == product.name) ||
           objectsArray.Any(item => item != null && item.name == product.name);
    }

    /// <summary>
    /// Plays the sound only when the rebuilt array is longer than the count taken before the
    /// rebuild, then writes the new count back through ref into the caller's local.
    /// </summary>
    void CheckArrayLengthAndPlaySound(string[] objects, ref int previousLength, System.Action playSound)
    {
        if (objects.Length > previousLength)
        {
            playSound();
            previousLength = objects.Length;
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // The pick-up sound plays for every collider that enters, before any filtering.
        sounds.PlayPickUp();

        GameObject entered = other.gameObject;
        // Lengths from before this entry, so growth after the rebuild shows whether the new item
        // was good or bad.
        int lengthGood = goodObjects.Length;
        int lengthBad = badObjects.Length;

        if (entered != null)
        {
            // Growing by one on every entry keeps all earlier catches, so the scores below count
            // everything caught so far.
            System.Array.Resize(ref savedFoodArray, savedFoodArray.Length + 1);
            savedFoodArray[savedFoodArray.Length - 1] = entered;

            if (goodArray != null && savedFoodArray != null)
            {
                // Keeps the name of each saved item that matches any non-null goodArray entry;
                // duplicates stay, so two of the same good item count twice.
                var goodObjectFilter = savedFoodArray
                    .Where(obj => goodArray.Any(goodObj => goodObj != null && goodObj.name == obj.name))
                    .Select(obj => obj.name);

                if (goodObjectFilter != null)
                {
                    goodObjects = goodObjectFilter.ToArray();
                }
                else
                {
                    goodObjects = new string[] { };
                }
                CheckArrayLengthAndPlaySound(goodObjects, ref lengthGood, sounds.PlayCorrect);
            }

            else
            {
                goodObjects = new string[] { };
            }

            if (badArray != null && savedFoodArray != null)
            {
                var badObjectFilter = savedFoodArray
                    .Where(obj => badArray.Any(badObj => badObj != null && badObj.name == obj.name))
                    .Select(obj => obj.name);

                badObjects = badObjectFilter.ToArray();
                // A bad item costs one heart only when the bad list grew with this entry.
                if (badObjects.Length > lengthBad)
                {
                    heart.TakeDamage(1);
                }
                CheckArrayLengthAndPlaySound(badObjects, ref lengthBad, sounds.PlayIncorrect);
            }
            else
            {
                badObjects = new string[] { };
            }

            if (list.selectedFoodArray != null && savedFoodArray != null)
            {
                // Intersect yields distinct names, so a selected item counts once however many
                // times it is caught.
                commonObjects = list.selectedFoodArray.Select(obj => obj.name)
                .Intersect(savedFoodArray.Select(obj => obj.name))
                .ToArray();
            }
            else
            {
                commonObjects = new string[] { };
            }
            UpdatePoints();

        }
    }

    public void UpdatePoints()
    {
        // Example: 2 selected matches, 3 good and 1 bad with points2 at 0 give 10 + 6 - 2 = 14; a
        // total such as -4 is shown as 0.
        commonObjectPoints = commonObjects.Length * rightProductPoint;
        goodObjectPoints = goodObjects.Length * goodProductPoint;
        badObjectPoints = badObjects.Length * badProductPoint;
        points = commonObjectPoints + goodObjectPoints + badObjectPoints + points2;
        if (points < 0)
        {
            points = 0;
        }
        UI.pointsText.text = "Pisteet: " + points;
    }
}
