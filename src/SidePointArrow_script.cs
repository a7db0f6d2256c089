using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// This animation too is for the help arrows pointing into the actual point in the room
// script is located in game objects helpArrow in each instantiation
public class SidePointArrow_script : MonoBehaviour
{
    private Vector3 velocity = Vector3.zero;
    private Vector3 startPosition;
    private Vector3 endPosition;
    
    // Start is called before the first frame update
    void Start()
    {   
        // set two moving positions: start and endposition
        startPosition = transform.position; 
        // Same easing as PointArrow_script, but along +Z by 0.1 units.
        endPosition = new Vector3(transform.position.x, transform.position.y, transform.position.z + 0.1f);
    }


    // Update is called once per frame
    void Update()
    {
        moveForward();
    }

    // moves arrow towards end point to get it to oscillate
    private void moveForward() {
        // Half the rate of PointArrow_script, so this arrow approaches more slowly.
        transform.position = Vector3.Lerp(transform.position, endPosition, 1f * Time.deltaTime);

        // moves arrow to start position once it reaches the end position
        if(Vector3.Distance(transform.position, endPosition) <= 0.01f) {
            transform.position = Vector3.SmoothDamp(transform.position, startPosition, ref velocity, 2f * Time.deltaTime);
        }
    }

    // second animation
    private IEnumerator giveDelay() {
        // 2. *Time.deltaTime = speed
        this.transform.position += this.transform.forward * Time.deltaTime * 2f;
        // wait 5 secs
        yield return new WaitForSeconds(5);
        // Subtracting with a later frame's deltaTime may not return the arrow exactly to where it
        // began.
        this.transform.position -= this.transform.forward * Time.deltaTime * 2f;
    }
    

}
