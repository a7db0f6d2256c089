/*
 * Spawns the bicycle and its parts on the first SpawnBikeParts call only. Later calls just
 * increase the counter. The bicycle goes to mainPoint, and each part goes to a distinct spawn
 * point chosen at random.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ObjectSpawner : MonoBehaviour

{
    public GameObject[] bicycleParts;

    public GameObject[] spawnPoints;
    UIScript uiscript;

    public GameObject bicycle;
    int spawnCallCount = 0;
    public Transform mainPoint;

    // Start is called before the first frame update
    void Start()
    {
        uiscript = GameObject.Find("UI").GetComponent<UIScript>();
    }
    public void SpawnBikeParts()
    {
        if (spawnCallCount == 0)
        {
            Instantiate(bicycle, mainPoint.position, Quaternion.identity);

            List<int> spawnedindex = new List<int>();

            // The minimum gives every spawned part a point of its own. With 5 parts and 3 points,
            // only the first 3 parts spawn.
            int spawnCount = Mathf.Min(bicycleParts.Length, spawnPoints.Length);

            for (int i = 0; i < spawnCount; i++)
            {
                int spawnIndex = Random.Range(0, spawnPoints.Length);
                // The retry loop always ends, because spawnCount never exceeds the number of
                // points, so an unused index is left on every pass.
                while (spawnedindex.Contains(spawnIndex))
                {
                    spawnIndex = Random.Range(0, spawnPoints.Length);
                }
                spawnedindex.Add(spawnIndex);

                GameObject parts = Instantiate(bicycleParts[i], spawnPoints[spawnIndex].transform.position, Quaternion.identity);

                // Instantiate names a copy after its prefab with "(Clone)" added, and the saddle
                // is turned 90 degrees about z.
                if (parts.name == "Saddle(Clone)")
                {
                    parts.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 90));
                }
            }
        }

        spawnCallCount++;
    }
}
