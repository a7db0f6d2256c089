// Scene 3, the kitchen: a random recipe, its ingredients collected to the pot points, dragged into the
// pot at the stove; the recipe book keeps the recipes cooked and saved.
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Kit;

static class Kitchen
{
    // Every ingredient of Food_script's five recipes, named as its lists name them, then foods no recipe uses.
    static readonly string[] Foods =
    {
        "Kana", "Salaatti", "Juusto", "Leipä", "Jogurtti", "Suola", "Muna", "Maito", "Tomaatti", "Basilika", "Pippuri", "Porkkana",
        "Peruna", "Sipuli", "Ruokakerma", "Öljy", "Lohi", "Sitruuna", "Pasta", "Rieska", "Kurkku", "Omena", "Banaani", "Makkara",
    };

    // CollectedRecipes_script names a saved recipe's button by the recipe's first word: its bold name.
    static readonly string[] RecipeButtons =
    {
        "<b>Kana-caesarsalaatti</b>", "<b>Uunimunakas</b>", "<b>Kasvissosekeitto</b>", "<b>Uunilohipasta</b>", "<b>Savulohirieskakääröt</b>",
    };

    public static void Build()
    {
        GameObject player = Obj("Player", null, 0, 1.6f, 0);
        player.AddComponent<CharacterController>();
        var movement = player.AddComponent<Movement_script>();
        Camera().transform.SetParent(player.transform, false);
        EventSystem();

        GameObject fridge = Obj("Sphere", null, 3, 1.6f, 2);
        GameObject pantry = Obj("Sphere (1)", null, -3, 1.6f, 1);
        pantry.transform.rotation = Quaternion.Euler(0, -90, 0);
        GameObject oven = Obj("Sphere (2)", null, -2.15f, 1.6f, 3.3f);
        foreach (GameObject point in new[] { fridge, pantry, oven }) Add<PointArrow_script>(Obj("helpArrow", point, 0, 0.8f, 0));

        // The pot lies inside the rectangle that Food_script clamps a drag to (x -2.7..-1.6, z 4.1..4.6, y kept),
        // and the pot points stand in a row beside it at its height: a drag along x takes a food in.
        GameObject pot = Obj("Pot", null, -2.4f, 1, 4.35f);
        BoxCollider potBox = Box(pot, 0.5f, 0.5f, 0.5f);
        Add<SidePointArrow_script>(Obj("helpArrow", pot, 0, 0.4f, -0.4f));
        var potPoints = new GameObject[6];
        for (int i = 0; i < potPoints.Length; i++) potPoints[i] = Obj($"PotPoint{i + 1}", null, -2.1f + 0.1f * i, 1, 4.35f);

        GameObject canvas = Canvas("Canvas");
        var ui = canvas.AddComponent<KitchenUI_script>();
        var recipes = canvas.AddComponent<CollectedRecipes_script>();

        GameObject foodsObject = Obj("Foods");
        var food = foodsObject.AddComponent<Food_script>();
        GameObject foodButtons = UI("FoodButtons", canvas);
        var foods = new GameObject[Foods.Length];
        var teleportButtons = new GameObject[Foods.Length];
        for (int i = 0; i < Foods.Length; i++)
        {
            // A food takes presses in its rectangle, 0.09 × 0.2 at the 0.015 scale that teleport gives it too,
            // as Unity's raycaster would on its mesh; press and release start and stop its drag.
            foods[i] = UI(Foods[i], foodsObject, true, 0, 0, 6, 0.2f);
            foods[i].transform.position = new Vector3(2 + 0.4f * (i % 6), 0.4f + 0.4f * (i / 6), 3);
            foods[i].transform.localScale = new Vector3(0.015f, 1, 0.015f);
            foods[i].AddComponent<Image>();
            PointerHook(foods[i], food, nameof(Food_script.startDragging), i, nameof(Food_script.stopDrag));
            teleportButtons[i] = Button($"{Foods[i]}Button", foodButtons, food, nameof(Food_script.teleport), i).gameObject;
        }
        Set(food, "foodTeleportPoints", potPoints);
        Set(food, "foods", foods);
        Set(food, "teleportButtons", teleportButtons);
        Set(food, "pot", potBox);
        Set(food, "audioSource", foodsObject.AddComponent<AudioSource>());
        Set(food, "audioClip", new AudioClip("PotSound"));
        Set(food, "wrongClip", new AudioClip("WrongSound"));

        // Hidden with the turn buttons while the player stands at a point, so back always returns to the room.
        GameObject turnHolder = UI("TurnButtonHolder", canvas);
        Button left = HoldButton("TurnLeftButton", turnHolder, -6, movement, nameof(Movement_script.turnLeft));
        Button right = HoldButton("TurnRightButton", turnHolder, 6, movement, nameof(Movement_script.turnRight));
        Button("TurnToDoorButton", turnHolder, movement, nameof(Movement_script.turnToDoor), 180f);
        Button("TeleportFridge", turnHolder, movement, nameof(Movement_script.teleportToPoint), fridge);
        Button("TeleportPantry", turnHolder, movement, nameof(Movement_script.teleportToPoint), pantry);
        Button("TeleportOven", turnHolder, movement, nameof(Movement_script.teleportToPoint), oven);
        GameObject back = Button("BackButton", canvas, movement, nameof(Movement_script.teleportBackToRoom)).gameObject;
        back.SetActive(false);
        Set(movement, "leftButton", left);
        Set(movement, "rightButton", right);

        Button("HelpButton", canvas, ui, nameof(KitchenUI_script.showHelp));
        GameObject help = Panel("HelpInfoHolder", canvas, false);
        GameObject prompt = Panel("InfoPromptHolder", canvas, false);
        TextMeshProUGUI helpText = Text("HelpText", prompt);

        Button bookButton = Button("RecipeBookButton", canvas, ui, nameof(KitchenUI_script.toggleRecipeBook), true);
        bookButton.onClick.AddPersistentListener(recipes, nameof(CollectedRecipes_script.showButtonHolder), true);
        GameObject book = Panel("RecipeBook", canvas, false);
        TextMeshProUGUI recipeName = Text("RecipeName", book);
        var ingredients = new TextMeshProUGUI[6];
        for (int i = 0; i < ingredients.Length; i++) ingredients[i] = Text($"Ingredient{i + 1}", book, "", false);
        Button("CloseRecipeBookButton", book, ui, nameof(KitchenUI_script.toggleRecipeBook), false);
        GameObject buttonHolder = UI("RecipeButtonHolder", book);
        var recipeButtons = new Button[RecipeButtons.Length];
        for (int i = 0; i < recipeButtons.Length; i++)
        {
            recipeButtons[i] = Button(RecipeButtons[i], buttonHolder, null, null);
            recipeButtons[i].onClick.AddPersistentListener(recipes, nameof(CollectedRecipes_script.showRecipe), recipeButtons[i]);
            recipeButtons[i].interactable = false;
        }
        Button delete = Button("DeleteRecipesButton", buttonHolder, null, null);
        delete.onClick.AddPersistentListener(recipes, nameof(CollectedRecipes_script.deleteRecipes), Text("DeleteRecipesText", delete.gameObject, "Poista reseptit?"));
        GameObject shownRecipe = Panel("ShowRecipe", book, false);
        TextMeshProUGUI shownText = Text("ShowRecipeText", shownRecipe);
        Button("CloseRecipeButton", shownRecipe, recipes, nameof(CollectedRecipes_script.hideRecipe));
        Set(recipes, "showRecipe_text", shownText);
        Set(recipes, "showRecipe_object", shownRecipe);
        Set(recipes, "recipeButtons", recipeButtons);
        Set(recipes, "button_holder", buttonHolder);

        Button("LeaveButton", canvas, ui, nameof(KitchenUI_script.toggleLeaveGame), true);
        GameObject leave = Panel("CloseGameHolder", canvas, false);
        Button("YesButton", leave, ui, nameof(KitchenUI_script.leaveGame));
        Button("NoButton", leave, ui, nameof(KitchenUI_script.toggleLeaveGame), false);

        GameObject victory = Panel("VictoryScreen", canvas, false);
        TextMeshProUGUI points = Text("PointsText", victory);
        Button("SaveRecipeButton", victory, recipes, nameof(CollectedRecipes_script.saveRecipe), 0);
        Button("TryAgainButton", victory, ui, nameof(KitchenUI_script.loadSceneAgain));
        GameObject lost = Panel("GameLostHolder", canvas, false);

        Set(ui, "helpInfoHolder", help);
        Set(ui, "turnButtonHolder", turnHolder);
        Set(ui, "backButton", back);
        Set(ui, "recipeBook", book);
        Set(ui, "closeGameHolder", leave);
        Set(ui, "victoryScreen", victory);
        Set(ui, "ingredientText", ingredients);
        Set(ui, "recipeName", recipeName);
        Set(ui, "infoPrompt_holder", prompt);
        Set(ui, "helpText", helpText);
        Set(ui, "pointsText", points);
        Set(ui, "gameLost_holder", lost);
    }

    /// <summary>A hold-to-turn button: a 2 × 2 rectangle at (x, -3) whose press turns and whose release stops.</summary>
    static Button HoldButton(string name, GameObject parent, float x, Movement_script movement, string turn)
    {
        Button b = Button(name, parent, null, null);
        b.transform.localPosition = new Vector3(x, -3, 0);
        ((RectTransform)b.transform).sizeDelta = new Vector2(2, 2);
        PointerHook(b.gameObject, movement, turn, b, nameof(Movement_script.releaseLeftOrRight), b);
        return b;
    }
}
