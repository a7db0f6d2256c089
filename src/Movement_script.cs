using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Turns the player with hold-to-turn buttons and teleports between the room and fixed points.
/// </summary>
public class Movement_script : MonoBehaviour
{

    private bool isTurning; // used when left or right buttons are clicked
    private bool hasTurned; // used to communicate with PlayerController
     
    private float turningDirection; // establishing player's turning direction 
    // variables for player's current position and rotation
    private Vector3 currentTransform; 
    private Quaternion currentRotation;

    private CharacterController controller; // player's character controller

    // turning speed
    private float speed = 7f;
    // variables for turning player's rotation and button colors
    private Vector3 newRot = new Vector3(0, 0, 0);
    private Color buttonEnabledColor = new Color(0.6f, 0.8f, 0.93f, 0.21f);
    private Color buttonDisabledColor = new Color(0, 0, 0, 0);
   
    // left right button references to change their colors when buttons are clicked
    [SerializeField] Button leftButton;
    [SerializeField] Button rightButton;


    void Start()
    {
        controller = GetComponent<CharacterController>();
    }

    // turn towards left or right when button is in use
    void Update() 
    {
        if(isTurning) {
            // Degrees per second equal direction times speed: 8 × 7 = 56, sign giving left or
            // right.
            float turnAmount = turningDirection * Time.deltaTime * speed;
            newRot = new Vector3(0, turnAmount, 0);
            transform.Rotate(newRot);
        } else {
            // While not turning, both buttons are reset every frame, which also undoes any tint
            // left by a missed release.
            if(rightButton != null && leftButton != null) {
                changeButtonColor(rightButton, buttonDisabledColor);
                changeButtonColor(leftButton, buttonDisabledColor);
            }
        }
    }

    // left and right turning
    // function activated in 'onclick' (unity inspector) when button is clicked, passes the button as parameter
    public void turnLeft(Button button) {
        changeButtonColor(button, buttonEnabledColor);
        turningDirection = -8f;
        isTurning = true;
    }

    public void turnRight(Button button) {
        changeButtonColor(button, buttonEnabledColor);
        turningDirection = 8f;
        isTurning = true;
    }

    public void releaseLeftOrRight(Button button) {
        changeButtonColor(button, buttonDisabledColor);
        isTurning = false;
    }

    // set the button to desired color (for clicked (normal/highlighted) and pressed)
    private void changeButtonColor(Button buttonToChange, Color color) {
        ColorBlock colors = buttonToChange.colors;
        colors.normalColor = color;

        // Only the image color is changed; the local ColorBlock copy is never written back to the
        // button.
        buttonToChange.image.color = colors.normalColor;
    }

    // teleport to oven
    // needs the actual gameobject for finding the target transforms position and rotation
    // communicates with kitchenui_script to hide rotation and backbutton
    public void teleportToPoint(GameObject teleportPoint) {
        isTurning = false;
        

        // teleport to oven
        currentTransform = transform.position;
        // The room pose is stored before teleporting so teleportBackToRoom can restore it.
        currentRotation = transform.rotation;
        transform.position = teleportPoint.transform.position;
        transform.rotation = teleportPoint.transform.rotation;

        KitchenUI_script.instance.hideRotationButtons();

        // The oven is recognized only by this exact GameObject name.
        if(teleportPoint.name == "Sphere (2)") {
            KitchenUI_script.instance.IsPlayerAtOven = true;
        }
    }

    // teleport back to original point
    // communicates with kitchenui_script to revert back to left/right and back button modes
    public void teleportBackToRoom() {
        isTurning = false;
        
        // hasTurned is set and cleared within turnToDoor itself, so this check is false whenever
        // this method runs.
        if(!hasTurned) {
            transform.position = currentTransform;
            transform.rotation = currentRotation;
            KitchenUI_script.instance.hidebackButton();
        }
    }

     // controlling player's movement until it is possible to turn towards the door
    public void turnToDoor(float turnFloat) {
        isTurning = false;
        // The turn is applied only while the CharacterController is standing still.
        if(controller.velocity.magnitude == 0) {
            hasTurned = true;
            // A pure turn about the y axis.
            newRot = new Vector3(0f, turnFloat, 0f);
            transform.Rotate(newRot);
            hasTurned = false;
        }

    }


}
