using System.Collections;
using TMPro;
using UnityEngine;

/// <summary>
/// Types a text into its TextMeshProUGUI letter by letter; BridgeTextTyper runs it while the game
/// is frozen.
/// </summary>
public class TextTyper : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI textComponent;
    [SerializeField] private float typingSpeed = 0.07f;

    public IEnumerator TypeText(string text)
    {
        textComponent.text = "";

        foreach (char letter in text)
        {
            textComponent.text += letter;
            // Realtime, because the caller sets timeScale to 0 while typing.
            yield return new WaitForSecondsRealtime(typingSpeed);
        }
    }

    public void ResetText()
    {
        textComponent.text = "";
    }
}
