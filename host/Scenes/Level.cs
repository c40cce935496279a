// The level core shared by introLevel and MainLevel, and the intro's own door.
// Fields the parts of MainLevel read (set by LevelCore; parts Build.Set their arrays before Awake):
//   player (GameObject: PlayerInfo, rbPhysics, Rigidbody2D, BoxCollider2D feet at y 0, SpriteRenderer, GroundCheck,
//     PlayerAnimationController, PlayerTotemParticles; PlayerInfo.tabs left for Tablets), playerInfo, rbp, inputs (PlayerInputs),
//   mainCamera (GameObject: Camera tagged MainCamera, Camera2DFollow, Parallaxing, BlurOptimized), camFollow, teleportCam,
//   snapShots, saveLoad (MainLevel only), partManager, landEffect, snowEffects, fadeCanvas, pauseMenu, doCanvas, enterCanvas,
//   pointGrabber, npcCanvas, canvasInventory, mapControl, mapTeleport, tabletManager, archZones, doorMaster, shuffle.
//   archPlaceholders: six Transforms at x 30 + 15 i, set as CanvasInventory.archways and MapTeleport.ArchDestinations
//     (Tablets overwrites both); TabletManager aLock/aAura and ArchZoneManager.archColliders are empty until Tablets sets them.
//   DoorMasterControl: BigDoor, whiteInside, bigDoorEndPos, tablets[6], centralTablets[3], completeLights, fader, faderText are the
//     door at x 270 (Tablets and Statues set them up); Statues, lifts, endDustParticals, AllInstruments are empty until Statues.
//   Layout: floor top y 0 over x -80..320, walled at both ends; player starts at x 0; ground triggers dust -13, InternalLand -7.5, LandEffect 0, snow 5;
//   intro door x 8.5. MapControl's six arches and glyphs are built; the map's clicks (Arch N, Close Map) are left to Tablets.
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using CnControls;
using UnityStandardAssets.ImageEffects;

public static partial class Scenes
{
    internal static GameObject player, mainCamera;
    internal static PlayerInfo playerInfo;
    internal static rbPhysics rbp;
    internal static PlayerInputs inputs;
    internal static Camera2DFollow camFollow;
    internal static Camera teleportCam;
    internal static SnapShotManager snapShots;
    internal static SaveLoad saveLoad;
    internal static PartManager partManager;
    internal static LandEffect landEffect;
    internal static SnowEffects snowEffects;
    internal static FadeCanvas fadeCanvas;
    internal static PauseMenu pauseMenu;
    internal static DOCanvas doCanvas;
    internal static EnterCanvas enterCanvas;
    internal static PointGrabber pointGrabber;
    internal static NPCTextBoxCanvas npcCanvas;
    internal static CanvasInventory canvasInventory;
    internal static MapControl mapControl;
    internal static MapTeleport mapTeleport;
    internal static TabletManager tabletManager;
    internal static ArchZoneManager archZones;
    internal static DoorMasterControl doorMaster;
    internal static Shuffle shuffle;
    internal static Transform[] archPlaceholders;

    static partial void IntroLevel()
    {
        LevelCore(false);
        // The door's 2 by 2 trigger at (8.5, 1) covers x 7.5..9.5 and y 0..2, over a player
        // standing on the floor.
        GameObject door = Build.Go("IntroDoor", new Vector3(8.5f, 1f, 0f));
        door.AddComponent<BoxCollider2D>().size = new Vector2(2f, 2f);
        door.GetComponent<BoxCollider2D>().isTrigger = true;
        // msgPos sits 2.5 above the door, at world (8.5, 3.5).
        Build.Add<EnterDoorToMain>(door, "msgPos", Build.Go("MsgPos", new Vector3(0f, 2.5f, 0f), door.transform).transform,
            "AudioSources", Sounds(door, 2));
    }

    static partial void LevelCore(bool mainLevel)
    {
        Build.Add<EventSystem>(Build.Go("EventSystem"));

        mainCamera = Build.Go("Main Camera", new Vector3(0f, 1f, -30f), null, null, "MainCamera");
        mainCamera.AddComponent<Camera>();
        var far = Build.Go("Background Far", new Vector3(0f, 3f, 5f)).transform;
        var near = Build.Go("Background Near", new Vector3(0f, 2f, 2f)).transform;
        // Camera bounds are x -70..310 and y 1..60, with z kept at the camera's own -30.
        camFollow = Build.Add<Camera2DFollow>(mainCamera, "minCamPos", new Vector3(-70f, 1f, -30f), "maxCamPos", new Vector3(310f, 60f, -30f));
        Build.Add<Parallaxing>(mainCamera, "backgrounds", new[] { far, near });
        var blur = Build.Add<BlurOptimized>(mainCamera);
        // The blur starts off; MapTeleport receives it as bo.
        blur.enabled = false;
        teleportCam = Build.Add<Camera>(Build.Go("TeleportCam", Vector3.zero, mainCamera.transform));
        teleportCam.enabled = false;

        // Fourteen distinct snapshots, the same count MainMenu builds.
        var snaps = new AudioMixerSnapshot[14];
        for (int i = 0; i < snaps.Length; i++) snaps[i] = new AudioMixerSnapshot();
        snapShots = Build.Add<SnapShotManager>(Build.Go("SnapShotManager"), "snapshots", snaps);
        // The intro has no SaveLoad, so saveLoad stays null there.
        saveLoad = mainLevel ? Build.Add<SaveLoad>(Build.Go("SaveLoad")) : null;
        partManager = Build.Add<PartManager>(Build.Go("PartManager"));
        // Set before the player is built, because rbPhysics takes this Splash as waterSplashEnter.
        partManager.Splash = Ps("Splash", partManager.transform);

        // The floor is 400 by 2, centred at (120, -1): it spans x -80..320 with its top at y 0. It
        // is on the Ground layer, which GroundCheck's mask tests.
        Build.Go("Ground", new Vector3(120f, -1f, 0f), null, "Ground").AddComponent<BoxCollider2D>().size = new Vector2(400f, 2f);
        // End walls 2 wide, at x -82..-80 and 320..322, running from y -1 to 99.
        foreach (float x in new[] { -81f, 321f }) Build.Go("Level End", new Vector3(x, 49f, 0f), null, "Ground").AddComponent<BoxCollider2D>().size = new Vector2(2f, 100f);
        // The LandEffect strip spans x -3..3.
        GameObject land = Trigger("LandEffect", 0f, 6f);
        landEffect = Build.Add<LandEffect>(land, "Land", Ps("LandDust", land.transform));

        // The player: feet (transform) on the floor at y 0, drawn at z -1.5 like the other movers.
        player = Build.Go("Player", new Vector3(0f, 0f, -1.5f), null, "Player", "Player");
        var body = player.AddComponent<Rigidbody2D>();
        var box = player.AddComponent<BoxCollider2D>();
        box.size = new Vector2(0.8f, 1.6f);
        // The 0.8 by 1.6 box rises from the transform (y 0..1.6), so the transform marks the feet.
        box.offset = new Vector2(0f, 0.8f);
        var sr = player.AddComponent<SpriteRenderer>();
        sr.sortingOrder = 16;
        // The probes sit inside the box's half-width of 0.4, 0.01 above the feet.
        var check = Build.Add<GroundCheck>(player, "L", Build.Go("L", new Vector3(-0.35f, 0.01f), player.transform).transform,
            "Centre", Build.Go("Centre", new Vector3(0f, 0.01f), player.transform).transform,
            "R", Build.Go("R", new Vector3(0.35f, 0.01f), player.transform).transform, "ground", (LayerMask)LayerMask.GetMask("Ground"));
        var clips = new AudioClip[24];
        for (int i = 0; i < clips.Length; i++) clips[i] = Build.Clip(0.5f);
        playerInfo = Build.Add<PlayerInfo>(player, "AudioSources", Sounds(player, 5));
        rbp = Build.Add<rbPhysics>(player, "AudioSources", Sounds(player, 12), "variationClips", clips, "srLay", sr, "rb", body,
            "speed", 5f, "gravity", 30f, "maxVelocityChange", 1f, "jumpHeight", 2f, "gCheck", check,
            "waterSplashEnter", partManager.Splash, "bubbles", Ps("Bubbles", player.transform), "introMandagon", !mainLevel);
        Build.Add<PlayerAnimationController>(player, "anim", player.AddComponent<Animator>(), "rbp", rbp, "sr", sr,
            "LightSphere", Ps("LightSphere", player.transform), "LightController", Build.Add<Animator>(Build.Go("Light", Vector3.zero, player.transform)),
            "racEndGame", new RuntimeAnimatorController());
        Build.Add<PlayerTotemParticles>(player, "playerTarget", Build.Go("JetTarget", new Vector3(0f, 0.8f), player.transform).transform,
            "jet", Ps("Jet", player.transform), "bubble", Ps("JetBubble", player.transform));

        // On-screen controls: kept across loads until SetForDestruction.
        GameObject pig = Build.Go("PlayerInputs");
        Transform controls = Canvas("Controls", pig.transform).transform;
        var buttons = new GameObject[5];
        string[] names = { "Left", "Right", "Jump", "Enter", "Menu" };
        // These names are what Game.Shown looks up for hold, jump, enter and menu. Renaming one
        // makes that button count as always shown.
        for (int i = 0; i < buttons.Length; i++) { buttons[i] = Ui(names[i], controls); buttons[i].AddComponent<Button>(); }
        inputs = Build.Add<PlayerInputs>(pig, "canvas", controls.GetComponent<Canvas>(), "sj", Build.Add<SimpleJoystick>(Build.Go("Joystick", Vector3.zero, controls)),
            "buttons", buttons);
        // rbPhysics was added before PlayerInputs existed, so its pi is filled in here.
        Build.Set(rbp, "pi", inputs);

        // Built before DoorMasterControl, whose fader and faderText are children of this canvas.
        fadeCanvas = FadeCanvasObject();
        GameObject fade = fadeCanvas.gameObject;

        pauseMenu = PauseMenuCanvas();

        GameObject doc = Canvas("DOCanvas", null);
        doc.AddComponent<GraphicRaycaster>();
        // Game.Prompt reads this enter label. Label starts it at alpha 0, so no prompt shows until
        // a script raises the alpha.
        doCanvas = Build.Add<DOCanvas>(doc, "images", new[] { Clear(Ui("Box", doc.transform)) }, "enter", Label("Text", doc.transform, ""));
        GameObject ec = Canvas("EnterCanvas", null);
        ec.AddComponent<GraphicRaycaster>();
        enterCanvas = Build.Add<EnterCanvas>(ec, "images", new[] { Clear(Ui("Box", ec.transform)) }, "enter", Label("Text", ec.transform, "ENTER"),
            "canvas", ec.GetComponent<Canvas>(), "AudioSources", Sounds(ec, 1));
        pointGrabber = Build.Add<PointGrabber>(Build.Go("PointGrabber"));
        npcCanvas = NpcCanvas();

        archPlaceholders = new Transform[6];
        // Placeholders at x 30, 45, 60, 75, 90 and 105.
        for (int i = 0; i < 6; i++) archPlaceholders[i] = Build.Go("Arch " + (i + 1) + " (placeholder)", new Vector3(30f + 15f * i, 0f, 0f)).transform;

        GameObject inv = Canvas("CanvasInventory", null);
        var lights = new Image[6];
        var pieces = new CanvasRenderer[6];
        for (int i = 0; i < 6; i++)
        {
            lights[i] = Ui("Tablet " + (i + 1), inv.transform).GetComponent<Image>();
            lights[i].enabled = false;
            pieces[i] = lights[i].canvasRenderer;
        }
        GameObject frame = Ui("Frame", inv.transform, false);
        canvasInventory = Build.Add<CanvasInventory>(inv, "tabletLightups", lights, "pieces", new[] { frame }, "TabletPieces", pieces,
            "archways", archPlaceholders, "AudioSources", Sounds(inv, 6));

        GameObject map = Canvas("MapCanvas", null);
        var arches = new Image[6];
        var glyphs = new Graphic[6];
        for (int i = 0; i < 6; i++)
        {
            // Map arches sit at x -250..250, 100 apart, and start transparent.
            arches[i] = Ui("Map Arch " + (i + 1), map.transform, false, new Vector3(-250f + 100f * i, 0f)).GetComponent<Image>();
            arches[i].color = new Color(1f, 1f, 1f, 0f);
            glyphs[i] = Ui("Glyph " + (i + 1), map.transform, false).GetComponent<Image>();
        }
        // Arches fill slots 0..5, the map slot 6 and the player icon slot 7.
        var mapParts = new Graphic[8];
        arches.CopyTo(mapParts, 0);
        mapParts[6] = Ui("Map", map.transform, false).GetComponent<Image>();
        GameObject icon = Ui("Map Player", map.transform, false);
        mapParts[7] = icon.GetComponent<Image>();
        mapControl = Build.Add<MapControl>(map, "Archways", arches, "AllComponents", mapParts, "greyOut", Ui("GreyOut", map.transform, false).GetComponent<Image>(),
            "player", icon, "Glyphs", glyphs, "collectedColour", Color.white);

        GameObject tp = Canvas("TeleportCanvas", null);
        Image white = Ui("White", tp.transform).GetComponent<Image>();
        white.enabled = false;
        mapTeleport = Build.Add<MapTeleport>(tp, "Player", player, "MainCam", mainCamera, "bo", blur, "TeleportCam", teleportCam,
            "ArchDestinations", archPlaceholders, "TeleportCanvasImage", white, "AudioSources", Sounds(tp, 1));

        GameObject tm = Build.Go("TabletManager");
        // Empty arrays, not null, until Tablets fills them.
        tabletManager = Build.Add<TabletManager>(tm, "Canvas", inv, "aLock", new ArchLock[0], "aAura", new ArchAura[0], "AudioSources", Sounds(tm, 6));
        archZones = Build.Add<ArchZoneManager>(Build.Go("ArchZoneManager"), "archColliders", new Collider2D[0]);

        // Door at (270, 5). Its tablets are at local x -2.5..2.5, y 2; the central ones at x -1,
        // 0, 1, y -1; the end position is 8 above.
        GameObject dm = Build.Go("DoorMasterControl", new Vector3(270f, 5f, 0f));
        Transform door = Build.Go("BigDoor (placeholder)", Vector3.zero, dm.transform).transform;
        var doorTablets = new SpriteRenderer[6];
        for (int i = 0; i < 6; i++) doorTablets[i] = Build.Add<SpriteRenderer>(Build.Go("Door Tablet " + (i + 1), new Vector3(-2.5f + i, 2f), door));
        var central = new SpriteRenderer[3];
        for (int i = 0; i < 3; i++) central[i] = Build.Add<SpriteRenderer>(Build.Go("Central Tablet " + (i + 1), new Vector3(i - 1f, -1f), door));
        var clips6 = new AudioClip[6];
        for (int i = 0; i < 6; i++) clips6[i] = Build.Clip(1f);
        doorMaster = Build.Add<DoorMasterControl>(dm, "BigDoor", door.gameObject, "whiteInside", Build.Go("WhiteInside", Vector3.zero, door).transform,
            "bigDoorEndPos", Build.Go("BigDoorEnd", new Vector3(0f, 8f), dm.transform).transform, "tablets", doorTablets, "centralTablets", central,
            "completeLights", Build.Add<SpriteRenderer>(Build.Go("CompleteLights", Vector3.zero, door)), "Statues", new BuddaStatues[0],
            "lifts", new BuddaStatues[0], "endDustParticals", new ParticleSystem[0], "AllInstruments", new AudioSource[0],
            "fader", Ui("Fader", fade.transform).GetComponent<Image>(), "faderText", Ui("FaderText", fade.transform).GetComponent<Image>(),
            "AudioSources", Sounds(dm, 25), "variationClips", clips6);
        // The fader starts as transparent white and the fader text starts off.
        Clear(Build.Get<Image>(doorMaster, "fader").gameObject);
        Build.Get<Image>(doorMaster, "faderText").enabled = false;

        shuffle = Build.Add<Shuffle>(Build.Go("Shuffle"));

        // Ground triggers, each at its own x: dust (-13), internal land (-7.5), land (0, above), snow (5).
        GameObject dust = Trigger("DustTrigger", -13f, 3f);
        Build.Add<DustTrigger>(dust, "Land", Ps("Dust", dust.transform));
        Build.Add<InternalLand>(Trigger("InternalLand", -7.5f, 3f));
        GameObject snow = Trigger("Snow", 5f, 3f);
        snowEffects = Build.Add<SnowEffects>(snow, "snowJump", Ps("SnowJump", snow.transform), "snowLand", Ps("SnowLand", snow.transform),
            "Land", Ps("SnowLandDust", snow.transform), "snowcols", snow.GetComponent<Collider2D>());

        GameObject lf = Canvas("LevelFadeIn", null);
        var fadeIn = Build.Add<mainLevelFadeIn>(lf, "img", Ui("White", lf.transform).GetComponent<Image>());
        // The intro sets ftype to the enum value 1. The enum type is taken from the field's
        // current boxed value.
        if (!mainLevel) Build.Set(fadeIn, "ftype", System.Enum.ToObject(Build.Get<object>(fadeIn, "ftype").GetType(), 1));
    }

    // The fade overlay is the canvas's own graphic (its CanvasRenderer is the one the door flights set).
    static FadeCanvas FadeCanvasObject()
    {
        GameObject fade = Canvas("FadeCanvas", null);
        // The overlay and the raycaster live on the canvas object itself.
        return Build.Add<FadeCanvas>(fade, "overlay", fade.AddComponent<Image>(), "gr", fade.AddComponent<GraphicRaycaster>());
    }

    /// The pause menu, its Resume and Quit close buttons wired.
    static PauseMenu PauseMenuCanvas()
    {
        GameObject pm = Canvas("PauseMenu", null);
        var gr = pm.AddComponent<GraphicRaycaster>();
        // The raycaster starts off, as does the backdrop below.
        gr.enabled = false;
        GameObject backDrop = Ui("BackDrop", pm.transform);
        var selections = new Graphic[3];
        string[] items = { "Resume", "Controls", "Quit" };
        // Item texts are 40 apart, at y 0, -40 and -80.
        for (int i = 0; i < 3; i++) selections[i] = Build.Add<Text>(Build.Go(items[i] + " Text", new Vector3(0f, -40f * i), backDrop.transform));
        GameObject resume = Ui("Resume", backDrop.transform, false), quit = Ui("Quit", backDrop.transform, false);
        var menu = Build.Add<PauseMenu>(pm, "selections", selections, "gr", gr, "BackDrop", backDrop.GetComponent<Image>(),
            "remainders", new Graphic[] { Ui("Paused", backDrop.transform, false).GetComponent<Image>() },
            "CloseMenuButtons", new[] { resume, quit }, "grMuted", Ui("Muted", backDrop.transform, false).GetComponent<Image>(),
            "grUnMuted", Ui("UnMuted", backDrop.transform, false).GetComponent<Image>());
        // Deactivated only after PauseMenu is added. Resume and Quit are inactive themselves too,
        // so their clicks answer only while both the backdrop and the button are active.
        backDrop.SetActive(false);
        Game.Click("Resume", resume.AddComponent<Button>(), menu.UnPause);
        Game.Click("Quit", quit.AddComponent<Button>(), menu.Quit);
        return menu;
    }

    static NPCTextBoxCanvas NpcCanvas()
    {
        GameObject npc = Canvas("NPCTextBoxCanvas", null);
        return Build.Add<NPCTextBoxCanvas>(npc, "images", new[] { Clear(Ui("Box", npc.transform)) }, "overkey", Label("OverKey", npc.transform, ""),
            "enter", Label("Text", npc.transform, ""));
    }

    static AudioSource[] Sounds(GameObject go, int n)
    {
        var s = new AudioSource[n];
        // Every source gets its own 0.5 s clip.
        for (int i = 0; i < n; i++) (s[i] = go.AddComponent<AudioSource>()).clip = Build.Clip(0.5f);
        return s;
    }

    static ParticleSystem Ps(string name, Transform parent) { return Build.Add<ParticleSystem>(Build.Go(name, Vector3.zero, parent)); }

    static GameObject Canvas(string name, Transform parent)
    {
        GameObject go = Build.Go(name, Vector3.zero, parent, "UI");
        go.AddComponent<Canvas>();
        return go;
    }

    static GameObject Ui(string name, Transform parent, bool active = true, Vector3 pos = default(Vector3))
    {
        GameObject go = Build.Go(name, pos, parent, "UI");
        go.AddComponent<Image>();
        go.SetActive(active);
        return go;
    }

    static Image Clear(GameObject go)
    {
        Image img = go.GetComponent<Image>();
        // Needs an Image on go, as Ui adds one.
        img.color = new Color(1f, 1f, 1f, 0f);
        return img;
    }

    static Text Label(string name, Transform parent, string text)
    {
        Text t = Build.Add<Text>(Build.Go(name, Vector3.zero, parent, "UI"));
        t.text = text;
        // Black at alpha 0, which Prompt treats as hidden.
        t.color = new Color(0f, 0f, 0f, 0f);
        return t;
    }

    /// A strip of trigger along the floor, x centre and width given, overlapping the player's collider.
    static GameObject Trigger(string name, float x, float width)
    {
        // The strip is 1 high and centred on the floor top (y -0.5..0.5), so a player standing on
        // the floor (box y 0..1.6) overlaps it.
        GameObject go = Build.Go(name, new Vector3(x, 0f, 0f));
        var box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, 1f);
        box.isTrigger = true;
        return go;
    }
}
