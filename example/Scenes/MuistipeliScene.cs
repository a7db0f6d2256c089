// Scene 5, the memory game: the board size menu with its locks and the timer and difficulty toggles,
// the pair prefabs and spawn layouts of each size, the game canvas with the match count, the timer,
// the settings menu and the win and time-out panels, and the menu back to the main menu.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Kit;

/// <summary>
/// Builds the memory game scene in code and wires every button with persistent listeners. One
/// GameManager object carries the settings, UI, input, data and debug components. A size button's
/// click runs a chain of calls on MuistiPeliSettings and UIManager, then swaps the size canvas for
/// the in-game settings menu. Each of the three back buttons runs the reverse chain. The sprites,
/// prefabs, layouts and UI objects made here are handed to the components through Set, which looks
/// each field up by its name.
/// </summary>
static class MuistipeliScene
{
    public static void Build()
    {
        Camera();
        EventSystem();

        GameObject sound = Obj("SoundManager");
        // Each Sound call adds one clip's sound to the SoundManager object, and its result goes
        // straight into the MuistiSound field of the same role.
        Add<MuistiSound>(sound, ("cardSource", Sound(sound, "CardFlip")), ("pairMatched", Sound(sound, "PairMatched")),
            ("noMatch", Sound(sound, "NoMatch")), ("winSound", Sound(sound, "Win")));

        // The five components share this one GameObject; UIManager and MouseJee are kept in locals
        // only for the Set calls further down.
        GameObject manager = Obj("GameManager");
        var settings = manager.AddComponent<MuistiPeliSettings>();
        var ui = manager.AddComponent<UIManager>();
        var input = manager.AddComponent<MouseJee>();
        manager.AddComponent<GameDataManager>();
        manager.AddComponent<DebugStuff>();

        // Each size has its own pair prefabs, and a layout of two points per card spaced so that the cards,
        // at the scale IncreaseCardScale gives that size, do not overlap.
        Set(settings, "tutorialPair", Pairs("Tutorial", 2));
        // These counts match the amounts 4, 6, 8, 10 and 12 that the size buttons pass to
        // SetAmount. Set looks each field up by this exact string, so "TwelvePairs" must keep its
        // capital T.
        Set(settings, "fourPairs", Pairs("Four", 4));
        Set(settings, "sixPairs", Pairs("Six", 6));
        Set(settings, "eightPairs", Pairs("Eight", 8));
        Set(settings, "tenPairs", Pairs("Ten", 10));
        Set(settings, "TwelvePairs", Pairs("Twelve", 12));
        // Each layout has columns × rows points, twice its pair count, so there is one point per
        // card: the tutorial has 2 × 2 = 4 points for 2 pairs, six pairs 4 × 3 = 12 and twelve
        // pairs 6 × 4 = 24. Only the six-pair grid uses a row step of 2.5, and only the four-pair
        // grid uses 3.
        Set(settings, "tutorialSpawn", Layout("TutorialSpawn", 2, 2, 2));
        Set(settings, "fourPairSpawn", Layout("FourPairsSpawn", 4, 2, 3));
        Set(settings, "sixPairsSpawn", Layout("SixPairsSpawn", 4, 3, 2.5f));
        Set(settings, "eightPairsSpawn", Layout("EightPairsSpawn", 4, 4, 2));
        Set(settings, "tenPairsSpawn", Layout("TenPairsSpawn", 5, 4, 2));
        Set(settings, "TwelvePairsSpawn", Layout("TwelvePairsSpawn", 6, 4, 2));

        // Each sprite is made once and shared: the size buttons' images use it here, and UIManager
        // gets the same two objects.
        var normalIcon = new Sprite("NormalIcon");
        var lockIcon = new Sprite("LockIcon");

        GameObject game = Canvas("MainCanvas", false);
        TMPro.TextMeshProUGUI matchText = Text("MatchText", game);
        TMPro.TextMeshProUGUI timerText = Text("TimerText", game, "", false);
        GameObject settingsMenu = UI("SettingsMenu", game);
        GameObject settingsPanel = Panel("SettingsPanel", settingsMenu, false);
        // The settings button calls HideCards before showing the panel; Continue mirrors it with
        // ShowCards, then hides the panel.
        Button open = Button("SettingsButton", settingsMenu, settings, nameof(MuistiPeliSettings.HideCards));
        Also(open, settingsPanel, nameof(GameObject.SetActive), true);
        Button resume = Button("ContinueButton", settingsPanel, settings, nameof(MuistiPeliSettings.ShowCards));
        Also(resume, settingsPanel, nameof(GameObject.SetActive), false);
        GameObject win = Panel("WinPanel", game, false);
        GameObject timeOut = Panel("GameOverPanel", game, false);

        GameObject sizes = Canvas("GameSizeCanvas");
        Button tutorial = Button("TutorialButton", sizes, settings, nameof(MuistiPeliSettings.PlayTutorial));
        Text("TutorialLabel", tutorial.gameObject, "2");
        Button[] boards = new Button[5];
        string[] names = { "Four", "Six", "Eight", "Ten", "Twelve" };
        // Button i sets the amount 4 + 2i, so i = 0 gives 4 pairs and i = 4 gives 12. Only the
        // four-pair button starts with the normal icon and takes clicks; the other four start with
        // the lock icon and are not interactable.
        for (int i = 0; i < 5; i++)
        {
            boards[i] = Button(names[i] + "Pairs", sizes, settings, nameof(MuistiPeliSettings.SetAmount), 4 + 2 * i);
            Text(names[i] + "PairsLabel", boards[i].gameObject, (4 + 2 * i).ToString(), i == 0);
            boards[i].image.sprite = i == 0 ? normalIcon : lockIcon;
            boards[i].interactable = i == 0;
            // After SetAmount, a size button's own listeners add DisableTutorial and then
            // SpawnPairs, ahead of the shared listeners added below.
            Also(boards[i], settings, nameof(MuistiPeliSettings.DisableTutorial));
            Also(boards[i], settings, nameof(MuistiPeliSettings.SpawnPairs));
        }
        tutorial.image.sprite = normalIcon;
        // The tutorial button and the five size buttons get the same six follow-up listeners; the
        // tutorial button has PlayTutorial in place of SetAmount, DisableTutorial and SpawnPairs.
        foreach (Button play in new[] { tutorial }.Concat(boards))
        {
            Also(play, settings, nameof(MuistiPeliSettings.IncreaseCardScale));
            Also(play, settings, nameof(MuistiPeliSettings.GameOn));
            Also(play, settings, nameof(MuistiPeliSettings.HideTimerText));
            Also(play, ui, nameof(UIManager.UpdateMatchText));
            // The last two listeners show the in-game settings menu and hide the size canvas, the
            // canvas that holds the very button clicked.
            Also(play, settingsMenu, nameof(GameObject.SetActive), true);
            Also(play, sizes, nameof(GameObject.SetActive), false);
        }
        // Both toggles start off and hidden; UIManager receives their GameObjects, not the Toggle
        // components.
        Toggle timer = Toggle("TimerToggle", sizes, false, settings, nameof(MuistiPeliSettings.ToggleTimedGame));
        Toggle difficult = Toggle("DifficultToggle", sizes, false, settings, nameof(MuistiPeliSettings.ToggleDifficult));
        timer.gameObject.SetActive(false);
        difficult.gameObject.SetActive(false);

        // Each way back to the size menu clears the board, stops the game and shuts its own panel.
        foreach ((string name, GameObject panel) in new[] { ("SizeMenuButton", settingsPanel), ("WinBackButton", win), ("GameOverBackButton", timeOut) })
        {
            // Each back button is parented to the panel it closes, so hiding that panel hides the
            // button with it.
            Button back = Button(name, panel, settings, nameof(MuistiPeliSettings.DestroyCards));
            Also(back, settings, nameof(MuistiPeliSettings.GameOff));
            Also(back, panel, nameof(GameObject.SetActive), false);
            Also(back, game, nameof(GameObject.SetActive), false);
            Also(back, sizes, nameof(GameObject.SetActive), true);
        }

        Set(settings, "mainCanvas", game);
        Set(settings, "gameSizeCanvas", sizes);
        // MouseJee gets the SettingsMenu holder, the object the play buttons turn on, not the
        // panel inside it.
        Set(input, "SettingsMenu", settingsMenu);
        // The four-pair button gets no field of its own; UIManager reaches it only through
        // playButtons, which holds all five.
        Set(ui, "sixPairs", boards[1]);
        Set(ui, "eightPairs", boards[2]);
        Set(ui, "tenPairs", boards[3]);
        Set(ui, "twelvePairs", boards[4]);
        Set(ui, "tutorialButton", tutorial);
        Set(ui, "playButtons", boards);
        Set(ui, "normalIcon", normalIcon);
        Set(ui, "lockIcon", lockIcon);
        Set(ui, "timerToggle", timer.gameObject);
        Set(ui, "difficultToggle", difficult.gameObject);
        // UIManager gets two handles on the one timer object: its text component and its
        // GameObject.
        Set(ui, "TimerText", timerText);
        Set(ui, "timerTextGameObject", timerText.gameObject);
        Set(ui, "matchText", matchText);
        Set(ui, "victoryPanel", win);
        Set(ui, "gameOverPanel", timeOut);

        // The game's menu, as in every minigame: the menu button shows the way back to the main menu.
        GameObject canvas = Canvas("Canvas");
        // NavigationScript gets only three holders here; MapHolder and PointsHolder are empty and
        // fill the fields that the main menu fills with its map and points.
        var navigation = canvas.AddComponent<NavigationScript>();
        GameObject toMainMenu = UI("ToMainMenuHolder", canvas, false);
        Button("MenuViewButton", canvas, navigation, nameof(NavigationScript.toggleToMainMenuView));
        Button("MainMenuButton", toMainMenu, navigation, nameof(NavigationScript.SampleScene));
        Set(navigation, "toMainMenu_holder", toMainMenu);
        Set(navigation, "map_holder", UI("MapHolder", canvas));
        Set(navigation, "pointsVisibility_holder", UI("PointsHolder", canvas));
    }

    /// <summary>
    /// Adds one more persistent listener with fixed arguments. Thanks to params, a method without
    /// arguments is added with none, while SetActive calls pass their bool. Object here is
    /// UnityEngine.Object, so a component or a GameObject can be the target.
    /// </summary>
    static void Also(Button button, Object target, string method, params object[] arguments) =>
        button.onClick.AddPersistentListener(target, method, arguments);

    /// <summary>A board's pair prefabs: an Animation over a Card, tagged with its pair, whose face shows when turned.</summary>
    static GameObject[] Pairs(string size, int count)
    {
        var pairs = new GameObject[count];
        // Names and tags count from 1 while the array counts from 0: for count 4, the prefabs
        // FourPair1 to FourPair4 land at indexes 0 to 3, with cards tagged Pair1 to Pair4.
        for (int i = 1; i <= count; i++)
        {
            GameObject pair = Obj($"{size}Pair{i}");
            pair.AddComponent<Animation>();
            GameObject card = Obj("Card", pair, tag: $"Pair{i}");
            Box2D(card, 3, 4);
            GameObject face = Obj("Face", card);
            face.AddComponent<SpriteRenderer>().sprite = new Sprite($"Pair{i}");
            // The face is switched off before Prefab, so every instance starts face down, with
            // Card holding the hidden face.
            face.SetActive(false);
            Add<Card>(card, ("face", face));
            pairs[i - 1] = Prefab(pair);
        }
        return pairs;
    }

    /// <summary>A grid of spawn points, columns 2 apart, centred on the origin.</summary>
    static GameObject Layout(string name, int columns, int rows, float rowStep)
    {
        GameObject spawn = Obj(name);
        for (int r = 0; r < rows; r++)
            for (int c = 0; c < columns; c++)
                Obj($"Point{r * columns + c + 1}", spawn, (c - (columns - 1) / 2f) * 2, ((rows - 1) / 2f - r) * rowStep);
        return spawn;
    }
}
