using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Hosts menu button handlers for the assembly scene.
/// </summary>
public class UIScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void BackToMainMenu()
    {
        // Loads by name, so renaming the scene breaks this button.
        SceneManager.LoadScene("SampleScene");
    }
}
