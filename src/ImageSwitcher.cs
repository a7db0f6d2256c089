/*
 * Intro slideshow. The switch button steps through the images in a cycle, copies the current
 * image's sprite to displayImage and shows only that image. Reaching the last image reveals the
 * start button, which loads the BerryPicking scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ImageSwitcher : MonoBehaviour
{
    [SerializeField] private Image[] images;
    private int currentImageIndex = 0;

    [SerializeField] private Button switchButton;
    [SerializeField] private Image displayImage;
    [SerializeField] private Button startGameButton;

    void Start()
    {
        switchButton.onClick.AddListener(SwitchImage);
        startGameButton.onClick.AddListener(StartGame);
        DisplayCurrentImage();
    }

    private void SwitchImage()
    {
        // Wraps to 0 after the last image; with three images the order is 0, 1, 2, 0. images needs
        // at least one entry, or the remainder divides by zero.
        currentImageIndex = (currentImageIndex + 1) % images.Length;
        DisplayCurrentImage();

        if (currentImageIndex == images.Length - 1)
        {
            // The start button is only ever shown here and never hidden again, so it stays visible
            // after wrapping back.
            startGameButton.gameObject.SetActive(true);
        }
    }

    private void DisplayCurrentImage()
    {
        displayImage.sprite = images[currentImageIndex].sprite;

        for (int i = 0; i < images.Length; i++)
        {
            images[i].gameObject.SetActive(false);
        }

        images[currentImageIndex].gameObject.SetActive(true);
    }

    private void StartGame()
    {
        SceneManager.LoadScene("BerryPicking");
    }
}
