// The ending: MainLevel's statues, big door and NPC (x 240..300), the FinalLevel scene and the Credits scene.
// MainLevel: two ground statues with their lifts (L x 250, R x 290, pads at 256 and 284 ride up to the ledge at y 12),
//   the middle statue on that ledge (x 270, disabled until the lifts run), the big door and EndDoorPad at x 270, an NPC at x 242.
// FinalLevel sits where the player comes out of the big door (x 270): small platform x 280 (up to y 5), ledge to x 310,
//   large platform x 305 (y 5 to 13), upper ledge with the deity at x 330, an NPC at x 292 on the first ledge.
using System;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public static partial class Scenes
{
    static partial void Statues()
    {
        BuddaStatues left = Statue("Statue L", 250f, 0f, 0, StatueLift("Statue Lift L", 256f, 267f));
        BuddaStatues right = Statue("Statue R", 290f, 0f, 1, StatueLift("Statue Lift R", 284f, 273f));
        Build.Go("Statue Ledge", new Vector3(270f, 11.5f, 0f), null, "Ground").AddComponent<BoxCollider2D>().size = new Vector2(12f, 1f);
        BuddaStatues middle = Statue("Statue Middle", 270f, 12f, 2, null);
        middle.enabled = false;

        // The core's door placeholders start unlit: the central tablets and lights fade in, the white inside grows from 0.
        foreach (SpriteRenderer sr in Build.Get<SpriteRenderer[]>(doorMaster, "centralTablets")) sr.color = new Color(1f, 1f, 1f, 0f);
        Build.Get<SpriteRenderer>(doorMaster, "completeLights").color = new Color(1f, 1f, 1f, 0f);
        Build.Get<Transform>(doorMaster, "whiteInside").localScale = new Vector3(1f, 0f, 1f);
        Build.Set(doorMaster, "Statues", new[] { left, right, middle }, "lifts", new[] { left, right }, "middleStatue", middle,
            "endDustParticals", new[] { Ps("Door Dust L", doorMaster.transform), Ps("Door Dust R", doorMaster.transform) });

        GameObject pad = Build.Go("EndDoorPad", new Vector3(270f, 0f, 0f));
        Zone(pad, 2f, 2f);
        Build.Add<EndDoorPad>(pad, "msgbox", Build.Go("MsgPos", new Vector3(0f, 3f), pad.transform).transform);

        Npc("NPC", new Vector3(242f, 0f, 0f), 0, "The door sleeps until the three are awake.");
    }

    static partial void FinalLevel()
    {
        Build.Go("Ground", new Vector3(330f, -1f, 0f), null, "Ground").AddComponent<BoxCollider2D>().size = new Vector2(140f, 2f);
        Build.Add<Shuffle>(Build.Go("Shuffle"));
        // The scene's own fade, pause menu and inventory: MainLevel's go with it, and the player's code (pausing,
        // quitting, the lifts) reaches them here.
        FadeCanvasObject();
        PauseMenuCanvas();
        GameObject inv = Canvas("CanvasInventory", null);
        var lights = new Image[6];
        for (int i = 0; i < 6; i++) (lights[i] = Ui("Tablet " + (i + 1), inv.transform).GetComponent<Image>()).enabled = false;
        Build.Add<CanvasInventory>(inv, "tabletLightups", lights, "pieces", new GameObject[0], "TabletPieces", new CanvasRenderer[0],
            "archways", new Transform[0], "AudioSources", Sounds(inv, 6));
        NpcCanvas();

        GameObject cam = Build.Go("Final Camera", new Vector3(270f, 1f, -30f));
        Camera c = cam.AddComponent<Camera>();
        Build.Add<Camera2DFollow>(cam, "minCamPos", new Vector3(260f, 1f, -30f), "maxCamPos", new Vector3(400f, 40f, -30f));
        Transform opened = Build.Go("Final Door Opened", new Vector3(268f, 13f, 0f)).transform;
        GameObject door = Build.Go("Final Door", opened.position);
        door.AddComponent<SpriteRenderer>();
        Transform white = Build.Go("White Out", new Vector3(268f, 5f, 0f)).transform;
        white.localScale = new Vector3(1f, 0.931f, 1f);
        GameObject flc = Build.Go("FinalLevelController");
        Build.Add<FinalLevelController>(flc, "finalDoorOpened", opened, "finalDoorClosed", Build.Go("Final Door Closed", new Vector3(268f, 5f, 0f)).transform,
            "FinalDoor", door, "c", c, "whiteOut", white, "AudioSources", Sounds(flc, 1));

        // Small platform: its top (and seat) at the lifter's origin, from the floor up to the first ledge.
        GameObject lifter = Platform("Small Platform", new Vector3(280f, 0f, 0f), 2f);
        var sml = Build.Add<SmallPlatformLifter>(lifter, "TopPos", Build.Go("Small Top", new Vector3(280f, 5f, 0f)).transform,
            "EndPos", Build.Go("Small Bottom", lifter.transform.position).transform, "AudioSources", Sounds(lifter, 1));
        GameObject spc = Build.Go("Small Platform Zone", new Vector3(280f, 0f, 0f));
        Zone(spc, 2f, 2f);
        Build.Add<SmallPlatformController>(spc, "sml", sml, "SeatPos", Build.Go("Seat", Vector3.zero, lifter.transform).transform,
            "msgboxPos", Build.Go("MsgPos", new Vector3(0f, 3f), spc.transform).transform);
        Build.Go("Ledge 1", new Vector3(295.5f, 4.5f, 0f), null, "Ground").AddComponent<BoxCollider2D>().size = new Vector2(29f, 1f);
        Npc("NPC Final", new Vector3(292f, 5f, 0f), 1, "Above, something listens.");

        GameObject big = Platform("Large Platform", new Vector3(305f, 5f, 0f), 3f);
        var lpc = Build.Add<LargePlatformController>(big, "StartT", Build.Go("Large Bottom", big.transform.position).transform,
            "EndT", Build.Go("Large Top", new Vector3(305f, 13f, 0f)).transform, "seatPos", Build.Go("Seat", Vector3.zero, big.transform).transform,
            "AudioSources", Sounds(big, 3));
        GameObject lpb = Build.Go("Large Platform Box", big.transform.position);
        BoxCollider2D zone = Zone(lpb, 2f, 2f);
        Build.Set(lpc, "awakeZone", zone);
        Build.Add<LargePlatformBox>(lpb, "lpc", lpc, "zone", zone, "msg", Build.Go("MsgPos", new Vector3(0f, 3f), lpb.transform).transform);
        Build.Go("Ledge 2", new Vector3(328.25f, 12.5f, 0f), null, "Ground").AddComponent<BoxCollider2D>().size = new Vector2(43.5f, 1f);

        GameObject deity = Build.Go("Deity", new Vector3(330f, 13f, 0f));
        BoxCollider2D dzone = Zone(deity, 3f, 2f);
        Animator anim = deity.AddComponent<Animator>();
        GameObject dc = Canvas("DeityCanvas", null);
        Image fadeIn = Clear(Ui("White Fade In", dc.transform)), quit = Clear(Ui("Fade White In Quit", dc.transform));
        quit.enabled = false;
        var second = Build.Add<Camera>(Build.Go("Second Camera", new Vector3(330f, 15f, -30f)));
        second.enabled = false;
        Build.Add<DeityController>(deity, "anim", anim, "zone", dzone, "Travelpos", Build.Go("Travel", new Vector3(-1f, 0f), deity.transform).transform,
            "msg", Build.Go("MsgPos", new Vector3(0f, 4f), deity.transform).transform, "textbox", Clear(Ui("Text Box", dc.transform)),
            "text", Label("Text", dc.transform, ""), "WhiteFadeIn", fadeIn, "SecondCam", second, "FadeWhiteInQuit", quit,
            "Phrases", new[] { "You carried them all this way.", "The mountain is quiet again.", "Rest now." }, "AudioSources", Sounds(deity, 6));
        GameObject sound = Build.Go("Deity Sound", Vector3.zero, deity.transform);
        Build.Add<DeitySoundAnimation>(sound, "AudioSources", Sounds(sound, 3));
        // Awake, the deity's gesture state ends every few seconds (DeityAnimation picks the next gesture).
        Build.Add<StateHook>(deity, "anim", anim, "when", "WakeUp", "after", 6f, "state", ScriptableObject.CreateInstance<DeityAnimation>(),
            "exit", true, "loop", true);
    }

    static partial void Credits()
    {
        Build.Go("Main Camera", new Vector3(0f, 0f, -10f), null, null, "MainCamera").AddComponent<Camera>();
        var snaps = new AudioMixerSnapshot[14];
        for (int i = 0; i < snaps.Length; i++) snaps[i] = new AudioMixerSnapshot();
        Build.Add<SnapShotManager>(Build.Go("SnapShotManager"), "snapshots", snaps);
        GameObject roll = Build.Go("Credits");
        Animator anim = roll.AddComponent<Animator>();
        Build.Add<CreditInputReader>(roll, "anim", anim);
        // The roll reaches its wait state after 15 s; once CreditsOver is set the last state runs 3 s and exits.
        Build.Add<StateHook>(roll, "anim", anim, "after", 15f, "state", ScriptableObject.CreateInstance<bevWaitFroInput>());
        Build.Add<StateHook>(roll, "anim", anim, "when", "CreditsOver", "after", 3f, "state", ScriptableObject.CreateInstance<BevFinalQuit>(), "exit", true);
    }

    static BuddaStatues Statue(string name, float x, float y, int number, VacLift lift)
    {
        GameObject go = Build.Go(name, new Vector3(x, y, 0f));
        Zone(go, 2f, 2f);
        var lines = new SpriteRenderer[2];
        for (int i = 0; i < 2; i++)
        {
            lines[i] = Build.Add<SpriteRenderer>(Build.Go("Power Line " + (i + 1), new Vector3(i + 1f, 3f), go.transform));
            lines[i].color = new Color(1f, 1f, 1f, 0f);
        }
        var glowLine = Build.Add<SpriteRenderer>(Build.Go("Lift Line", new Vector3(0f, 2f), go.transform));
        glowLine.color = new Color(1f, 1f, 1f, 0f);
        ParticleSystem glow = Ps("Glow", go.transform);
        glow.SetEmission(false);
        var s = Build.Add<BuddaStatues>(go, "vacLift", lift != null ? lift : go.AddComponent<VacLift>(), "GlowSprits", new[] { glowLine },
            "buddaVaclift", lift != null, "toDoorPowerLines", lines, "msgBoxPos", Build.Go("MsgPos", new Vector3(0f, 3f), go.transform).transform,
            "glowEffect", glow, "vacuumLiftNumber", number, "AudioSources", Sounds(go, 3));
        Build.Set(s, "statueType", Enum.ToObject(Build.Get<object>(s, "statueType").GetType(), lift != null ? 0 : 1));
        return s;
    }

    /// A statue's vacuum lift and its pad, riding up to the middle statue's ledge.
    static VacLift StatueLift(string name, float x, float destX)
    {
        GameObject go = Build.Go(name, new Vector3(x, 0f, 0f));
        Zone(go, 1.5f, 2f);
        var vac = go.AddComponent<VacLift>();
        Build.Add<VacPads>(go, "vac", vac, "textBoxPos", Build.Go("MsgPos", new Vector3(0f, 3f), go.transform).transform,
            "Destination", Build.Go(name + " Top", new Vector3(destX, 12f, 0f)).transform, "AudioSources", Sounds(go, 1));
        return vac;
    }

    static void Npc(string name, Vector3 pos, int number, string says)
    {
        GameObject go = Build.Go(name, pos);
        Zone(go, 2f, 2f);
        Build.Add<NPCBox>(go, "pos", Build.Go("TextPos", new Vector3(0f, 3f), go.transform).transform, "textboxSays", says, "npcNumber", number);
    }

    /// A moving platform whose top surface is at its origin.
    static GameObject Platform(string name, Vector3 pos, float width)
    {
        GameObject go = Build.Go(name, pos);
        GameObject top = Build.Go("Top", Vector3.zero, go.transform, "Ground");
        var box = top.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, 0.5f);
        box.offset = new Vector2(0f, -0.25f);
        return go;
    }

    static BoxCollider2D Zone(GameObject go, float w, float h)
    {
        var box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(w, h);
        box.offset = new Vector2(0f, h / 2f);
        box.isTrigger = true;
        return box;
    }
}

/// Stands in for the Animator state machines (engine assets): once the bool or trigger `when` is set (at once
/// without one), after `after` seconds it calls the state behaviour's OnStateEnter, or OnStateExit with `exit`,
/// where the animation would; `loop` repeats it.
#pragma warning disable CS0649 // set by the scene builders (Build.Add)
sealed class StateHook : MonoBehaviour
{
    Animator anim;
    string when;
    float after, t;
    StateMachineBehaviour state;
    bool exit, loop;

    void Update()
    {
        if (!string.IsNullOrEmpty(when) && !anim.GetBool(Animator.StringToHash(when))) return;
        if ((t += Time.deltaTime) < after) return;
        t = 0f;
        if (exit) state.OnStateExit(anim, default(AnimatorStateInfo), 0);
        else state.OnStateEnter(anim, default(AnimatorStateInfo), 0);
        if (!loop) enabled = false;
    }
}
