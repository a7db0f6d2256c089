/*
 * NPC behaviour. At Start, the NPC collects every AudioSource on "NpcGrunt" and registers with
 * NPCManager. While the player is inside its trigger, playerInRange is set, which BicycleBell
 * reads, and the bell sprite blinks. A solid collision with the player plays a random grunt,
 * unregisters the NPC and destroys it.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class NPCHit : MonoBehaviour
{
    public GameObject npcGrunts;
    public List<AudioSource> audioClip;
    public int randomSound;
    private float timer;
    private SpriteRenderer bellSprite;
    public bool playerInRange;
    private bool flashBell = false;
    [SerializeField] public GameObject bell;


    // Start is called before the first frame update
    void Start()
    {
        bellSprite = bell.GetComponent<SpriteRenderer>();
        flashBell = false;
        npcGrunts = GameObject.Find("NpcGrunt");
        AudioSource[] audioSourceComponents = npcGrunts.GetComponents<AudioSource>();
        // The collected sources are added after any sources already in the list.
        audioClip.AddRange(audioSourceComponents);
        NPCManager npcManager = FindObjectOfType<NPCManager>();
        if (npcManager != null)
        {
            npcManager.AddNPCToList(this);
        }
    }

    // Update is called once per frame
    void Update()
    {
        System.Random random = new System.Random();
        // Next's upper bound is exclusive, so the index runs from 0 to Count - 1 and is chosen
        // again every frame.
        randomSound = random.Next(0, audioClip.Count);

        if (flashBell)
        {
            timer = timer + Time.deltaTime;
            if (timer > 1f)
            {
                // Toggling after each full second gives a two-second on-off blink.
                bellSprite.enabled = !bellSprite.enabled;
                timer = 0f;
            }
        }
    }
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (this.gameObject != null && collision.collider.CompareTag("Player"))
        {

            audioClip[randomSound].Play();
            NPCManager npcManager = FindObjectOfType<NPCManager>();
            if (npcManager != null)
            {
                npcManager.RemoveNPCFromList(this);
            }
            Destroy(this.gameObject);
        }

    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            playerInRange = true;
            flashBell = true;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            playerInRange = false;
            // Stopping the flash leaves the sprite in whatever state it was last toggled to.
            flashBell = false;

        }
    }
}
