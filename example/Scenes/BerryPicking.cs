// Scene 8, berry picking: Grandma walks where the ground is clicked or tapped, picks berries from
// the bushes, mends the bridge with the plank, sprays the mosquito, leads the companion to the ducks
// and plays until nightfall at 600 s. The world runs along x; a click at screen (x, y) lands on the
// ground at world (x, z = y). The ground's top (y = 0) is the NavMesh; every other box reaches at
// most 0.8 above it, so a click that meets a trigger first still finds the ground within 1 unit.
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using static Kit;

static class BerryPicking
{
    public static void Build()
    {
        GameObject camera = Camera(0, 8, -12);
        EventSystem();
        Light dayLight = Obj("DayLight").AddComponent<Light>();
        Light nightLight = Add<Light>(Obj("NightLight"), ("intensity", 0f));

        GameObject ground = Obj("Ground", null, 35, -0.5f, 0);
        ground.isStatic = true;
        Box(ground, 80, 1, 10);

        GameObject grandma = Obj("Grandma", null, 0, 0, 0, "Player");
        Animator animator = grandma.AddComponent<Animator>();
        grandma.AddComponent<NavMeshAgent>();
        Add<Rigidbody>(grandma, ("isKinematic", true));
        Box(grandma, 1, 1.6f, 1);
        Obj("Body", grandma).AddComponent<SkinnedMeshRenderer>();
        Obj("Clothes", grandma).AddComponent<SkinnedMeshRenderer>();
        GameObject sprayCan = Obj("SprayCan", grandma);
        sprayCan.SetActive(false);
        GameObject sprayCloud = Obj("SprayCloud", grandma);
        AudioSource spraySound = Sound(sprayCloud, "Spray");
        sprayCloud.SetActive(false);
        Add<CameraFollow>(camera, ("player", grandma.transform));
        GameObject clickEffect = Obj("ClickEffect");
        ParticleSystem particles = clickEffect.AddComponent<ParticleSystem>();

        // The HUD: berry count, tasks, settings with its pause panel, and the night's messages. The scene's
        // own wording is not in the scripts, so each message is a placeholder.
        GameObject canvas = Canvas("Canvas");
        Add<ScoringSystem>(Obj("ScoringSystem"), ("collectibleText", Text("BerryCount", canvas, "0")));
        GameObject findWoodenText = Text("FindWoodenText", canvas, "(placeholder errand)").gameObject;
        GameObject goToBridgeText = Text("GoToBridgeText", canvas, "(placeholder to bridge)").gameObject;
        GameObject goToDucksText = Text("GoToDucksText", canvas, "(placeholder to ducks)").gameObject;
        GameObject eveningMessage = Text("EveningMessage", canvas, "(placeholder evening)", false).gameObject;
        GameObject followHint = Text("FollowHint", canvas, "(placeholder follow)", false).gameObject;
        GameObject endImage = Panel("EndImage", canvas, false);
        endImage.GetComponent<Image>().sprite = new Sprite("EndImage");
        GameObject warning = Panel("MosquitoWarning", canvas, false);
        warning.GetComponent<Image>().sprite = new Sprite("MosquitoWarning");

        GameObject objectiveCanvas = Canvas("ObjectiveCanvas");
        Text("ObjectiveText", objectiveCanvas);

        // The bridge's message; its button types it while the game is frozen, then it hides.
        GameObject beginMessage = Panel("BeginMessage", canvas, false);
        Add<TextTyper>(beginMessage, ("textComponent", Text("BridgeMessage", beginMessage, "(placeholder bridge msg)")));
        var bridgeTyper = beginMessage.AddComponent<BridgeTextTyper>();
        Button("TypeBridgeMessageButton", beginMessage, bridgeTyper, nameof(BridgeTextTyper.StartTyping), "(placeholder bridge msg)");

        GameObject sprayCanvas = Canvas("SprayCanvas", false);
        Button sprayButton = Button("SprayButton", sprayCanvas, null, null);

        GameObject errandPopup = Panel("ErrandPopup", canvas);
        var errand = Add<PopUpErrand>(errandPopup, ("messageText", Text("ErrandText", errandPopup)),
            ("closeButton", Button("ErrandCloseButton", errandPopup, null, null)));
        GameObject messagePopup = Panel("MessagePopup", canvas);
        Add<PopUpMessage>(messagePopup, ("messageText", Text("MessageText", messagePopup)),
            ("closeButton", Button("MessageCloseButton", messagePopup, null, null)));

        GameObject introCanvas = Canvas("IntroCanvas");
        Add<IntroText>(Obj("IntroText"), ("introCanvas", introCanvas),
            ("firstText", Text("FirstText", introCanvas, "(placeholder intro 1)")),
            ("secondText", Text("SecondText", introCanvas, "(placeholder intro 2)")));

        // Berry bushes along the path.
        float[,] bushes = { { 5, 2 }, { 9, -2 }, { 13, 2 } };
        for (int i = 0; i < bushes.GetLength(0); i++)
        {
            GameObject bush = Obj($"BerryBush{i + 1}", null, bushes[i, 0], 0, bushes[i, 1]);
            Box(bush, 1.5f, 1.6f, 1.5f, true);
            Add<CollectBerries>(bush, ("collectSound", Sound(bush, "PickBerries")));
        }

        // The broken bridge, the plank and the errand that asks for it.
        GameObject findWoodenTrigger = Obj("FindWoodenTrigger", null, 18, 0, 0);
        Box(findWoodenTrigger, 1, 1.6f, 10, true);
        Add<PopUpErrandTrigger>(findWoodenTrigger, ("popUpErrand", errand), ("messageObject", findWoodenText));
        GameObject plank = Obj("Plank", null, 22, 0, -3, "WoodenPiece");
        Box(plank, 1, 1.6f, 1, true);
        GameObject bridgeTrigger = Obj("BridgeTrigger", null, 28, 0, 0);
        Box(bridgeTrigger, 2, 1.6f, 10, true);
        GameObject invisibleWall = Obj("InvisibleWall", null, 29.5f, 0, 0);
        Box(invisibleWall, 0.5f, 1.6f, 10);
        GameObject brokenBridge = Obj("BrokenBridge", null, 31, 0, 0);
        GameObject bridge = Obj("Bridge", null, 31, 0, 0);
        bridge.SetActive(false);
        var bridgePuzzle = Add<BridgePuzzle>(bridgeTrigger, ("missingWooden", brokenBridge), ("hiddenBridge", bridge),
            ("invisibleWall", invisibleWall), ("objectiveCanvas", objectiveCanvas), ("beginMessage", beginMessage),
            ("findWoodenText", findWoodenText), ("findWoodenTrigger", findWoodenTrigger), ("goToBridgeText", goToBridgeText),
            ("collectSound", Sound(bridgeTrigger, "PlankFound")));

        // The mosquito sleeps until Grandma enters its area.
        GameObject mosquito = Obj("Mosquito", null, 44, 0, 4, "Npc");
        mosquito.AddComponent<Rigidbody>();
        Box(mosquito, 0.5f, 0.5f, 0.5f);
        Box(mosquito, 1, 1, 1, true);
        AudioSource buzz = Sound(mosquito, "MosquitoBuzz");
        Add<EnemyMovement>(mosquito, ("playerTransform", grandma.transform));
        mosquito.SetActive(false);
        GameObject mosquitoArea = Obj("MosquitoArea", null, 38, 0, 0);
        Box(mosquitoArea, 2, 1.6f, 10, true);
        Add<EnemyActivationArea>(mosquitoArea, ("playerAnimator", animator), ("enemyToActivate", mosquito), ("uiImage", warning));

        // The companion follows her to its stop trigger by the ducks.
        GameObject ducks = Obj("Ducks", null, 62, 0, 3);
        ducks.SetActive(false);
        GameObject companion = Obj("Companion", null, 50, 0, 2);
        Add<Rigidbody>(companion, ("isKinematic", true));
        Box(companion, 2, 1.6f, 2, true);
        Add<FollowPlayer>(companion, ("player", grandma.transform), ("activateOnStopFollow", ducks), ("goToDucksText", goToDucksText),
            ("uiGameObject", followHint));
        GameObject stop = Obj("StopFollowTrigger", null, 60, 0, 0, "StopFollowTrigger");
        Box(stop, 2, 1.6f, 10, true);

        GameObject soundZone = Obj("SoundZone", null, 68, 0, 0);
        Box(soundZone, 6, 1.6f, 10, true);
        Add<PlayAudio>(soundZone, ("audioSource", Sound(soundZone, "Birdsong")));

        // Grandma's scripts: walking, the mosquito's hold and blink, the spray and the crouch.
        var clickToMove = Add<ClickToMove>(grandma, ("bridgePuzzle", bridgePuzzle), ("missingWood", plank), ("clickParticleEffect", particles));
        var collisions = Add<PlayerCollissionHandler>(grandma, ("canvasWithButtonSpray", sprayCanvas), ("spray", sprayCan),
            ("audioSource", spraySound), ("mosquitoSource", buzz));
        grandma.AddComponent<PlayerTwinklingEffect>();
        var spray = Add<ButtonClickHandler>(grandma, ("gameObjectToActivate", sprayCloud), ("playerCollissionHandler", collisions));
        grandma.AddComponent<Crouch>();
        sprayButton.onClick.AddPersistentListener(spray, nameof(ButtonClickHandler.OnButtonClick));

        // Day and night; the settings button pauses the clock and opens the panel that resumes it.
        var dayNight = Add<DayNightCycle>(Obj("DayNightCycle"), ("dayLight", dayLight), ("nightLight", nightLight),
            ("uiImage", endImage), ("messageObject", eveningMessage));
        dayNight.GamePaused.AddPersistentListener(clickToMove, nameof(ClickToMove.SetGamePaused), true);
        GameObject pausePanel = Panel("PausePanel", canvas, false);
        Button settings = Button("Settings", canvas, dayNight, nameof(DayNightCycle.PauseUnpause));
        settings.onClick.AddPersistentListener(pausePanel, nameof(GameObject.SetActive), true);
        Button resume = Button("ContinueButton", pausePanel, dayNight, nameof(DayNightCycle.PauseUnpause));
        resume.onClick.AddPersistentListener(pausePanel, nameof(GameObject.SetActive), false);
    }
}
