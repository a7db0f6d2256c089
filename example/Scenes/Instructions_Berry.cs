// Scene 7, the berry picking story: the switch button steps through the story images, and the
// start button, shown on the last image, loads BerryPicking. ImageSwitcher binds both buttons itself.
using UnityEngine;
using UnityEngine.UI;
using static Kit;

static class Instructions_Berry
{
    public static void Build()
    {
        Camera();
        EventSystem();

        GameObject canvas = Canvas("Canvas");
        var images = new Image[3];
        for (int i = 0; i < images.Length; i++)
        {
            images[i] = Panel($"StoryImage{i + 1}", canvas).GetComponent<Image>();
            images[i].sprite = new Sprite($"Story{i + 1}");
        }
        Image display = Panel("DisplayImage", canvas).GetComponent<Image>();
        Button switchButton = Button("SwitchButton", canvas, null, null);
        Button start = Button("StartGameButton", canvas, null, null);
        start.gameObject.SetActive(false);

        Add<ImageSwitcher>(Obj("ImageSwitcher"), ("images", images), ("switchButton", switchButton), ("displayImage", display),
            ("startGameButton", start));
    }
}
