/*
 * Shows and hides the tutorial image through the button handlers Tutorial and TutorialOff. The
 * instance on the object named "TutorialShow" also hides the image at Start.
 */
using UnityEngine;


public class TutorialImageToggle : MonoBehaviour
{
    GameObject tutorial;
    private void Awake()
    {
        // The image is found in Awake, before any Start can hide it, because GameObject.Find skips
        // inactive objects.
        tutorial = GameObject.Find("TutorialImg");



    }
    // Start is called before the first frame update
    void Start()
    {
        if (gameObject.name == "TutorialShow")
        {
            tutorial.SetActive(false);

        }
    }

    public void Tutorial()
    {
        {
            tutorial.SetActive(true);
        }
    }
    public void TutorialOff()

    {
        tutorial.SetActive(false);

    }
}
