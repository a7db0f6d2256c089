using UnityEngine;

/// <summary>
/// The game's saved data: named whole numbers and flags kept in PlayerPrefs and written at once.
/// </summary>
public class GameDataManager : MonoBehaviour
{
    public static void SaveInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
    }

    public static int LoadInt(string key)
    {
        return PlayerPrefs.GetInt(key, 0);
    }

    public static bool LoadBool(string key)
    {
        return LoadInt(key) == 1;
    }
}
