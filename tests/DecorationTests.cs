/*
 * Tests that the main level's decorations and cheat tools behave over time. Each test builds the
 * level with World.InMainLevel, then drives it by passing script steps to w.Do or by calling
 * Engine.Step frame by frame. It reads private fields through Build.Get and compares positions,
 * colours, sprites and log lines. QualitySettings is static and shared, so the test that lowers it
 * restores it.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Tiled2Unity;
using UnityStandardAssets.ImageEffects;
using Xunit;
using Object = UnityEngine.Object;

public class DecorationTests
{
    static int Hash(string name) { return Animator.StringToHash(name); }
    /// <summary>
    /// Finds the first transform anywhere whose name matches exactly; with no match Array.Find
    /// returns null and the .gameObject access throws, failing the test.
    /// </summary>
    static GameObject Go(string name) { return Array.Find(Object.FindObjectsOfType<Transform>(), t => t.name == name).gameObject; }
    static T Find<T>(string name) where T : Component { return Go(name).GetComponent<T>(); }

    [Fact]
    public void BirdsScatterReturnAndCountIdleAndSquawkLoops()
    {
        var w = World.InMainLevel();
        BirdScatter[] birds = Build.Get<BirdScatter[]>(Scenes.birdGroup, "birds");
        Transform[] landing = Build.Get<Transform[]>(Object.FindObjectOfType<LandingCluster>(), "landingPositions");
        // The fourth bird's perch is recorded before any scattering, so its return can be checked
        // by exact equality later.
        Vector3 perch = birds[3].transform.position;
        World.Teleport(-18f);
        w.Do("hold left", "wait 0.6", "release left", "wait 3.5"); // three walked into; the fourth follows
        // Each bird must sit within 0.2 units of the landing spot with the same index, so birds
        // and landing positions pair up by index.
        for (int i = 0; i < 4; i++) Assert.True(Vector3.Distance(landing[i].position, birds[i].transform.position) < 0.2f); // within a step
        World.Teleport(-10f);
        w.Do("wait 8");
        Assert.True(Vector3.Distance(landing[3].position, birds[3].transform.position) < 0.2f); // still the quiet time
        w.Do("wait 5");
        Assert.Equal(perch, birds[3].transform.position);
        Assert.True(birds[0].GetComponent<Collider2D>().enabled);
        World.Teleport(-20f);
        w.Do("wait 0.5");
        // Walking back into the flock must move the first bird again, so the collider checked
        // above still triggers a scatter after the return.
        Assert.NotEqual(-20f, birds[0].transform.position.x); // scattered again

        Animator anim = birds[0].GetComponent<Animator>();
        var idle = ScriptableObject.CreateInstance<BirdBehIdle>();
        var squawk = ScriptableObject.CreateInstance<BirdBeh>();
        // Two passes check that the idle and squawk counts are drawn afresh and reset, not used
        // once.
        for (int run = 0; run < 2; run++)
        {
            // idleCalcs picks the number of idle loops; the assertion below bounds it to 10
            // through 19.
            ScriptableObject.CreateInstance<idleCalcs>().OnStateEnter(anim, default(AnimatorStateInfo), 0);
            int loops = anim.GetInteger(Hash("IdleLoops")), n = 0;
            Assert.InRange(loops, 10, 19);
            // Each enter/exit pair stands for one idle loop, and IsSquaak must turn on after
            // exactly the drawn count, e.g. 12 loops means 12 pairs.
            for (; !anim.GetBool(Hash("IsSquaak")); n++) { idle.OnStateEnter(anim, default(AnimatorStateInfo), 0); idle.OnStateExit(anim, default(AnimatorStateInfo), 0); }
            Assert.Equal(loops, n);
            ScriptableObject.CreateInstance<behSqauCalc>().OnStateEnter(anim, default(AnimatorStateInfo), 0);
            int max = anim.GetInteger(Hash("Squaks"));
            Assert.InRange(max, 0, 5);
            for (n = 0; anim.GetBool(Hash("IsSquaak")); n++) { squawk.OnStateEnter(anim, default(AnimatorStateInfo), 0); squawk.OnStateExit(anim, default(AnimatorStateInfo), 0); }
            // At least one squawk plays even when the drawn count is zero: a count of 0 gives one
            // pair, a count of 3 gives three.
            Assert.Equal(Math.Max(1, max), n);
        }
    }

    [Fact]
    public void OnePressWalksTheBugRoundItsWholePath()
    {
        var w = World.InMainLevel();
        Transform bug = Build.Get<Transform>(Scenes.bugMovement, "bug");
        Transform[] corners = Build.Get<Transform[]>(Scenes.bugMovement, "BugPositions");
        var visited = new bool[corners.Length];
        float step = 0f;
        Vector2 last = bug.position;
        w.Do("gui l2");
        for (int i = 0; i < 60 * 9; i++) // once round the 6.8-unit path at one unit a second
        {
            Engine.Step();
            // Tracks the largest move between two frames, which stays small only if each segment
            // hands over without a jump.
            step = Math.Max(step, Vector2.Distance(last, bug.position));
            last = bug.position;
            // A corner counts as visited once the bug comes within 0.05 units of it at any frame.
            for (int k = 0; k < corners.Length; k++) visited[k] |= Vector2.Distance(corners[k].position, bug.position) < 0.05f;
        }
        Assert.All(visited, Assert.True);
        Assert.True(step < 0.08f); // each hop ends where the next starts: no jump at a segment's end
        Assert.True(bug.GetComponent<Animator>().GetBool(Hash("Moving")));
    }

    [Fact]
    public void ScrollingSpinningFlickeringAndRealTimeDecorations()
    {
        var w = World.InMainLevel();
        Material sky = Find<MeshRenderer>("Clouds").material, fall = Find<MeshRenderer>("Waterfall").material;
        Twirl twirl = Object.FindObjectOfType<Twirl>();
        MeshRenderer torch = Find<MeshRenderer>("Torch Tile");
        float lastSky = 0f, lastFall = 0f, lastAngle = 0f, maxAngle = 0f;
        bool skyWrapped = false, fallWrapped = false, swungBack = false;
        int shown = 0, toggles = 0;
        bool was = torch.enabled;
        for (int i = 0; i < 480; i++)
        {
            Engine.Step();
            float s = sky.GetTextureOffset("_MainTex").x, f = fall.GetTextureOffset("_MainTex").x;
            // A drop in the texture offset shows it wrapped back toward zero rather than growing
            // without bound.
            skyWrapped |= s < lastSky;
            fallWrapped |= f < lastFall;
            // The offsets are held within one texture width, with a small margin.
            Assert.True(s <= 1.01f && f <= 1.01f);
            // A swing back counts only after the angle has reached 180, so the twirl must turn a
            // half circle, and then no more than 182 per the assertion below, before reversing.
            swungBack |= maxAngle >= 180f && twirl.angle < lastAngle;
            maxAngle = Math.Max(maxAngle, twirl.angle);
            lastSky = s; lastFall = f; lastAngle = twirl.angle;
            if (torch.enabled) shown++;
            if (torch.enabled != was) toggles++;
            was = torch.enabled;
        }
        Assert.True(skyWrapped && fallWrapped && swungBack && maxAngle < 182f);
        Assert.InRange(shown, 100, 140); // a quarter of each 2 s cycle
        // Roughly 120 lit frames out of 480 means four on-off cycles, each giving two changes of
        // state.
        Assert.InRange(toggles, 7, 8);

        // The gong sounds every 10 s of real time, the prompt's keyboard frames every 0.5 s, paused or not.
        AudioSource gong = Find<AudioSource>("Gong");
        Image prompt = Build.Get<Image[]>(EnterCanvas._EC, "images")[0];
        Sprite[] frames = Build.Get<Sprite[]>(prompt.GetComponent<EnterButtonController>(), "buttonSprites");
        Assert.False(gong.isPlaying);
        w.Do("menu", "wait 1.6");
        // The menu stops scaled time, so the gong playing and the sprite change below must come
        // from real time.
        Assert.Equal("0", World.Value(w.State, "timeScale"));
        Assert.True(gong.isPlaying);
        Sprite a = prompt.sprite;
        w.Do("wait 0.5");
        // The prompt alternates between frames 2 and 3, and either may be showing when the wait
        // starts.
        Assert.True(a == frames[2] && prompt.sprite == frames[3] || a == frames[3] && prompt.sprite == frames[2]);
    }

    [Fact]
    public void MirrorCameraBoundsTilesImportLogAndSpriteFrames()
    {
        var w = World.InMainLevel();
        Assert.Equal(4.5f, Camera.main.orthographicSize); // half of 270 px at 30 px a unit on a 16:9 screen
        Assert.Equal(0.4f, Find<MeshRenderer>("Mist Tile").material.GetColor("_Color").a);
        Transform lantern = Go("Lantern").transform;
        lantern.position = new Vector3(-100f, 50f, 3f);
        w.Do("wait 0.1");
        // Moved far outside, the lantern is pulled back to its bounds, and its depth is set to
        // zero as well.
        Assert.Equal(new Vector3(-60f, 20f, 0f), lantern.position);

        Camera mirrorCam = Find<Camera>("ReflectionCam");
        GameObject quad = Build.Get<GameObject>(Object.FindObjectOfType<ReflectionGrid>(), "projection");
        // Standing near the mirror switches on both the reflection camera and its projection quad;
        // walking away switches both off.
        World.Teleport(-31f);
        w.Do("wait 0.1");
        Assert.True(mirrorCam.enabled && quad.activeSelf);
        World.Teleport(-10f);
        w.Do("wait 0.1");
        Assert.False(mirrorCam.enabled || quad.activeSelf);
        // At quality level 0 a newly made reflection grid disables its collider; the finally block
        // puts level 1 back for the other tests.
        QualitySettings.SetQualityLevel(0);
        try
        {
            GameObject low = Object.Instantiate(Go("ReflectionGrid"));
            w.Do("wait 0.1");
            Assert.False(low.GetComponent<Collider2D>().enabled);
        }
        finally { QualitySettings.SetQualityLevel(1); }

        new GameObject("Tileset").AddComponent<ImportBehaviour>().ImportName = "cave";
        w.Do("wait 0.05");
        // The import component left in the scene must have logged its error three times within the
        // short wait.
        Assert.Equal(3, Engine.Logs.FindAll(l => l.StartsWith("Error: ImportBehaviour cave left in scene")).Count);

        // SpriteAnimation, as a caller drives it: 10 frames a second, stop on frame 2, then run backwards.
        Sprite[] sprites = { Build.Sprite(), Build.Sprite(), Build.Sprite(), Build.Sprite() };
        var img = new GameObject("Anim").AddComponent<Image>();
        var ani = new SpriteAnimation(img, 10, sprites);
        ani.StopOnFrame(2);
        Func<int, System.Collections.Generic.List<int>> run = n =>
        {
            var seen = new System.Collections.Generic.List<int>();
            // Records a sprite index only when it differs from the last, so the list shows the
            // order of distinct frames.
            for (int i = 0; i < n; i++) { Engine.Step(); ani.Animate(); int k = Array.IndexOf(sprites, img.sprite); if (seen.Count == 0 || seen[seen.Count - 1] != k) seen.Add(k); }
            return seen;
        };
        Assert.Equal(new[] { 0 }, run(4)); // not yet a tenth of a second
        // After 56 more frames the animation has stepped through frames 1 and 2 and stopped on 2.
        Assert.Equal(new[] { 0, 1, 2 }, run(56));
        Assert.True(ani.isAnimationStopped());
        ani.reverseAnimation(true);
        ani.ContinueAnimation();
        Assert.Equal(new[] { 2, 3, 2, 1, 0 }, run(60)); // frame zero shown, then it stops
        Assert.True(ani.isAnimationStopped());
        ani.reverseAnimation(false);
        ani.ContinueAnimation();
        Assert.Equal(new[] { 0, 3, 2, 1, 0, 3 }, run(60).GetRange(0, 6)); // round again after frame zero
    }

    [Fact]
    public void CheatsRestartToggleAndPolyPoints()
    {
        var w = World.InMainLevel();
        Transform player = PlayerInfo._PI.transform;
        w.Do("gui Discover All Arches", "gui Map", "wait 2");
        Assert.Equal("Map", World.Value(w.State, "state"));
        w.Do("click Arch 4", "wait 7"); // any arch may be teleported to
        // Arch 4 lies at x = 75, and the player must land there to two decimal places.
        Assert.Equal(75f, player.position.x, 2);
        w.Do("gui Collect All Tablets", "gui Place All Tablets", "wait 0.1");
        Assert.All(TabletManager._tm.tabletsByPos, Assert.True);
        Assert.True(DoorMasterControl._DMC.allTabletsPlaced);
        // Every tablet sprite on the door is set fully white once all are placed.
        Assert.All(Build.Get<SpriteRenderer[]>(DoorMasterControl._DMC, "tablets"), t => Assert.Equal(Color.white, t.color));
        w.Do("gui Teleport To Big Door", "wait 0.1");
        Assert.Equal(270f, player.position.x, 2);

        EdgeCollider2D edge = Object.FindObjectOfType<EdgeCollider2D>();
        w.Do("gui Update Poly Points");
        // The poly-points cheat copies its stored points into the edge collider unchanged.
        Assert.Equal(Build.Get<Vector2[]>(Object.FindObjectOfType<AnalPolyPoints>(), "points"), edge.points);

        w.Do("gui Disable");
        // Disable hides the cheat menu, and F6 brings it back.
        Assert.False(Scenes.cheats.activeSelf);
        w.Do("key F6");
        Assert.True(Scenes.cheats.activeSelf);
        GameObject door = Build.Get<GameObject>(DoorMasterControl._DMC, "BigDoor");
        Vector3 open = Build.Get<Transform>(DoorMasterControl._DMC, "bigDoorEndPos").position;
        w.Do("gui Open bigDoor", "wait 10.5");
        Assert.True(Vector3.Distance(open, door.transform.position) < 0.1f);

        Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("Player"), LayerMask.NameToLayer("Ground")); // as a door flight leaves it
        w.Do("key F5", "wait 0.1");
        Assert.Equal("MainMenu", World.Value(w.State, "scene"));
        // Restarting with F5 restores the player-ground collision that the line above turned off.
        Assert.False(Physics2D.GetIgnoreLayerCollision(LayerMask.NameToLayer("Player"), LayerMask.NameToLayer("Ground")));
        w.Do("click New Game", "wait 4.5"); // the input object kept from MainLevel, and the intro's own
        Assert.Single(Object.FindObjectsOfType<PlayerInputs>());
    }
}
