using UnityEngine;

/// <summary>
/// A memory card that turns over to show or hide its face.
/// </summary>
public class Card : MonoBehaviour
{
    public bool isFlipped;

    public void Flip()
    {
        isFlipped = !isFlipped;
    }
}
