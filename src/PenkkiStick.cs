/*
 * Attaches this part to an object tagged "PenkkiStick" when their triggers overlap. The part is
 * made a child of that object, so it moves with it, shows ":-)" and turns the "SaddleText" label
 * green. On exit it returns to the parent it had at Start and shows red. No attached flag is kept,
 * so every matching enter or exit reparents the part.
 */
using UnityEngine;
using TMPro;

public class PenkkiStick : MonoBehaviour
{
    public bool isStick = false;
    public TextMeshProUGUI satulaText;
    private float pointAmount = 100f;
    private Transform originalParent;
    private Score score;

    void Start()
    {
        satulaText = GameObject.Find("SaddleText").GetComponent<TextMeshProUGUI>();
        originalParent = transform.parent;
        score = GameObject.Find("Score").GetComponent<Score>();
        satulaText.color = Color.red;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("PenkkiStick"))
        {
            transform.parent = other.transform;
            gameObject.GetComponentInChildren<TextMeshProUGUI>().text = ":-)";
            satulaText.color = Color.green;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("PenkkiStick"))
        {
            transform.parent = originalParent;
            gameObject.GetComponentInChildren<TextMeshProUGUI>().text = ":-(";
            satulaText.color = Color.red;
        }
    }
}
