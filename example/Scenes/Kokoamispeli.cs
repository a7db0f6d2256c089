// Scene 4, the bicycle assembly: the start button spawns the frame at mainPoint and the parts on the
// spawn points; a touch drags a part onto its slot on the frame, and the checklist turns green.
using UnityEngine;
using static Kit;

static class Kokoamispeli
{
    public static void Build()
    {
        Camera();
        EventSystem();

        // The frame: each slot is a trigger; the wheel slots parent a wheel to the frame, the
        // saddle and handlebar find theirs by tag.
        GameObject bicycle = Obj("Bicycle");
        Box2D(Obj("BackWheelSlot", bicycle, -3, -1), 1, 1, true).gameObject.AddComponent<BackWheelStick>();
        Box2D(Obj("FrontWheelSlot", bicycle, 3, -1), 1, 1, true).gameObject.AddComponent<FrontWheelStick>();
        Box2D(Obj("SaddleSlot", bicycle, -1, 2, tag: "PenkkiStick"), 1, 1, true);
        Box2D(Obj("HandlebarSlot", bicycle, 2, 2, tag: "TankoStick"), 1, 1, true);
        Prefab(bicycle);

        GameObject[] parts =
        {
            Part("Wheel1", 2, "Wheel"),
            Part("Wheel2", 2, "Wheel"),
            Part("Saddle", 1),
            Part("Handlebar", 1),
        };
        parts[2].AddComponent<PenkkiStick>();
        parts[3].AddComponent<TankoStick>();

        // Follows the mouse wherever it is pressed, so a desktop player sets where the frame lands;
        // on a part it would fight ObjectFollowTouch, on the frame it would pull the frame to every press.
        GameObject mainPoint = Obj("MainPoint");
        mainPoint.AddComponent<ObjectFollowMouse>();
        GameObject[] spawnPoints = { Obj("SpawnPoint1", null, -6, -6), Obj("SpawnPoint2", null, -2, -6),
                                     Obj("SpawnPoint3", null, 2, -6), Obj("SpawnPoint4", null, 6, -6) };
        var spawner = Add<ObjectSpawner>(Obj("ObjectSpawner"), ("bicycle", bicycle), ("bicycleParts", parts),
            ("spawnPoints", spawnPoints), ("mainPoint", mainPoint.transform));

        GameObject ui = Canvas("UI");
        var uiScript = ui.AddComponent<UIScript>();
        Text("BackWheelText", ui);
        Text("FrontWheelText", ui);
        Text("SaddleText", ui);
        Text("HandlebarText", ui);
        Button("StartButton", ui, spawner, nameof(ObjectSpawner.SpawnBikeParts));
        Button("BackButton", ui, uiScript, nameof(UIScript.BackToMainMenu));
    }

    /// <summary>A part prefab dragged by touch, with its face text.</summary>
    static GameObject Part(string name, float size, string tag = null)
    {
        GameObject part = Obj(name, tag: tag);
        Box2D(part, size, size);
        Add<Rigidbody2D>(part, ("gravityScale", 0f));
        part.AddComponent<ObjectFollowTouch>();
        Text(name + "Face", part, ":-(");
        return Prefab(part);
    }
}
