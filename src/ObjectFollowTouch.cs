/*
 * Drags this object with the first touch when that touch began over it. OnMouseDown sets
 * isTouchOver. A touch in its Began phase then records its finger id and the offset, and the
 * object follows touch 0 plus that offset until the same finger ends or is cancelled. isTouchOver
 * must already be true when Update sees the Began phase.
 */
using UnityEngine;

public class ObjectFollowTouch : MonoBehaviour
{
    /// <summary>
    /// A value of -1 means no finger owns the drag.
    /// </summary>
    private int touchID = -1;
    private bool isTouchDown = false;
    private bool isTouchOver = false;
    private Camera mainCamera;
    private Vector3 touchOffset;

    void Start()
    {
        mainCamera = Camera.main;
    }

    void Update()
    {
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Began && isTouchOver)
            {
                isTouchDown = true;
                touchID = touch.fingerId;
                Vector3 touchPoint = mainCamera.ScreenToWorldPoint(touch.position);
                touchPoint.z = 0;
                // The offset keeps the grab point under the finger. For example, touching 1 unit
                // left of centre stores (1, y), so the object stays 1 unit right of the finger.
                touchOffset = transform.position - touchPoint;
            }
            else if ((touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) && touch.fingerId == touchID)
            {
                isTouchDown = false;
                touchID = -1;
            }
        }

        if (isTouchDown)
        {
            // Reads touch 0 again; a drag ends with its touch, ended or cancelled, so a touch is there.
            Vector3 touchPoint = mainCamera.ScreenToWorldPoint(Input.GetTouch(0).position);
            touchPoint.z = 0;
            transform.position = touchPoint + touchOffset;
        }
    }

    void OnMouseDown()
    {
        isTouchOver = true;
    }

    void OnMouseUp()
    {
        isTouchOver = false;
    }
}
