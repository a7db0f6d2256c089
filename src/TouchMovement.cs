/*
 * Drags this object sideways with a touch, only while UI.gameOn holds and only for a touch that
 * begins while isTouchOver is true. When the touch begins, the finger's world x and the object's
 * position are stored. Each later frame places the object at that stored position plus the
 * finger's change in world x since then, so y and z stay fixed.
 */
using UnityEngine;

public class TouchMovement : MonoBehaviour
{
    /// <summary>
    /// A value of -1 means no finger is being followed; it is set from fingerId when a touch begins
    /// and reset when that finger ends.
    /// </summary>
    private int touchID = -1;
    private bool isTouchDown;
    private bool isTouchOver;
    private Camera mainCamera;
    private float initialTouchX;
    private Vector3 initialObjectPosition;

    private UIController UI;

    void Start()
    {
        mainCamera = Camera.main;
        UI = FindObjectOfType<UIController>();
    }

    private void Update()
    {
        if (UI.gameOn == true)
        {
            if (Input.touchCount > 0)
            {
                Touch touch = Input.GetTouch(0);

                if (touch.phase == TouchPhase.Began)
                {
                    if (isTouchOver)
                    {
                        isTouchDown = true;
                        touchID = touch.fingerId;
                        initialTouchX = mainCamera.ScreenToWorldPoint(touch.position).x;
                        initialObjectPosition = transform.position;
                    }
                }
                else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                {
                    if (touch.fingerId == touchID)
                    {
                        isTouchDown = false;
                        touchID = -1;
                    }
                }
            }

            if (isTouchDown)
            {
                // Only touch index 0 is read, so the object follows the tracked finger only while
                // that finger is the first touch.
                Touch touch = Input.GetTouch(0);

                if (touch.fingerId == touchID)
                {
                    // The camera turns the touch into world units, so the object follows the finger.
                    float deltaPositionX = mainCamera.ScreenToWorldPoint(touch.position).x - initialTouchX;
                    Vector3 newPosition = initialObjectPosition + new Vector3(deltaPositionX, 0f, 0f);
                    transform.position = newPosition;
                }
            }
        }
    }
}
