using TMPro;
using UnityEngine;

/// <summary>
/// Counts the berries picked; CollectBerries raises the count and asks for it to be shown.
/// </summary>
public class ScoringSystem : MonoBehaviour
{
    // Static, so the count is shared by every bush and outlives a reload of the scene.
    public static int collectedBerries;

    [SerializeField] private TextMeshProUGUI collectibleText;

    public void UpdateCollectibleUI()
    {
        collectibleText.text = collectedBerries.ToString();
    }
}
