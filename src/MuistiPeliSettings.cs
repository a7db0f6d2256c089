/*
 * Holds the board setup, unlock progress and timer for the matching game, and builds each board.
 * Awake loads the saved pass flags, Start uses them to unlock size buttons in UIManager, and
 * ToggleTimedGame relocks those buttons against the timed flags. SetAmount or PlayTutorial chooses
 * a pair count. SpawnPairs then picks the matching prefab array and spawn parent, clears the old
 * board, shuffles, places two copies of each prefab, and sets the time limit that Update counts
 * down while both gameStarted and timedGameOn are true. The spawnedObjects list is shared by the
 * swap, hide, show, scale and destroy helpers, and MouseJee's match count and picks are reset
 * whenever a board is built.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MuistiPeliSettings : MonoBehaviour
{
    public float timeLeft;

    /// <summary>
    /// Points at whichever size array SpawnPairs picked; because it refers to that same array,
    /// ShufflePairs reorders the size's own array.
    /// </summary>
    public GameObject[] pairs;
    public GameObject[] tutorialPair;
    public GameObject[] fourPairs;
    public GameObject[] sixPairs;
    public GameObject[] eightPairs;
    public GameObject[] tenPairs;
    public GameObject[] TwelvePairs;

    public GameObject tutorialCanvas;
    public GameObject tutorialSpawn;

    public GameObject fourPairSpawn;
    public GameObject sixPairsSpawn;
    public GameObject eightPairsSpawn;
    public GameObject tenPairsSpawn;
    public GameObject TwelvePairsSpawn;

    public GameObject mainCanvas;
    public GameObject gameSizeCanvas;

    /// <summary>
    /// The parent whose child transforms are the card positions for the chosen size; it needs at
    /// least two children per pair.
    /// </summary>
    public GameObject spawn;

    // Define the duration of the swap animation
    public float swapDuration = 1.0f;

    // Track the spawned objects
    public List<GameObject> spawnedObjects = new List<GameObject>();

    // Objects selected for swap animation
    private GameObject cardToSwap1;
    /// <summary>
    /// Set by SwapTwoCards and read by StartSwap; isSwapping keeps a second swap from overwriting
    /// them mid-animation.
    /// </summary>
    private GameObject cardToSwap2;
    private GameObject cardToShow1;
    private GameObject cardToShow2;
    private GameDataManager gameDataManager;

    public bool timedGameOn;
    public bool isInTutorial;

    public bool passedFourPairs;
    public bool passedSixPairs;
    public bool passedEightPairs;
    public bool passedTenPairs;
    public bool passedTwelvePairs;

    public bool passedTimedFourPairs;
    public bool passedTimedSixPairs;
    public bool passedTimedEightPairs;
    public bool passedTimedTenPairs;
    public bool passedTimedTwelvePairs;

    public bool toggleOmegaDifficult;

    public bool passedAllTimedModes;
    public bool gameStarted;
    public bool helpMode;

    /// <summary>
    /// Set by SpawnPairs for sizes 4 to 12; the two-pair tutorial leaves it at its previous value.
    /// </summary>
    public int selectedMaxAmount;

    // Track the time when the swap animation started
    private float swapStartTime;

    private bool isSwapping;

    /// <summary>
    /// The number of pairs for the next board: 2 for the tutorial, or 4, 6, 8, 10 or 12. SpawnPairs
    /// rejects any other value.
    /// </summary>
    public int selectedAmount;


    private MouseJee cardTouchInput;
    private UIManager uiManager;
    private DebugStuff debugStuff;

    private void Awake()
    {
        // The ten saved flags are read in Awake, which runs before any Start, so Start below
        // already sees the stored progress.
        passedFourPairs = GameDataManager.LoadBool("PassedFourPairs");
        passedSixPairs = GameDataManager.LoadBool("PassedSixPairs");
        passedEightPairs = GameDataManager.LoadBool("PassedEightPairs");
        passedTenPairs = GameDataManager.LoadBool("PassedTenPairs");
        passedTwelvePairs = GameDataManager.LoadBool("PassedTwelvePairs");

        passedTimedFourPairs = GameDataManager.LoadBool("PassedTimedFourPairs");
        passedTimedSixPairs = GameDataManager.LoadBool("PassedTimedSixPairs");
        passedTimedEightPairs = GameDataManager.LoadBool("PassedTimedEightPairs");
        passedTimedTenPairs = GameDataManager.LoadBool("PassedTimedTenPairs");
        passedTimedTwelvePairs = GameDataManager.LoadBool("PassedTimedTwelvePairs");


    }

    void Start()
    {
        debugStuff = GetComponent<DebugStuff>();
        gameDataManager = GetComponent<GameDataManager>();

        uiManager = GetComponent<UIManager>();
        // Expects MouseJee on this same object; SpawnPairs and ShufflePairs reset its state
        // through this reference.
        cardTouchInput = GetComponent<MouseJee>();

        // Passing a size in untimed mode unlocks the next larger size: its button becomes
        // interactable, shows normalIcon and turns its first child back on. For example,
        // passedSixPairs unlocks the eight-pair button.
        if (passedFourPairs)
        {
            if (passedTimedFourPairs)
            {
                uiManager.sixPairs.interactable = true;
            }

            uiManager.sixPairs.interactable = true;
            uiManager.sixPairs.GetComponent<Image>().sprite = uiManager.normalIcon;
            uiManager.sixPairs.transform.GetChild(0).gameObject.SetActive(true);
        }

        if (passedSixPairs)
        {
            if (passedTimedSixPairs)
            {
                uiManager.eightPairs.interactable = true;
            }

            uiManager.eightPairs.interactable = true;
            uiManager.eightPairs.GetComponent<Image>().sprite = uiManager.normalIcon;
            uiManager.eightPairs.transform.GetChild(0).gameObject.SetActive(true);
        }

        if (passedEightPairs)
        {
            if (passedTimedEightPairs)
            {
                uiManager.tenPairs.interactable = true;
            }

            uiManager.tenPairs.interactable = true;
            uiManager.tenPairs.GetComponent<Image>().sprite = uiManager.normalIcon;
            uiManager.tenPairs.transform.GetChild(0).gameObject.SetActive(true);
        }

        if (passedTenPairs)
        {
            if (passedTimedTenPairs)
            {
                uiManager.twelvePairs.interactable = true;
            }

            uiManager.twelvePairs.interactable = true;
            uiManager.twelvePairs.GetComponent<Image>().sprite = uiManager.normalIcon;
            uiManager.twelvePairs.transform.GetChild(0).gameObject.SetActive(true);
        }

        // Passing twelve pairs opens the timer toggle, and passing them in timed mode as well
        // shows the difficult toggle.
        if (passedTwelvePairs)
        {
            if (passedTimedTwelvePairs)
            {
                uiManager.difficultToggle.SetActive(true);
            }

            uiManager.timerToggle.SetActive(true);
        }

    }

    // Update is called once per frame
    public void Update()
    {
        // The countdown runs only while a timed board is in play; GameOff pauses it without
        // changing timeLeft, and only SpawnPairs refills it.
        if (timedGameOn && gameStarted)
        {
            if (timeLeft > 0)
            {
                timeLeft -= Time.deltaTime;
                // The value is rounded to whole seconds for display, so for example 9.6 shows as
                // 10.
                uiManager.TimerText.text = Mathf.Round(timeLeft).ToString();
            }
            else
            {
                // Nothing here clears gameStarted, so this call repeats each frame until GameOff
                // or turning off the timer stops it.
                uiManager.GameOver();
            }
        }
    }

    // Method to spawn the selected number of pairs
    public void SpawnPairs()
    {
        // Each accepted count selects its own prefab array and spawn parent.
        if (selectedAmount == 2)
        {
            pairs = tutorialPair;
            spawn = tutorialSpawn;
        }
        else if (selectedAmount == 4)
        {
            pairs = fourPairs;
            spawn = fourPairSpawn;
            selectedMaxAmount = 4;
        }
        else if (selectedAmount == 6)
        {
            pairs = sixPairs;
            spawn = sixPairsSpawn;
            selectedMaxAmount = 6;
        }
        else if (selectedAmount == 8)
        {
            pairs = eightPairs;
            spawn = eightPairsSpawn;
            selectedMaxAmount = 8;
        }
        else if (selectedAmount == 10)
        {
            pairs = tenPairs;
            spawn = tenPairsSpawn;
            selectedMaxAmount = 10;
        }
        else if (selectedAmount == 12)
        {
            pairs = TwelvePairs;
            spawn = TwelvePairsSpawn;
            selectedMaxAmount = 12;
        }
        else
        {
            Debug.LogError("Invalid amount of pairs!");
            return;
        }

        // Ten seconds per pair, so for example 8 pairs give 80 seconds and the tutorial gives 20.
        timeLeft = 10 * selectedAmount;

        mainCanvas.SetActive(true);


        // Destroy previously spawned objects
        foreach (GameObject obj in spawnedObjects)
        {
            Destroy(obj);
        }
        spawnedObjects.Clear();

        // A new board starts with no pairs found, as MouseJee's win check needs.
        cardTouchInput.matchAmount = 0;

        // This check comes after the old board is cleared, so a failed build leaves an empty
        // board.
        if (pairs.Length < selectedAmount)
        {
            Debug.LogError("Not enough pairs in the array!");
            return;
        }

        // Shuffle the pairs
        ShufflePairs();

        // Spawn the selected pairs duplicated
        GameObject[] selectedPairs = new GameObject[selectedAmount];
        // When the array holds more prefabs than needed, the first selectedAmount after the
        // shuffle are a random choice; when it holds exactly enough, all of them are used in
        // shuffled order.
        for (int i = 0; i < selectedAmount; i++)
        {
            selectedPairs[i] = pairs[i];
        }

        // Instantiate the selected pairs on the spawn points
        List<Transform> spawnPoints = new List<Transform>(spawn.GetComponentsInChildren<Transform>());
        // GetComponentsInChildren returns the parent's own Transform as the first entry, and only
        // its children are card positions.
        spawnPoints.RemoveAt(0);

        // Randomize the order of spawn points
        spawnPoints = spawnPoints.OrderBy(x => Random.value).ToList();

        for (int i = 0; i < selectedAmount; i++)
        {
            // Pair i takes shuffled points 2i and 2i+1 (pair 2 uses points 4 and 5), so the spawn
            // parent needs at least 2 × selectedAmount children.
            int spawnIndex = i * 2; // Calculate spawn point index

            GameObject pair = selectedPairs[i];
            Vector3 spawnPosition1 = spawnPoints[spawnIndex].position;
            Vector3 spawnPosition2 = spawnPoints[spawnIndex + 1].position;

            GameObject spawnedObject1 = Instantiate(pair, spawnPosition1, Quaternion.identity);
            GameObject spawnedObject2 = Instantiate(pair, spawnPosition2, Quaternion.identity);

            // Both copies are tracked so that the next board, DestroyCards and the other helpers
            // can reach them.
            spawnedObjects.Add(spawnedObject1);
            spawnedObjects.Add(spawnedObject2);
        }

    }

    public void SwapTwoCards()
    {
        // Destroyed cards still count toward this check, because their entries stay in the list.
        if (isSwapping || spawnedObjects.Count < 2)
        {
            Debug.LogWarning("Cannot swap cards at the moment.");
            return; // Exit if currently swapping or if there are fewer than 2 cards.
        }

        // Randomly select two card indices
        int index1 = UnityEngine.Random.Range(0, spawnedObjects.Count);
        int index2 = UnityEngine.Random.Range(0, spawnedObjects.Count);

        // Ensure the indices are different
        while (index1 == index2)
        {
            // Count is at least two here, so this loop always ends with a different index.
            index2 = UnityEngine.Random.Range(0, spawnedObjects.Count);
        }

        // Assign the cards to be swapped
        cardToSwap1 = spawnedObjects[index1];
        cardToSwap2 = spawnedObjects[index2];

        // Unity's overloaded equality reports destroyed objects as null, which covers entries
        // whose card has been destroyed.
        if (cardToSwap1 == null || cardToSwap2 == null)
        {
            Debug.LogWarning("One or both cards are already destroyed. Skipping swap.");
            return;
        }

        StartCoroutine(StartSwap());
    }

    IEnumerator StartSwap()
    {
        isSwapping = true;
        swapStartTime = Time.time;

        Vector3 initialPosition1 = cardToSwap1.transform.position;
        Vector3 initialPosition2 = cardToSwap2.transform.position;

        // Animate the swap by interpolating positions; a card destroyed meanwhile, by a new board
        // or a way back, ends the swap.
        while (Time.time - swapStartTime < swapDuration)
        {
            if (cardToSwap1 == null || cardToSwap2 == null)
            {
                isSwapping = false;
                yield break;
            }

            // t is the fraction of swapDuration that has elapsed; for example, 0.25 s into a 1 s
            // swap moves each card a quarter of the way.
            float t = (Time.time - swapStartTime) / swapDuration;

            // Move one card to the position of the other
            cardToSwap1.transform.position = Vector3.Lerp(initialPosition1, initialPosition2, t);
            cardToSwap2.transform.position = Vector3.Lerp(initialPosition2, initialPosition1, t);

            yield return null; // Wait for the next frame
        }



        // Ensure the swap is complete by setting the final positions
        if (cardToSwap1 != null && cardToSwap2 != null)
        {
            // The loop exits before t reaches 1, so without these lines the cards would stop just
            // short of each other's positions.
            cardToSwap1.transform.position = initialPosition2;
            cardToSwap2.transform.position = initialPosition1;
        }

        // Reset the swapping state
        isSwapping = false;
    }

    private void ShufflePairs()
    {
        // Clears MouseJee's picks so that card references from the previous board are never
        // compared with new ones.
        cardTouchInput.ResetFlippedCards();
        // Fisher-Yates algorithm for shuffling
        int n = pairs.Length;
        for (int i = n - 1; i > 0; i--)
        {
            // Use UnityEngine.Random to avoid conflicts with System.Random
            int randomIndex = UnityEngine.Random.Range(0, i + 1);

            // Swap the elements
            GameObject temp = pairs[i];
            pairs[i] = pairs[randomIndex];
            pairs[randomIndex] = temp;
        }
    }

    public void ToggleDifficult()
    {
        toggleOmegaDifficult = !toggleOmegaDifficult;
    }

    public void ToggleHelpMode()
    {
        helpMode = !helpMode;
    }

    public void SetAmount(int amount)
    {
        selectedAmount = amount;
    }

    /// <summary>
    /// Unlike SpawnPairs, this leaves MouseJee's count and picks as they are.
    /// </summary>
    public void DestroyCards()
    {
        // Destroy previously spawned objects
        foreach (GameObject obj in spawnedObjects)
        {
            Destroy(obj);
        }
        spawnedObjects.Clear();
    }

    public void HideCards()
    {
        // Matched cards may be destroyed while their list entries remain.
        foreach (GameObject obj in spawnedObjects)
        {
            if (obj != null) obj.SetActive(false);
        }
    }

    public void ShowCards()
    {
        foreach (GameObject obj in spawnedObjects)
        {
            // Skips destroyed entries for the same reason as HideCards.
            if (obj != null) obj.SetActive(true);
        }
    }

    public void GameOn()
    {
        gameStarted = true;
    }

    public void GameOff()
    {
        gameStarted = false;
    }

    /// <summary>
    /// Forces both mode toggles off, marks the tutorial button with lockIcon and builds the
    /// two-pair board. isInTutorial stays set until DisableTutorial, and MuistiSound reads it to
    /// mute the win sound.
    /// </summary>
    public void PlayTutorial()
    {
        uiManager.timerToggle.GetComponent<Toggle>().isOn = false;
        uiManager.difficultToggle.GetComponent<Toggle>().isOn = false;
        uiManager.tutorialButton.GetComponent<Image>().sprite = uiManager.lockIcon;
        uiManager.tutorialButton.transform.GetChild(0).gameObject.SetActive(false);
        isInTutorial = true;
        selectedAmount = 2;
        SpawnPairs();
    }

    public void DisableTutorial()
    {
        isInTutorial = false;
    }

    /// <summary>
    /// Timed mode unlocks each size only after the previous size has been passed in timed mode
    /// (eightPairs opens only with passedTimedSixPairs) and marks locked buttons with lockIcon and
    /// a hidden first child. Turning it off makes all four larger sizes interactable and restores
    /// normalIcon on every button in playButtons, showing the difficult toggle only when
    /// passedAllTimedModes is set.
    /// </summary>
    public void ToggleTimedGame()
    {
        timedGameOn = !timedGameOn;
        if (timedGameOn)
        {
            uiManager.sixPairs.interactable = passedTimedFourPairs;
            uiManager.eightPairs.interactable = passedTimedSixPairs;
            uiManager.tenPairs.interactable = passedTimedEightPairs;
            uiManager.twelvePairs.interactable = passedTimedTenPairs;
            uiManager.difficultToggle.SetActive(passedTimedTwelvePairs);

            if (!passedTimedFourPairs)
            {
                uiManager.sixPairs.GetComponent<Image>().sprite = uiManager.lockIcon;
                uiManager.sixPairs.transform.GetChild(0).gameObject.SetActive(false);
            }
            if (!passedTimedSixPairs)
            {
                uiManager.eightPairs.GetComponent<Image>().sprite = uiManager.lockIcon;
                uiManager.eightPairs.transform.GetChild(0).gameObject.SetActive(false);
            }
            if (!passedTimedEightPairs)
            {
                uiManager.tenPairs.GetComponent<Image>().sprite = uiManager.lockIcon;
                uiManager.tenPairs.transform.GetChild(0).gameObject.SetActive(false);
            }
            if (!passedTimedTenPairs)
            {
                uiManager.twelvePairs.GetComponent<Image>().sprite = uiManager.lockIcon;
                uiManager.twelvePairs.transform.GetChild(0).gameObject.SetActive(false);
            }


        }
        else
        {
            uiManager.sixPairs.interactable = true;
            uiManager.eightPairs.interactable = true;
            uiManager.tenPairs.interactable = true;
            uiManager.twelvePairs.interactable = true;

            foreach (Button playButton in uiManager.playButtons)
            {
                playButton.GetComponent<Image>().sprite = uiManager.normalIcon;
                playButton.transform.GetChild(0).gameObject.SetActive(true);
            }

            if (passedAllTimedModes)
            {
                uiManager.difficultToggle.SetActive(true);
            }


        }

    }

    public void HideTimerText()
    {
        // The timer text is visible exactly when timedGameOn is true.
        if (!timedGameOn)
        {
            uiManager.timerTextGameObject.SetActive(false);
        }
        else
        {
            uiManager.timerTextGameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Sets a uniform local scale on every spawned card according to board size, for example 0.6
    /// for four pairs and 0.4 for eight; any other count leaves the scales unchanged.
    /// </summary>
    public void IncreaseCardScale()
    {
        if (selectedAmount == 2)
        {
            foreach (GameObject obj in spawnedObjects)
            {

                obj.transform.localScale = new Vector3(0.27f, 0.27f, 0.27f);
            }
        }
        else if (selectedAmount == 4)
        {
            foreach (GameObject obj in spawnedObjects)
            {

                obj.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
            }
        }

        else if (selectedAmount == 6)
        {
            foreach (GameObject obj in spawnedObjects)
            {

                obj.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            }
        }
        else if (selectedAmount == 8)
        {
            foreach (GameObject obj in spawnedObjects)
            {

                obj.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
            }
        }
        else if (selectedAmount == 10)
        {
            foreach (GameObject obj in spawnedObjects)
            {

                obj.transform.localScale = new Vector3(0.36f, 0.36f, 0.36f);
            }
        }
        else if (selectedAmount == 12)
        {
            foreach (GameObject obj in spawnedObjects)
            {

                obj.transform.localScale = new Vector3(0.37f, 0.37f, 0.37f);
            }
        }



    }
}
