// Scene 0, the main menu: the map of minigames, points, settings, inventory, help and the quit prompt.
using UnityEngine;
using UnityEngine.Audio;
using static Kit;

/// <summary>
/// Builds the main menu in code. The canvas's NavigationScript receives every holder, panel and
/// template it works with. SaveGame receives the settings sliders and the audio mixer. The quit
/// prompt is wired to a HamburgerMenu on the menu button. Each minigame button calls the
/// NavigationScript method it is named after.
/// </summary>
static class SampleScene
{
    public static void Build()
    {
        Camera();
        EventSystem();

        // Score gets its own root object, and nothing in this scene keeps a reference to it.
        Obj("Score").AddComponent<Score>();

        GameObject canvas = Canvas("Canvas");
        var navigation = canvas.AddComponent<NavigationScript>();
        GameObject saveObject = Obj("SaveGame");
        var save = saveObject.AddComponent<SaveGame>();

        GameObject map = UI("MapHolder", canvas);
        // Each minigame button is named with nameof of the method it calls, so renaming a method
        // renames its button too.
        Button(nameof(NavigationScript.StoreGame), map, navigation, nameof(NavigationScript.StoreGame));
        Button(nameof(NavigationScript.BuildingGame), map, navigation, nameof(NavigationScript.BuildingGame));
        Button(nameof(NavigationScript.CookingGame), map, navigation, nameof(NavigationScript.CookingGame));
        Button(nameof(NavigationScript.BicycleGame), map, navigation, nameof(NavigationScript.BicycleGame));
        Button(nameof(NavigationScript.MemoryGame), map, navigation, nameof(NavigationScript.MemoryGame));
        Button(nameof(NavigationScript.WorkoutGame), map, navigation, nameof(NavigationScript.WorkoutGame));
        Button(nameof(NavigationScript.BerryPickingGame), map, navigation, nameof(NavigationScript.BerryPickingGame));

        GameObject points = UI("PointsHolder", canvas);
        // The score text is a child of PointsHolder, the same holder NavigationScript gets as
        // pointsVisibility_holder, so that holder's active state also covers the score.
        var scoreGetter = Add<ScoreGetter>(points, ("scoreText", Text("ScoreText", points)));

        // The menu view button sits on the canvas itself, outside every holder, so hiding a holder
        // never hides it.
        Button("MenuViewButton", canvas, navigation, nameof(NavigationScript.toggleToMainMenuView));
        GameObject toMainMenu = UI("ToMainMenuHolder", canvas, false);
        Button("MainMenuButton", toMainMenu, navigation, nameof(NavigationScript.SampleScene));
        GameObject mainMenuOnly = UI("MainMenuOnlyHolder", canvas, false);
        Button("SettingsButton", mainMenuOnly, navigation, nameof(NavigationScript.toggleSettingsView));
        Button("InventoryButton", mainMenuOnly, navigation, nameof(NavigationScript.toggleInventory));
        GameObject helpButton = Button("HelpButton", mainMenuOnly, navigation, nameof(NavigationScript.toggleHelp)).gameObject;
        // Resetting goes through the points holder's ScoreGetter, not through the Score object.
        Button("ResetScoreButton", mainMenuOnly, scoreGetter, nameof(ScoreGetter.ResetScore));
        Button("SampleSceneButton", mainMenuOnly, navigation, nameof(NavigationScript.SampleScene));

        GameObject settings = Panel("SettingsHolder", canvas, false);
        // The arguments are minimum, maximum and start value, then target and method. Sound, dark
        // mode, push notifications and friend tasks run from 0 to 1, starting at 0; font size runs
        // from 20 to 60, starting at 30.
        var volume = Slider("SoundSlider", settings, 0, 1, 0, save, nameof(SaveGame.setVolume));
        // The font size slider is the one slider SaveGame gets no field for; it reaches SaveGame
        // only through setFontSize.
        Slider("FontSizeSlider", settings, 20, 60, 30, save, nameof(SaveGame.setFontSize));
        var darkMode = Slider("DarkModeSlider", settings, 0, 1, 0, save, nameof(SaveGame.setTheme));
        var pushNotifs = Slider("PushNotificationSlider", settings, 0, 1, 0, save, nameof(SaveGame.setPushNotifs));
        var friendTasks = Slider("FriendTaskSlider", settings, 0, 1, 0, save, nameof(SaveGame.setFriendTasks));
        Button("SaveSettingsButton", settings, save, nameof(SaveGame.saveSettings));
        Button("CloseSettingsButton", settings, navigation, nameof(NavigationScript.toggleSettingsView));
        Set(save, "audioMixer", new AudioMixer("MainMixer"));
        Set(save, "volume_slider", volume);
        Set(save, "darkMode_slider", darkMode);
        Set(save, "pushNotif_slider", pushNotifs);
        Set(save, "friendTask_slider", friendTasks);

        GameObject inventory = Panel("InventoryHolder", canvas, false);
        GameObject slots = UI("InventorySlots", inventory);
        // A blank slot, 100 units square, that the inventory's slots are made from.
        GameObject template = UI("InventorySlotTemplate", slots, true, 0, 0, 100, 100);
        template.AddComponent<UnityEngine.UI.Image>();
        Button("CloseInventoryButton", inventory, navigation, nameof(NavigationScript.toggleInventory));

        GameObject help = Panel("HelpInfoHolder", canvas, false);
        Button("CloseHelpButton", help, navigation, nameof(NavigationScript.toggleHelp));

        Set(navigation, "toMainMenu_holder", toMainMenu);
        Set(navigation, "mainMenuOnly_holder", mainMenuOnly);
        Set(navigation, "settings_holder", settings);
        Set(navigation, "map_holder", map);
        Set(navigation, "inventory_holder", inventory);
        Set(navigation, "inventorySlot_template", template.transform);
        Set(navigation, "inventoryTransform", slots.transform);
        // Of the main-menu-only buttons, only the help button is passed to NavigationScript as an
        // object.
        Set(navigation, "help_button_mainMenu", helpButton);
        Set(navigation, "helpInfo_holder", help);
        Set(navigation, "pointsVisibility_holder", points);

        // The prompt comes before the menu button: NoButtonScript finds it by name in its Start,
        // before HamburgerMenu's Start hides it.
        GameObject confirm = Panel("ConfirmMessage", canvas);
        // Yes and No are children of the canvas, not of the prompt, so hiding ConfirmMessage
        // leaves them as they are; HamburgerMenu gets all three separately. QuitButton is added to
        // the canvas itself.
        GameObject yes = Button("YesButton", canvas, canvas.AddComponent<QuitButton>(), nameof(QuitButton.EndGame)).gameObject;
        GameObject no = Button("NoButton", canvas, null, null).gameObject;
        // The No button is built with no target because its handler, NoButtonScript, goes on the
        // button's own GameObject, which exists only after Button returns. The listener is added
        // after that.
        no.GetComponent<UnityEngine.UI.Button>().onClick.AddPersistentListener(no.AddComponent<NoButtonScript>(), nameof(NoButtonScript.DisableMenu));
        GameObject menuButton = Button("MenuButton", canvas, null, null).gameObject;
        // The menu button follows the same pattern: HamburgerMenu also gets the menu button itself
        // before the button's click is pointed at OpenMenu.
        var hamburger = Add<HamburgerMenu>(menuButton, ("menuButton", menuButton), ("confirmMessage", confirm), ("yesButton", yes), ("noButton", no));
        menuButton.GetComponent<UnityEngine.UI.Button>().onClick.AddPersistentListener(hamburger, nameof(HamburgerMenu.OpenMenu));
    }
}
