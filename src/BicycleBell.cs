/*
 * Rings the bell and lifts nearby NPCs out of the way. OnDinkDonkPerformed sets isAudioPlayed.
 * FixedUpdate then adds up elapsed time, calls Play while that time is at most 0.05 s, and clears
 * the flag after 0.4 s. Inside that window, each NPC that was found at Start and whose NPCHit
 * reports playerInRange has its collider made a trigger and is moved upward. Awake, which runs
 * before Start, finds the player and the "Bell" audio source.
 */
using UnityEngine;

public class BicycleBell : MonoBehaviour
{
    private GameObject player;
    private AudioSource bicycleBell;
    private float npcDistance, time;
    public bool isAudioPlayed;
    private GameObject[] foundObjects;
    private Vector3 lastPosition, npcPosition;

    // Start is called before the first frame update
    void Start()
    {
        isAudioPlayed = false;
        // The NPCs are found only once. Destroyed NPCs then compare equal to null, which is why
        // both loops below check each entry.
        foundObjects = GameObject.FindGameObjectsWithTag("NPC");
        foreach (GameObject gameObject in foundObjects)
        {
        }
    }
    void Awake()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        bicycleBell = GameObject.Find("Bell").GetComponent<AudioSource>();

    }

    void FixedUpdate()
    {
        if (isAudioPlayed)
        {
            time = time + Time.deltaTime;

            // Inside FixedUpdate, Time.deltaTime is the fixed step. With a 0.02 s step, time reads
            // 0.02 and then 0.04 before it passes 0.05, so Play is called on two steps, and each
            // call restarts the clip.
            if (time <= 0.05)
            {
                bicycleBell.Play();
            }
            if (time > 0.4f)
            {
                isAudioPlayed = false;
                time = 0;
            }
        }


        if (player != null && foundObjects != null)
        {
            foreach (GameObject gameObject in foundObjects)
            {
                if (gameObject != null)
                {
                    npcPosition = gameObject.transform.position;
                    lastPosition = player.transform.position;
                    npcDistance = Vector2.Distance(npcPosition, lastPosition);

                    NPCHit npcHit = gameObject.GetComponent<NPCHit>();
                    if (npcHit != null && npcHit.playerInRange && isAudioPlayed == true)
                    {
                        // Setting the distance to 30 makes Mathf.Min pick 12 * deltaTime, so at a
                        // 0.02 s step the NPC rises 0.24 units per step.
                        npcDistance = 30;
                        // Once its collider is a trigger, the NPC no longer raises solid
                        // collisions with the player, so NPCHit's collision handler does not
                        // destroy it while it is being pushed.
                        npcHit.GetComponent<Collider2D>().isTrigger = true;
                        Vector3 direction = new(0, 1, 0);
                        float moveAmount = Mathf.Min(npcDistance, 12.0f * Time.deltaTime);
                        npcPosition += direction * moveAmount;
                        gameObject.transform.position = npcPosition;
                    }
                }
            }

            foreach (GameObject gameObject in foundObjects)
            {
                if (gameObject != null)
                {
                    npcPosition = gameObject.transform.position;
                    npcDistance = Vector2.Distance(npcPosition, lastPosition);


                }
            }
        }
    }

    public void OnDinkDonkPerformed()
    {
        isAudioPlayed = true;
    }
}
