/*
 * Each frame pins the object named "Belle" 2.2 units straight above the Player-tagged object. Both
 * objects are looked up once at start.
 */
using UnityEngine;

public class BellPos : MonoBehaviour
{
    public GameObject bell;
    public GameObject player;

    void Start()
    {
        bell = GameObject.Find("Belle");
        player = GameObject.FindWithTag("Player");
    }

    void Update()
    {
        if (bell != null)
        {
            bell.transform.position = player.transform.position + new Vector3(0, 2.2f, 0);
        }
    }
}
