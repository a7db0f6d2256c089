/*
 * Attaches a wheel to the bike when a collider tagged "Wheel" enters this trigger. The wheel is
 * moved under this object's parent, the "BackWheelText" label turns green and the wheel's own
 * label shows ":-)". Leaving the trigger reverses all three.
 */
using UnityEngine;
using UnityEngine.Rendering;
using TMPro;

public class BackWheelStick : MonoBehaviour
{
    public TextMeshProUGUI backWheelText;
    private Score score;
    /// <summary>
    /// Only one wheel can attach at a time: while this is true, any other wheel entering is
    /// ignored.
    /// </summary>
    private bool isAttached;

    void Start()
    {
        backWheelText = GameObject.Find("BackWheelText").GetComponent<TextMeshProUGUI>();
        score = GameObject.Find("Score").GetComponent<Score>();
        backWheelText.color = Color.red;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Wheel") && !isAttached)
        {
            isAttached = true;
            backWheelText.color = Color.green;
            other.transform.parent = transform.parent;
            other.GetComponentInChildren<TextMeshProUGUI>().text = ":-)";
        }
    }
    void OnTriggerExit2D(Collider2D other)
    {
        // The parent check means a wheel that was never attached here, and so has a different
        // parent, cannot detach the attached one on exit.
        if (other.CompareTag("Wheel") && isAttached && other.transform.parent == transform.parent)
        {
            isAttached = false;
            backWheelText.color = Color.red;
            other.transform.parent = null;
            other.GetComponentInChildren<TextMeshProUGUI>().text = ":-(";
        }
    }
}
