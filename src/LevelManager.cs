/*
 * Sends the player to a floor's map and the camera to that floor's camera point. floorCounter
 * indexes both lists in parallel, and values of 4 or more change nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour
{

    public GameObject player;
    public GameObject mainCamera;
    public List<GameObject> allMaps;
    public List<GameObject> cameraTPList;
    public StartMenu startMenu;
    // Start is called before the first frame update
    void Start()
    {
        startMenu = FindObjectOfType<StartMenu>();
    }
    public void ChangeLevel(int floorCounter)
    {
        if (floorCounter < 4)
        {
            Vector3 newMapPos = allMaps[floorCounter].transform.position;
            Vector3 cameraTP = cameraTPList[floorCounter].transform.position;
            // Keeping the player's own z leaves its depth unchanged while x and y take the map's
            // position.
            newMapPos.z = player.transform.position.z;
            player.transform.position = newMapPos;
            mainCamera.transform.position = cameraTP;
        }
    }
}
