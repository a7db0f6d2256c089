/*
 * Lets the player drag the basket sideways with the mouse while UIController.gameOn is set.
 * OnMouseDown records the offset between pointer and basket, OnMouseDrag moves the rigidbody to
 * the pointer plus that offset on x only, and ReturnBasket puts it back where Start found it.
 */
using UnityEngine;

public class BasketMove : MonoBehaviour
{
    private Rigidbody2D rb;
    private bool isGrabbed;
    public float minX = -9.15f;
    public float maxX = 9.12f;
    private Vector3 grabOffset;
    private Vector3 originalPos;
    private UIController UI;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        originalPos = gameObject.transform.position;
        UI = FindObjectOfType<UIController>();
    }

    private void OnMouseDown()
    {
        if (UI.gameOn)
        {
            Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Keeping the offset stops the basket from jumping so that its centre sits under the
            // pointer.
            grabOffset = transform.position - mousePosition;
            isGrabbed = true;
        }
    }

    private void OnMouseUp()
    {
        if (UI.gameOn)
        {
            isGrabbed = false;
        }
    }

    private void OnMouseDrag()
    {
        if (UI.gameOn && isGrabbed)
        {
            Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // The basket's own x, pointer plus grab offset, is kept between minX and maxX.
            float newX = Mathf.Clamp(mousePosition.x + grabOffset.x, minX, maxX);
            rb.MovePosition(new Vector2(newX, rb.position.y));
        }
    }

    public void ReturnBasket()
    {
        // Restores the full start position, y and z included.
        gameObject.transform.position = originalPos;
    }

}
