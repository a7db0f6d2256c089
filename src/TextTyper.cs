using System.Collections;
using UnityEngine;

/// <summary>
/// Types a text letter by letter.
/// </summary>
public class TextTyper : MonoBehaviour
{
    public IEnumerator TypeText(string text)
    {
        yield break;
    }

    public void ResetText()
    {
    }
}
