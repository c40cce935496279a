// MainLevel's lifts and movers (x 130..230): a cable lift with its pads and call buttons (x 140), a vacuum
// lift (button x 155, pad x 160, top x 166 y 10), a flying totem (x 176), water (x 190..198), a bubble jet
// (x 204), a speed jet (x 212) and the shack door (x 222); and the door's scene, Scenes.DoorScene.
using System;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
    static partial void Lifts()
    {
        // The cable lift: the cable hangs from y 12 and its bottom end carries the cage, at y 0 (scale 12) or y 8 (scale 4).
        GameObject cable = Build.Go("Cable", new Vector3(140f, 12f, 0f));
        cable.transform.localScale = new Vector3(1f, 12f, 1f);
        Transform cableBottom = Build.Go("CableBottom", new Vector3(0f, -1f, 0f), cable.transform).transform;
        GameObject cage = Build.Go("Cage", new Vector3(140f, 0f, 0f));
        Solid("CageFloor", new Vector3(0f, -0.25f, 0f), new Vector2(2f, 0.5f), cage.transform, "Ground");
        GameObject seat = Build.Go("PlayerSeatedPos", Vector3.zero, cage.transform);
        Solid("LiftTop", new Vector3(146f, 7.75f, 0f), new Vector2(10f, 0.5f), null, "Ground");
        BoxCollider2D noPlayer = Solid("NoPlayerZone", new Vector3(140f, 1f, 0f), new Vector2(2f, 2f), null, null);
        // The gates come before the lift: a lift loaded from the save forces them in its Start, after theirs has read their places.
        GameObject gates = Build.Go("Gates");
        GateController top = Build.Add<GateController>(Build.Go("GateTop", new Vector3(141f, 8.5f, 0f), gates.transform), "AudioSources", Sounds(gates, 2));
        GateController bottom = Build.Add<GateController>(Build.Go("GateBottom", new Vector3(141f, 0.5f, 0f), gates.transform), "AudioSources", Sounds(gates, 2),
            "gate", Nested(typeof(GateController), "gateType", 1));
        GameObject liftGo = Build.Go("Lift", new Vector3(140f, 0f, 0f));
        LiftController lift = Build.Add<LiftController>(liftGo, "CableBottom", cableBottom, "Cable", cable, "Cage", cage,
            "Cog", Build.Go("Cog", new Vector3(140f, 12.5f, 0f)), "NoPlayerZone", noPlayer, "liftSpeed", 8f, "cableMinYScale", 4f,
            "cableMaxYScale", 12f, "liftNumber", 0, "PlayerSeatedPos", seat, "GCTop", top, "GCBottom", bottom, "AudioSources", Sounds(liftGo, 1));
        Build.Set(top, "lc", lift);
        Build.Set(bottom, "lc", lift);
        // The Exit pad is made first, so a player dropped into both pads at once answers the Enter pad.
        GameObject exitPad = Zone("ExitPad", new Vector3(0f, 1f, 0f), new Vector2(3f, 2f), cage.transform);
        GameObject enterPad = Zone("EnterPad", new Vector3(0f, 1f, 0f), new Vector2(1f, 2f), cage.transform);
        Build.Add<Pads>(exitPad, "myPad", Nested(typeof(Pads), "padTypes", 1), "lc", lift, "linkedPad", enterPad.GetComponent<BoxCollider2D>(),
            "boxPos", Build.Go("BoxPos", new Vector3(0f, 2f, 0f), exitPad.transform).transform, "AudioSources", Sounds(exitPad, 2));
        Build.Add<Pads>(enterPad, "lc", lift, "boxPos", Build.Go("BoxPos", new Vector3(0f, 2f, 0f), enterPad.transform).transform,
            "AudioSources", Sounds(enterPad, 2));
        CallButton("CallLiftDown", new Vector3(136.5f, 0f, 0f), 0, lift);
        CallButton("CallLiftUp", new Vector3(144f, 8f, 0f), 1, lift);

        // The vacuum lift: its button lights a glow line to the pad, which carries the player up onto a ledge.
        VacLift vac = Build.Add<VacLift>(Build.Go("VacLift", new Vector3(160f, 5f, 0f)), "liftSpeed", 4f);
        GameObject vb = Trigger("VacButton", 155f, 1.5f);
        var glow = new SpriteRenderer[3];
        for (int i = 0; i < glow.Length; i++) glow[i] = Build.Add<SpriteRenderer>(Build.Go("Glow " + i, new Vector3(1.5f + 1.5f * i, 0f, 0f), vb.transform));
        Build.Add<VacButton>(vb, "vacLift", vac, "ButtonEnableSprites", Build.Add<SpriteRenderer>(Build.Go("ButtonEnable", Vector3.zero, vb.transform)),
            "offPanel", Build.Add<SpriteRenderer>(Build.Go("OffPanel", Vector3.zero, vb.transform)),
            "sr", Build.Add<SpriteRenderer>(Build.Go("Button", Vector3.zero, vb.transform)),
            "ButtonEnableFrames", new[] { Build.Sprite(), Build.Sprite(), Build.Sprite() }, "GlowSprits", glow,
            "buttonInfoPos", Build.Go("InfoPos", new Vector3(0f, 2.5f, 0f), vb.transform).transform, "vacuumLiftNumber", 0, "AudioSources", Sounds(vb, 3));
        Solid("VacTop", new Vector3(166f, 9.75f, 0f), new Vector2(4f, 0.5f), null, "Ground");
        GameObject vp = Trigger("VacPad", 160f, 1.5f);
        Build.Add<VacPads>(vp, "vac", vac, "textBoxPos", Build.Go("TextPos", new Vector3(0f, 2.5f, 0f), vp.transform).transform,
            "Destination", Build.Go("VacDestination", new Vector3(166f, 10f, 0f)).transform, "AudioSources", Sounds(vp, 1));

        // The flying totem: its zone is a circle round (177, 2) at the player's depth.
        GameObject totem = Build.Go("Totem", new Vector3(176f, 1f, 0f));
        var tpc = Build.Add<TotemParticleController>(totem, "totemTarget", Build.Go("TotemTarget", Vector3.zero, totem.transform).transform,
            "jet", Ps("TotemJet", totem.transform), "bubble", Ps("TotemBubble", totem.transform));
        GameObject zone = Build.Go("FlyTotemZone", new Vector3(177f, 2f, -1.5f));
        var circle = zone.AddComponent<CircleCollider2D>();
        circle.radius = 4f;
        circle.isTrigger = true;
        var ftz = Build.Add<FlyTotemZone>(zone, "flightZone", circle, "tot", tpc, "AudioSources", Sounds(zone, 2));
        GameObject ft = Trigger("FlyTotem", 176f, 1.5f);
        Build.Add<FlyTotem>(ft, "activation", ft.GetComponent<BoxCollider2D>(), "ftz", ftz,
            "msgBox", Build.Go("MsgBox", new Vector3(0f, 2.5f, 0f), ft.transform).transform, "AudioSources", Sounds(ft, 1));

        // Water (the normal kind: the splash goes to the volume's top), a bubble jet and a speed jet pushing left.
        Build.Add<WaterEffects>(Zone("Water", new Vector3(194f, 1.5f, 0f), new Vector2(8f, 3f), null));
        Build.Add<BubbleJetEvent>(Build.Go("BubbleJetEvent"));
        GameObject jet = Build.Go("BubbleJet", new Vector3(204f, 0f, 0f));
        GameObject jetZone = Zone("BubbleJetZone", new Vector3(0f, 2.5f, 0f), new Vector2(1.5f, 5f), jet.transform);
        var clips = new AudioClip[9];
        for (int i = 0; i < clips.Length; i++) clips[i] = Build.Clip(0.5f);
        BubbleJet bj = Build.Add<BubbleJet>(jet, "jet", Ps("Bubbles", jet.transform), "col", jetZone.GetComponent<Collider2D>(), "thrust", 45f,
            "AudioSources", Sounds(jet, 1), "variationClips", clips);
        Build.Add<BubbleJetZone>(jetZone, "bub", bj);
        Build.Add<SpeedJet>(Zone("SpeedJet", new Vector3(212f, 1f, 0f), new Vector2(4f, 2f), null), "speedUp", 40f);

        // The shack door: off the Default layer, so its trigger still meets the player while FadeCanvas
        // has Player-Default and Player-Ground collisions off inside.
        GameObject door = Zone("ShackDoor", new Vector3(222f, 0f, 0f), new Vector2(1.5f, 1f), null);
        door.layer = LayerMask.NameToLayer("Ignore Raycast");
        Build.Add<DoorPad>(door, "Msgbox", Build.Go("MsgBox", new Vector3(0f, 2.5f, 0f), door.transform).transform,
            "sceneName", DoorScene, "AudioSources", Sounds(door, 2));
    }

    /// The shack, loaded beside MainLevel round the door: its camera, and a floor and walls on RoomForCam,
    /// the layer the player still meets while his collisions with Ground and Default are off.
    static partial void Shack()
    {
        Build.Go("Shack Camera", new Vector3(222f, 1f, -30f), null, null, "MainCamera").AddComponent<Camera>();
        Solid("ShackFloor", new Vector3(222f, -0.25f, 0f), new Vector2(12f, 0.5f), null, "RoomForCam");
        Solid("ShackWallL", new Vector3(216f, 2f, 0f), new Vector2(0.5f, 4f), null, "RoomForCam");
        Solid("ShackWallR", new Vector3(228f, 2f, 0f), new Vector2(0.5f, 4f), null, "RoomForCam");
    }

    static void CallButton(string kind, Vector3 pos, int button, LiftController lift)
    {
        GameObject go = Zone(kind, pos + new Vector3(0f, 1f, 0f), new Vector2(1.5f, 2f), null);
        Build.Add<CallButtons>(go, "LiftButton", Nested(typeof(CallButtons), "buttons", button), "lc", lift,
            "textBoxPos", Build.Go("TextPos", new Vector3(0f, 2f, 0f), go.transform).transform, "AudioSources", Sounds(go, 1));
    }

    static BoxCollider2D Solid(string name, Vector3 pos, Vector2 size, Transform parent, string layer)
    {
        var box = Build.Go(name, pos, parent, layer).AddComponent<BoxCollider2D>();
        box.size = size;
        return box;
    }

    static GameObject Zone(string name, Vector3 pos, Vector2 size, Transform parent)
    {
        BoxCollider2D box = Solid(name, pos, size, parent, null);
        box.isTrigger = true;
        return box.gameObject;
    }

    /// A value of a class's private enum field (the inspector's dropdown).
    static object Nested(Type owner, string enumName, int value)
    {
        return Enum.ToObject(owner.GetNestedType(enumName, BindingFlags.NonPublic), value);
    }
}
