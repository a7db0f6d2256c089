using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds one heart icon per max life at start and shows only the first currentHearts of them.
/// </summary>
public class HeartController : MonoBehaviour
{
    public int maxHearts = 5;
    public int currentHearts = 5;

    public Image heartIconPrefab;
    public Transform heartsParent;
    private Image[] heartIcons;

    public Vector2 heartSpacing = new Vector2(75f, 0f); // Spacing between heart icons

    private void Start()
    {
        heartIcons = new Image[maxHearts];

        // The hearts are placed in the parent, the first at its anchor and each next one offset by
        // heartSpacing from the one before: 0, 75, 150 and so on along x.
        Vector2 heartPosition = Vector2.zero;
        for (int i = 0; i < maxHearts; i++)
        {
            Image heart = Instantiate(heartIconPrefab, heartsParent);
            heart.rectTransform.anchoredPosition = heartPosition;
            heartPosition += heartSpacing;
            heartIcons[i] = heart;
        }

        UpdateHeartsDisplay();
    }

    public void UpdateHeartsDisplay()
    {
        for (int i = 0; i < maxHearts; i++)
        {
            if (i < currentHearts)
            {
                heartIcons[i].enabled = true;
            }
            else
            {
                heartIcons[i].enabled = false;
            }
        }
    }

    public void TakeDamage(int damageAmount)
    {
        currentHearts -= damageAmount;
        // Clamping keeps currentHearts within 0..maxHearts, so a negative damage amount heals but
        // never shows more icons than exist.
        currentHearts = Mathf.Clamp(currentHearts, 0, maxHearts);
        UpdateHeartsDisplay();
    }
}
