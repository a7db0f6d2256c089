/*
 * Attaches this part to an object tagged "TankoStick" when their triggers overlap. The part is
 * made a child of that object, shows ":-)" and turns the "HandlebarText" label green. On exit it
 * goes back to its Start parent, shows ":-(" and turns the label red. No attached flag is kept, so
 * every matching enter or exit reparents the part.
 */
using UnityEngine;
using TMPro;
using System.Collections;
using UnityEngine.UI;

public class TankoStick : MonoBehaviour
{
    public bool isStick = false;
    public TextMeshProUGUI tankoText;
    private float pointAmount = 100f;
    private Transform originalParent;
    private Score score;

    void Start()
    {
        tankoText = GameObject.Find("HandlebarText").GetComponent<TextMeshProUGUI>();
        originalParent = transform.parent;
        score = GameObject.Find("Score").GetComponent<Score>();
        tankoText.color = Color.red;
    }

    IEnumerator Wait()
    {
        yield return new WaitForSeconds(0.2f);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("TankoStick"))
        {
            transform.parent = other.transform;
            gameObject.GetComponentInChildren<TextMeshProUGUI>().text = ":-)";
            tankoText.color = Color.green;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("TankoStick"))
        {
            transform.parent = originalParent;
            gameObject.GetComponentInChildren<TextMeshProUGUI>().text = ":-(";
            tankoText.color = Color.red;
        }
    }
}
