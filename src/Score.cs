/*
 * Keeps a running score in a static instance that survives scene loads. Awake registers the first
 * instance and loads the stored total through GameDataManager, and Start adds that total to score.
 * AddPoints also asks SaveGame to update the high score, while RemovePoints does not. ResetScore
 * zeroes the score and six per-game PlayerPrefs keys.
 */
using UnityEngine;
using TMPro;

    public class Score : MonoBehaviour
    {
        public static Score instance {  get; private set; }

        public int score = 0;
        private int totalScore;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
        totalScore = GameDataManager.LoadInt("Score");
    }

    private void Start()
    {
        score += totalScore;
    }

    public void AddPoints(int points)
        {
            score += points;
            // Needs SaveGame.instance to exist, and saves on every add.
            SaveGame.instance.saveGame();
        }

        public void RemovePoints(int points)
        {
            score -= points;
        }

    public void ResetScore()
    {
        score = 0;
        // Clearing totalScore matters only before Start runs, since score reads it only there.
        totalScore = 0;

        PlayerPrefs.SetInt("BerryGameScore", 0);
        PlayerPrefs.SetInt("StoreGameScore", 0);
        PlayerPrefs.SetInt("KitchenGameScore", 0);
        PlayerPrefs.SetInt("AssembleGameScore", 0);
        PlayerPrefs.SetInt("LabyrinthGameScore", 0);
        PlayerPrefs.SetInt("MemoryGameScore", 0);
    }
    
    // Transfer minigame score to score in main menu
    public static void TransferScoreToMainMenu(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        // Saves at once, so the value is written before any scene change.
        PlayerPrefs.Save();
    }
    }
