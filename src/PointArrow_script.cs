using UnityEngine;

// This animation is for the help arrows pointing into the actual point in the room
// script is located in game objects helpArrow in each instantiation
public class PointArrow_script : MonoBehaviour
{
    
    private Vector3 velocity = Vector3.zero;
    private Vector3 startPosition;
    private Vector3 endPosition;
    // Start is called before the first frame update
    void Start()
    {   
        // set two moving positions: start and endposition
        startPosition = transform.position; 
        // The arrow eases toward a point 0.5 units below where it started.
        endPosition = new Vector3(transform.position.x, transform.position.y - 0.5f, transform.position.z);
    }

    // Update is called once per frame
    void Update()
    {
        moveForward();
    }

    // moves arrow towards end point to get it to oscillate
    private void moveForward() {
        // Lerp by a fraction of the remaining distance slows as it nears the target, so reaching
        // 0.01 takes many frames.
        transform.position = Vector3.Lerp(transform.position, endPosition, 2f * Time.deltaTime);

        // moves arrow to start position once it reaches the end position
        if(Vector3.Distance(transform.position, endPosition) <= 0.01f) {
            // The next frame's Lerp pulls the arrow back down, so it stays close to the end point
            // instead of fully returning.
            transform.position = Vector3.SmoothDamp(transform.position, startPosition, ref velocity, 2f * Time.deltaTime);
        }
    }
}
