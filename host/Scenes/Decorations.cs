// MainLevel's decorations and debug tools, at x -60..-15: a flock of birds, a bug, clouds, a scrolling
// waterfall, a portal, a gong, Tiled tiles, a mirror zone, pixel-perfect camera, a bounded object, the
// enter prompt's button frames, the cheats and the edge collider tool.
// No ImportBehaviour: the code says none may be left in a scene after importing (it logs an error each frame).
using UnityEngine;
using UnityEngine.UI;
using Tiled2Unity;
using UnityStandardAssets.ImageEffects;

public static partial class Scenes
{
    internal static BirdGroup birdGroup;
    internal static BugMovement bugMovement;
    internal static GameObject cheats;

    static partial void Decorations()
    {
        // Birds: the group first (its Start sizes the arrays the birds' Starts register in); three on the
        // ground at x -20..-21.2, one on a branch; landing points up on the cliff to the left.
        GameObject flock = Build.Go("BirdGroup", new Vector3(-20f, 0f, 0f));
        var landing = new Transform[4];
        for (int i = 0; i < 4; i++) landing[i] = Build.Go("Landing " + (i + 1), new Vector3(-36f - i, 6f + (i % 2) * 0.5f, 0f)).transform;
        LandingCluster lc = Build.Add<LandingCluster>(Build.Go("LandingCluster", new Vector3(-37f, 6f, 0f)), "landingPositions", landing);
        var chirps = new AudioClip[28];
        for (int i = 0; i < chirps.Length; i++) chirps[i] = Build.Clip(0.3f);
        var birds = new BirdScatter[4];
        Vector3[] perches = { new Vector3(0f, 0.25f), new Vector3(-0.6f, 0.25f), new Vector3(-1.2f, 0.25f), new Vector3(-3f, 3f) };
        birdGroup = Build.Add<BirdGroup>(flock, "birds", birds, "BirdGroupSpeed", 8f, "lc", lc);
        for (int i = 0; i < 4; i++)
        {
            GameObject bird = Build.Go("Bird " + (i + 1), perches[i], flock.transform);
            bird.AddComponent<SpriteRenderer>();
            bird.AddComponent<Animator>();
            var box = bird.AddComponent<BoxCollider2D>();
            box.size = new Vector2(0.4f, 0.4f);
            box.isTrigger = true;
            birds[i] = Build.Add<BirdScatter>(bird, "myBirdGroup", birdGroup, "AudioSources", Sounds(bird, 2), "variationClips", chirps);
        }

        // The bug walks a rock: four corners, hops at one unit a second.
        var corners = new Transform[4];
        Vector3[] cp = { new Vector3(-45f, 0.1f), new Vector3(-43f, 0.1f), new Vector3(-43f, 1.5f), new Vector3(-45f, 1.5f) };
        for (int i = 0; i < 4; i++) corners[i] = Build.Go("Bug Point " + (i + 1), cp[i]).transform;
        GameObject bug = Build.Go("Bug", cp[0]);
        bug.AddComponent<SpriteRenderer>();
        bugMovement = Build.Add<BugMovement>(Build.Go("BugMovement", new Vector3(-44f, 0f, 0f)), "BugPositions", corners, "bug", bug.transform,
            "anim", bug.AddComponent<Animator>(), "bugSpeed", 1f);

        MeshRenderer sky = Mesh("Clouds", new Vector3(-40f, 14f, 10f)), fall = Mesh("Waterfall", new Vector3(-50f, 3f, 1f));
        Build.Add<Clouds>(sky.gameObject, "speed", 0.25f, "ren", sky);
        Build.Add<UVScroll>(fall.gameObject, "ren", fall, "speed", 0.5f);

        GameObject portal = Build.Go("Portal", new Vector3(-25f, 4f, 0f));
        GameObject portalCam = Build.Go("PortalCam", new Vector3(0f, 0f, -10f), portal.transform);
        portalCam.AddComponent<Camera>();
        Build.Add<PortalSpin>(portal, "t", portalCam.AddComponent<Twirl>(), "warpSpeed", 60f);

        GameObject gong = Build.Go("Gong", new Vector3(-33f, 2f, 0f));
        Build.Add<GongChoice>(gong, "AudioSources", Sounds(gong, 1), "GongClips", new[] { Build.Clip(4f), Build.Clip(4f), Build.Clip(4f) });

        Build.Add<TileAnimator>(Mesh("Torch Tile", new Vector3(-28f, 2f, 0f)).gameObject, "StartTime", 0.5f, "Duration", 0.5f, "TotalAnimationTime", 2f);
        Build.Add<TiledInitialShaderProperties>(Mesh("Mist Tile", new Vector3(-29f, 2f, 0f)).gameObject, "InitialOpacity", 0.4f);

        // The mirror: a zone the player walks into; its camera and quad are off until then.
        GameObject mirror = Build.Go("ReflectionGrid", new Vector3(-31f, 1f, 0f));
        var zone = mirror.AddComponent<BoxCollider2D>();
        zone.size = new Vector2(3f, 2f);
        zone.isTrigger = true;
        var mirrorCam = Build.Add<Camera>(Build.Go("ReflectionCam", new Vector3(0f, 0f, -10f), mirror.transform));
        mirrorCam.enabled = false;
        GameObject quad = Mesh("Mirror Quad", new Vector3(0f, 2f, 0.5f), mirror.transform).gameObject;
        quad.SetActive(false);
        Build.Add<ReflectionGrid>(mirror, "reflectionCams", mirrorCam, "projection", quad);

        Build.Add<pixelPerfect>(mainCamera, "PIXELS_TO_UNITS", 30);
        Build.Add<bounds>(Build.Go("Lantern", new Vector3(-38f, 3f, 0f)), "Bounds", true, "minCameraPos", new Vector3(-60f, 0f, 0f),
            "maxCamersPos", new Vector3(-15f, 20f, 0f));

        // The enter prompt's button: controller frames 0, 1, keyboard frames 2, 3.
        Image prompt = Build.Get<Image[]>(enterCanvas, "images")[0];
        Build.Add<EnterButtonController>(prompt.gameObject, "buttonSprites", new[] { Build.Sprite(), Build.Sprite(), Build.Sprite(), Build.Sprite() },
            "button", prompt);

        cheats = Build.Go("Cheats");
        cheats.AddComponent<Cheats>();
        Build.Add<GAMESSHOW>(Build.Go("GAMESSHOW"), "Cheats", cheats);

        GameObject edge = Build.Go("Rock Edge", new Vector3(-57f, 0f, 0f), null, "Ground");
        Build.Add<AnalPolyPoints>(edge, "points", new[] { new Vector2(-2f, 0f), new Vector2(0f, 0.5f), new Vector2(2f, 0f) },
            "poly", edge.AddComponent<EdgeCollider2D>());
    }

    static MeshRenderer Mesh(string name, Vector3 pos, Transform parent = null)
    {
        return Build.Go(name, pos, parent).AddComponent<MeshRenderer>();
    }
}
