using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Spawns random foods at random spawn points, limits how often each unselected food appears, and
/// shifts the spawn timer by the time spent paused.
/// </summary>
public class Spawner : MonoBehaviour
{
    public float speed = 2.5f;
    public GameObject[] foodPrefabs;
    public Transform[] spawnPoints;
    public float timeBetweenSpawns;
    public float destroyIn;
    private float nextSpawnTime;
    private float pauseTime;

    internal List<GameObject> objectsList = new List<GameObject>();

    public int maxInstantiationCount = 1; // Maximum instantiation count per food
    public int[] instantiationCounts; // Instantiation count of each food

    private UIController UI;
    private UpdateList list;
    private BasketController basket;
    private bool isPaused;

    void Start()
    {
        UI = FindObjectOfType<UIController>();
        list = FindObjectOfType<UpdateList>();
        basket = FindObjectOfType<BasketController>();
        // One counter per prefab; this array must stay index-aligned with foodPrefabs, which
        // RemoveFoodObject keeps.
        instantiationCounts = new int[foodPrefabs.Length]; // Initialize the array to track counts
    }

    void Update()
    {
        if (UI.gameOn == true && UI.gameWon == false)
        {
            if (!isPaused && Time.time > nextSpawnTime)
            {
                // Get a valid food index to instantiate
                int foodIndex = GetValidFoodIndex();
                // -1 means every remaining food has hit its limit and none is selected; spawning
                // then stops until that changes.
                if (foodIndex == -1)
                {
                    // No valid food to instantiate, skip spawn for this frame
                    return;
                }

                // Spawn a random food at a random spawn point based on its instantiation count
                GameObject spawnedObject = Instantiate(foodPrefabs[foodIndex], spawnPoints[Random.Range(0, spawnPoints.Length)].position, Quaternion.identity);
                instantiationCounts[foodIndex]++; // Increment the instantiation count for the food

                // Check if the food is in the "Selected" list or has exceeded the maximum instantiation count
                if (instantiationCounts[foodIndex] >= maxInstantiationCount && !list.selectedFoods.Contains(foodPrefabs[foodIndex]))
                {
                    // Remove the food prefab if the instantiation count is reached and it's not in the "Selected" list
                    RemoveFoodObject(foodIndex);
                }

                // Remove the "(Clone)" part from the name if it exists
                spawnedObject.name = spawnedObject.name.Replace("(Clone)", "");

                // Add the spawned foodPrefab to the objectsArray
                if (basket != null)
                {
                    // Fills the first empty slot; when the array is full the new food is not
                    // recorded.
                    if (basket.objectsArray != null)
                    {
                        for (int i = 0; i < basket.objectsArray.Length; i++)
                        {
                            if (basket.objectsArray[i] == null)
                            {
                                basket.objectsArray[i] = spawnedObject;
                                break;
                            }
                        }
                    }
                }
                nextSpawnTime = Time.time + timeBetweenSpawns;
            }
        }
        else
        {
            // Pause spawning
            if (!isPaused)
            {
                isPaused = true;
                // Records when the pause began so the spawn delay can be extended by the pause
                // length.
                pauseTime = Time.time;
            }
            return; // Exit the method early if not spawning
        }

        // Resume spawning after pause
        if (isPaused)
        {
            float pauseDuration = Time.time - pauseTime;
            // For example, a spawn due at 10 s after a 4 s pause becomes due at 14 s, so the time
            // left is kept.
            nextSpawnTime += pauseDuration; // Adjust the next spawn time by the pause duration
            isPaused = false;
        }
    }

    private int GetValidFoodIndex()
    {
        List<int> validIndexes = new List<int>();

        for (int i = 0; i < foodPrefabs.Length; i++)
        {
            // A food is eligible if it is under its spawn limit or is in the selected list.
            if (instantiationCounts[i] < maxInstantiationCount || list.selectedFoods.Contains(foodPrefabs[i]))
            {
                validIndexes.Add(i);
            }
        }

        if (validIndexes.Count == 0)
        {
            return -1; // No valid food to instantiate
        }

        int randomIndex = Random.Range(0, validIndexes.Count);
        return validIndexes[randomIndex];
    }

    /// <summary>
    /// Removes the prefab and its counter at the same index so both arrays stay aligned.
    /// </summary>
    private void RemoveFoodObject(int index)
    {
        List<GameObject> foodList = new List<GameObject>(foodPrefabs);
        foodList.RemoveAt(index);
        foodPrefabs = foodList.ToArray();

        List<int> countList = new List<int>(instantiationCounts);
        countList.RemoveAt(index);
        instantiationCounts = countList.ToArray();
    }
}
