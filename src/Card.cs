using UnityEngine;

/// <summary>
/// A memory card that turns over to show or hide its face.
/// </summary>
public class Card : MonoBehaviour
{
    public bool isFlipped;

    // The card's picture, a child object shown only while the card is turned face up.
    public GameObject face;

    public void Flip()
    {
        isFlipped = !isFlipped;
        face.SetActive(isFlipped);
    }
}
