using UnityEngine;

/// <summary>
/// Counts the berries picked.
/// </summary>
public class ScoringSystem : MonoBehaviour
{
    public static int collectedBerries;

    public void UpdateCollectibleUI()
    {
    }
}
