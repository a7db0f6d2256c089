// Scene 1, the store game: the protein calculator, the doctor, the tutorial, and the run that catches
// the shopping list's foods in a basket, with its list, pause, help, check, victory and defeat panels.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Kit;

static class Kauppapeli
{
    public static void Build()
    {
        Camera();
        EventSystem();

        // The foods, each with its protein in grams. The shopping list is drawn from the good ones; a food
        // off the list falls once, so the five bad ones can take the five hearts.
        GameObject[] good =
        {
            Food("Rahka", 24), Food("Maito", 33), Food("Kananmunat", 36),
            Food("Kanafilee", 60), Food("Lohi", 40), Food("Juusto", 27),
        };
        GameObject[] bad = { Food("Karkki", 0), Food("Limsa", 0), Food("Sipsit", 6), Food("Pulla", 7), Food("Keksit", 5) };
        GameObject tutorialFood = TutorialFood("tutorialFood");
        GameObject[] tutorialFoods = { tutorialFood, TutorialFood("tutorialFood2"), TutorialFood("tutorialFood3") };

        Box2D(Obj("Floor", null, 0, -6, tag: "Floor"), 40, 1, true);
        GameObject spawnPoints = Obj("SpawnPoints");
        Transform[] points = new Transform[5];
        for (int i = 0; i < points.Length; i++) points[i] = Obj($"SpawnPoint{i + 1}", spawnPoints, -8 + 4 * i, 6).transform;
        Transform tutorialSpawn = Obj("TutorialFoodSpawn", null, 0, 6).transform;

        // The baskets start before the UI controller, which parks the store basket out of view in its
        // Start: BasketMove keeps its start position as the place to return to.
        GameObject basket = Obj("Basket", null, 0, -3.5f, tag: "Basket");
        Box2D(basket, 2, 1, true);
        Body(basket);
        var basketMove = basket.AddComponent<BasketMove>();
        Add<BasketController>(basket, ("goodArray", good), ("badArray", bad));
        basket.AddComponent<ProteinIntake>();

        // The tutorial basket is dragged by its body; its sticky strip along the top catches.
        GameObject tutorialBasket = Obj("TutorialBasket", null, 0, -3.5f);
        Box2D(tutorialBasket, 2, 1, true);
        Body(tutorialBasket);
        Add<TutorialMove>(tutorialBasket, ("tutorialFood", tutorialFood), ("tutorialFoods", tutorialFoods),
            ("tutorialFoodSpawn", tutorialSpawn));
        GameObject sticky = Obj("TutorialSticky", tutorialBasket, 0, 0.4f, tag: "Basket");
        Box2D(sticky, 1.8f, 0.2f, true);
        sticky.AddComponent<TutorialSticky>();

        GameObject sounds = Obj("Sounds");
        Add<SoundHandler>(sounds, ("ambience", Sound(Obj("Ambience", sounds), "ambience", true)),
            ("pickup", Sound(Obj("PickUp", sounds), "pickup")), ("correct", Sound(Obj("Correct", sounds), "correct")),
            ("incorrect", Sound(Obj("Incorrect", sounds), "incorrect")), ("win", Sound(Obj("Win", sounds), "win")),
            ("winClip", new AudioClip("win")));

        // The controller's Start hides the panels, so every script that finds them starts before it:
        // the components above and those before it here. It parks the basket at its own height.
        GameObject manager = Obj("GameManager", null, 0, -3.5f);
        var counter = manager.AddComponent<Counter>();
        Add<UpdateList>(manager, ("goodFoods", good), ("selectedColor", Color.green), ("defaultColor", Color.white));
        Add<Spawner>(manager, ("foodPrefabs", good.Concat(bad).ToArray()), ("spawnPoints", points), ("timeBetweenSpawns", 2f));
        var ui = manager.AddComponent<UIController>();

        // Help and the menu check open over every canvas.
        GameObject buttons = Canvas("ButtonCanvas");
        Button("HelpButton", buttons, ui, nameof(UIController.ToggleHelpCanvas)).gameObject.tag = "MenuButton";
        Button("MenuButton", buttons, ui, nameof(UIController.MenuCheck)).gameObject.tag = "MenuButton";

        GameObject main = Canvas("MainCanvas");
        Button("StartButton", main, ui, nameof(UIController.StartCheck));
        Button("CalculateButton", main, ui, nameof(UIController.ShowCalculateCanvas));
        Button("DoctorButton", main, ui, nameof(UIController.ShowDoctorCanvas));
        Button("TutorialButton", main, ui, nameof(UIController.ShowTutorialCanvas));
        Toggle listToggle = Toggle("ListToggle", main, true);
        Text("Points", main);
        Text("Protein", main);
        Text("ProteinInBasket", main);
        Text("SavedFinalPoints", main);
        // The start unlocks the buttons tagged MenuButton, the pause button among them.
        Button pause = Button("PauseButton", main, ui, nameof(UIController.Pause));
        pause.gameObject.tag = "MenuButton";
        pause.onClick.AddPersistentListener(ui, nameof(UIController.PauseButtonPressed));
        Text("PauseText", pause.gameObject, " I I ");
        Text("ListShownText", Button("ListButton", main, ui, nameof(UIController.ListHandler)).gameObject);
        Button("BasketButton", main, basketMove, nameof(BasketMove.ReturnBasket));
        GameObject list = Panel("ShoppingList", main);
        for (int i = 1; i <= 4; i++) Text($"product{i}", list);
        Panel("tausta", main);
        // The hearts line up from the top left corner.
        GameObject hearts = UI("HeartSystem", main, true, -8, 4);
        Add<HeartController>(hearts, ("heartIconPrefab", Prefab(Panel("Heart", null)).GetComponent<Image>()), ("heartsParent", hearts.transform));
        Text("Selitys", main);

        GameObject calculate = Canvas("CalculateCanvas");
        InputField("SetAge", calculate);
        InputField("SetWeight", calculate);
        InputField("SetHeight", calculate);
        Button("CountButton", calculate, counter, nameof(Counter.Calculate));
        Text("ProteinNeed", calculate);
        Text("BMI", calculate);
        Text("Feedback", calculate);
        Button("CalculateBackButton", calculate, ui, nameof(UIController.ShowMainCanvas));

        GameObject doctor = Canvas("DoctorCanvas");
        GameObject note = Text("Doctor'sNote", doctor).gameObject;
        Button("RecommendationButton", note, ui, nameof(UIController.ShowDoctorsNote));
        Text("StoreQuestion", doctor);
        Text("Recommendation", doctor);
        Button("NoteBackButton", doctor, ui, nameof(UIController.CloseDoctorsNote));
        Button("DoctorBackButton", doctor, ui, nameof(UIController.ShowMainCanvas));

        GameObject tutorial = Canvas("TutorialCanvas");
        Button tutorialPause = Button("TutorialPause", tutorial, null, null);
        tutorialPause.onClick.AddPersistentListener(tutorialPause.gameObject.AddComponent<TutorialPause>(), nameof(TutorialPause.PauseTutorial));
        Text("TutorialPauseText", tutorialPause.gameObject, " I I ");
        Button("TutorialBackButton", tutorial, ui, nameof(UIController.ShowMainCanvas)).interactable = false;
        GameObject about = Panel("tutorialInfoBackground", tutorial);
        foreach (string name in new[] { "AboutBasket", "AboutItems", "AboutPause", "AboutInfo", "AboutPoints" }) Text(name, about);
        Text("TutorialFeedback", Panel("backgroundFeedback", tutorial));
        Text("tutorialPointsText", Panel("backgroundPoints", tutorial));

        GameObject help = Canvas("HelpCanvas");
        Text("HelpText", help);

        GameObject victory = Canvas("VictoryCanvas");
        Text("FinalPoints", victory);
        Text("FinalProteinInBasket", victory);
        Text("NewHighscoreText", victory).enabled = false;
        Button("VictoryExitButton", victory, ui, nameof(UIController.ExitGame));
        Button("VictoryPlayAgainButton", victory, ui, nameof(UIController.PlayAgain));

        GameObject defeat = Canvas("DefeatCanvas");
        Text("PointsGotten", defeat);
        Text("ProteinGotten", defeat);
        Button("DefeatExitButton", defeat, ui, nameof(UIController.ExitGame));
        Button("DefeatPlayAgainButton", defeat, ui, nameof(UIController.PlayAgain));

        GameObject check = Canvas("CheckCanvas");
        Button("CheckExitButton", check, ui, nameof(UIController.ExitGame));
        Button("CheckCloseButton", check, ui, nameof(UIController.CloseCheckCanvas));

        GameObject startCheck = Canvas("StartCheckCanvas");
        Text("IfNotProtein", startCheck);
        Text("IfNotTutorial", startCheck);
        Button("StartGameCheckButton", startCheck, ui, nameof(UIController.StartGame));
        Button("StartCheckCloseButton", startCheck, ui, nameof(UIController.CloseCheckCanvas));

        Set(ui, "mainCanvas", main);
        Set(ui, "victoryCanvas", victory);
        Set(ui, "calculateCanvas", calculate);
        Set(ui, "helpCanvas", help);
        Set(ui, "checkCanvas", check);
        Set(ui, "doctorCanvas", doctor);
        Set(ui, "defeatCanvas", defeat);
        Set(ui, "tutorialCanvas", tutorial);
        Set(ui, "startCheckCanvas", startCheck);
        Set(ui, "listToggle", listToggle);
    }

    static void Body(GameObject g) => g.AddComponent<Rigidbody2D>().gravityScale = 0;

    /// <summary>A store food: it falls by its script, and its info button opens its label.</summary>
    static GameObject Food(string name, float protein)
    {
        GameObject food = Obj(name, tag: "Food");
        Box2D(food, 1, 1, true);
        Body(food);
        Add<FallingObject>(food, ("protein", protein));
        Label(food, food.AddComponent<ItemInfo>(), nameof(ItemInfo.ToggleInfo), $"{name}\nProteiinia: {protein} g");
        return Prefab(food);
    }

    static GameObject TutorialFood(string name)
    {
        GameObject food = Obj(name, tag: "tutorialFood");
        Box2D(food, 1, 1, true);
        Body(food);
        Label(food, food.AddComponent<TutorialFood>(), nameof(global::TutorialFood.tutorialInfo), "");
        return Prefab(food);
    }

    /// <summary>The food's own canvas: Canvas/InfoButton/Info, a scroll view whose content holds the label.</summary>
    static void Label(GameObject food, MonoBehaviour target, string method, string text)
    {
        GameObject canvas = UI("Canvas", food);
        canvas.AddComponent<Canvas>();
        GameObject view = UI("Info", Button("InfoButton", canvas, target, method).gameObject, false);
        GameObject content = UI("Content", view);
        Text("Label", content, text);
        Add<CustomScrollView>(view, ("content", content.transform),
            ("verticalScrollbar", UI("Scrollbar Vertical", view).AddComponent<Scrollbar>()),
            ("horizontalScrollbar", UI("Scrollbar Horizontal", view).AddComponent<Scrollbar>()));
    }
}
