/*
 * Moves this object to the cursor's world position for as long as the left mouse button is held,
 * wherever the press began.
 */
using UnityEngine;

public class ObjectFollowMouse : MonoBehaviour
{
    private bool isMouseDown = false;
    private Camera mainCamera;
    private Transform myTransform;

    void Start()
    {
        mainCamera = Camera.main;
        myTransform = transform;
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            isMouseDown = true;
        }
        if (Input.GetMouseButtonUp(0))
        {
            isMouseDown = false;
        }

        if (isMouseDown)
        {
            Vector3 newPos = mainCamera.ScreenToWorldPoint(Input.mousePosition);
            // Flattening z to 0 keeps the object on the 2D plane rather than at the camera's
            // depth.
            newPos.z = 0;
            myTransform.position = newPos;
        }
    }
}
