/*
 * Attaches a wheel to the bike when a collider tagged "Wheel" enters this trigger. The wheel is
 * moved under this object's parent, the "FrontWheelText" label turns green and the wheel shows
 * ":-)". Exit reverses all three.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Animations;

public class FrontWheelStick : MonoBehaviour
{
    public TextMeshProUGUI frontWheelText;
    private Score score;
    /// <summary>
    /// Set only while a wheel is attached, so a second wheel entering is ignored.
    /// </summary>
    private bool isAttached;

    void Start()
    {
        frontWheelText = GameObject.Find("FrontWheelText").GetComponent<TextMeshProUGUI>();
        score = GameObject.Find("Score").GetComponent<Score>();
        frontWheelText.color = Color.red;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Wheel") && !isAttached)
        {
            frontWheelText.color = Color.green;
            other.transform.parent = transform.parent;
            other.GetComponentInChildren<TextMeshProUGUI>().text = ":-)";
            isAttached = true;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        // A wheel whose parent is not this object's parent was never attached here, so its exit
        // changes nothing.
        if (other.CompareTag("Wheel") && isAttached && other.transform.parent == transform.parent)
        {
            frontWheelText.color = Color.red;
            other.transform.parent = null;
            other.GetComponentInChildren<TextMeshProUGUI>().text = ":-(";
            isAttached = false;
        }
    }
}
