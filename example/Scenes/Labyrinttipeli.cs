// Scene 2, the bicycle maze: the bike is dragged through the starting map and LevelManager's four
// maps, each a walled lane with a person and a lock on the way to its goal; the bell lifts people
// out of the way, and the fifth goal ends the game and unlocks the time trial.
using System.Collections.Generic;
using UnityEngine;
using static Kit;

static class Labyrinttipeli
{
    public static void Build()
    {
        GameObject camera = Camera(14, 0);
        EventSystem();

        // Start runs in hierarchy order, and here the order matters: the bike is the first root, with
        // BikeMove before BikeLogic, so that BikeMove's Start finds "GameOver", "TutorialImg" and the
        // tip's InfoListScript while they are still active, before BikeLogic's Start hides the panels
        // and the start canvas's TutorialShow (a later root) hides the tutorial image in its Start.
        GameObject bike = Obj("Bike", null, 0, 0, 0, "Player");
        Add<Rigidbody2D>(bike, ("gravityScale", 0f));
        Box2D(bike, 2, 1);
        Add<SpriteRenderer>(Obj("BikeSprite", bike), ("sprite", new Sprite("Bike")));
        var move = Add<BikeMove>(bike);
        var logic = Add<BikeLogic>(bike);

        // The bell icon above the bike, which blinks while a person is near.
        GameObject belle = Obj("Belle", null, 0, 2.2f);
        Add<SpriteRenderer>(belle, ("sprite", new Sprite("Belle")));
        Add<BellPos>(belle);

        var locks = new List<GameObject>();
        var maps = new List<GameObject>();
        var cameraPoints = new List<GameObject>();
        Map("StartMap", 0, belle, locks);
        for (int i = 1; i <= 4; i++)
        {
            GameObject map = Map("Map" + i, 50 * i, belle, locks);
            maps.Add(map);
            cameraPoints.Add(Obj("CameraPoint", map, 14, 0, -10));
        }
        Set(move, "ugandanLocks", locks);

        Add<LevelManager>(Obj("LevelManager"), ("player", bike), ("mainCamera", camera), ("allMaps", maps), ("cameraTPList", cameraPoints));
        Obj("NPCManager").AddComponent<NPCManager>();
        GameObject grunts = Obj("NpcGrunt");
        Sound(grunts, "Grunt1");
        Sound(grunts, "Grunt2");
        Sound(grunts, "Grunt3");
        GameObject bellSound = Obj("Bell");
        Sound(bellSound, "BellRing");
        var bell = bellSound.AddComponent<BicycleBell>();
        Sound(Obj("VictoryAudio"), "Cheer");
        Sound(Obj("AudioSource"), "Crash");

        GameObject start = Canvas("StartMenu");
        var startMenu = start.AddComponent<StartMenu>();
        Set(logic, "startMenu", startMenu);
        var tutorialShow = Button("TutorialShow", start, null, null);
        var opener = tutorialShow.gameObject.AddComponent<TutorialImageToggle>();
        tutorialShow.onClick.AddPersistentListener(opener, nameof(TutorialImageToggle.Tutorial));
        var startButton = Button("StartButton", start, startMenu, nameof(StartMenu.StartGame));
        Set(startMenu, "Same3Npcs", Sound(startButton.gameObject, "Same3Npcs"));
        Toggle("Toggle", start, false);
        GameObject tutorial = Panel("TutorialImg", start);
        var tutorialClose = Button("TutorialClose", tutorial, null, null);
        var closer = tutorialClose.gameObject.AddComponent<TutorialImageToggle>();
        tutorialClose.onClick.AddPersistentListener(closer, nameof(TutorialImageToggle.TutorialOff));

        GameObject canvas = Canvas("Canvas");
        Button("BellButton", canvas, bell, nameof(BicycleBell.OnDinkDonkPerformed));
        Text("monkaS", canvas);
        GameObject home = UI("ToMainMenu_holder", canvas);
        Button("HomeButton", home, startMenu, nameof(StartMenu.MainMenu));

        GameObject gameOver = Panel("GameOver", canvas);
        Text("GameOverText", gameOver);
        Button("RestartButton", gameOver, logic, nameof(BikeLogic.RestartGame));
        // The tip sits in the stage panel, so it hides with it; its InfoListScript starts when the
        // first stage panel shows, with the first tip.
        GameObject stage = Panel("StageCompleted", canvas);
        Button("ContinueButton", stage, logic, nameof(BikeLogic.HideGameWon));
        Text("InfoText", Panel("InfoBox", stage)).gameObject.AddComponent<InfoListScript>();
        GameObject completed = Panel("GameCompleted", canvas);
        Button("SaveButton", completed, logic, nameof(BikeLogic.SaveAndGoToMap));
    }

    /// <summary>
    /// A map whose position is where the bike starts on it: a lane walled in on three sides, a person
    /// (a solid box, then a range trigger: the bell turns the first into a trigger), a lock across the
    /// lane with its unlocker before it, and the goal at the end.
    /// </summary>
    static GameObject Map(string name, float x, GameObject belle, List<GameObject> locks)
    {
        GameObject map = Obj(name, null, x, 0);
        Box2D(Obj("TopWall", map, 14, 6, 0, "OutOfBounds"), 36, 1);
        Box2D(Obj("BottomWall", map, 14, -6, 0, "OutOfBounds"), 36, 1);
        Box2D(Obj("BackWall", map, -3, 0, 0, "OutOfBounds"), 1, 11);
        GameObject person = Obj("Person", map, 10, 0, 0, "NPC");
        Box2D(person, 1, 1);
        Box2D(person, 8, 8, true);
        Add<NPCHit>(person, ("bell", belle));
        GameObject gate = Obj("Lock", map, 20, 0);
        Box2D(gate, 1, 11);
        Box2D(Obj("Unlocker", gate, -4, 4), 1, 1).gameObject.AddComponent<GateUnlocker>();
        locks.Add(gate);
        Box2D(Obj("Goal", map, 30, 0, 0, "Goal"), 1, 11);
        return map;
    }
}
