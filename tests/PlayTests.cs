/*
 * Plays the intro and the main level through World's commands to check walking, jumping, camera
 * follow, the pause menu, the intro door, and landing effects and sounds. Intro starts a new game
 * from the menu and waits until the intro level has faded in. The helpers look up the player's
 * animator flags, the physics object's audio slots and named particle systems afresh on each call.
 */
using System.IO;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class PlayTests
{
    static World Intro()
    {
        var w = new World();
        w.Do("click New Game", "wait 4.5"); // the menu fade, then the level fade-in
        Assert.Equal("introLevel", World.Value(w.State, "scene"));
        return w;
    }

    static Vector3 Pos { get { return PlayerInfo._PI.transform.position; } }
    static bool Anim(string name) { return PlayerInfo._PI.GetComponent<Animator>().GetBool(Animator.StringToHash(name)); }
    /// <summary>
    /// Slots as the asserts use them: 0 is unmuted while walking and muted when standing, 2 plays
    /// after a landing, and 3 after a snow landing.
    /// </summary>
    static AudioSource Sound(int slot) { return Build.Get<AudioSource[]>(rbPhysics._rb, "AudioSources")[slot]; }
    static bool Playing(object owner, string field) { return Build.Get<ParticleSystem>(owner, field).isPlaying; }

    [Fact]
    public void WalksJumpsOnlyFromGroundAndTheCameraFollows()
    {
        var w = Intro();
        // far is the first parallax background; both starting x values are kept to show that
        // camera and background moved right.
        Transform cam = Camera.main.transform, far = Build.Get<Transform[]>(Object.FindObjectOfType<Parallaxing>(), "backgrounds")[0];
        float camX = cam.position.x, farX = far.position.x;
        w.Do("hold right", "wait 1");
        Assert.True(Pos.x > 4f);
        // After a second of holding right the run speed is exactly 5.
        Assert.Equal(5f, rbPhysics._rb.GetComponent<Rigidbody2D>().velocity.x, 3);
        Assert.True(Anim("Running") && !PlayerInfo._PI.GetComponent<SpriteRenderer>().flipX);
        w.Do("release right", "wait 0.5");
        Assert.False(Anim("Running"));
        Assert.Equal(0f, Pos.y, 2);
        Assert.True(cam.position.x > camX + 2f && far.position.x > farX);

        float x = Pos.x;
        w.Do("jump", "wait 0.2");
        Assert.True(Pos.y > 1f && Anim("Jumping"));
        // The peak stays below 2.05 and the animator shows Falling, so the second jump in the air
        // was ignored.
        w.Do("jump", "wait 0.25"); // in the air: no second jump
        Assert.True(Pos.y < 2.05f && Anim("Falling"));
        w.Do("wait 1");
        Assert.Equal(0f, Pos.y, 2);
        // Jumping in place must not move him sideways.
        Assert.Equal(x, Pos.x, 2);

        // A tap over UI must not jump, while the same tap off UI does.
        EventSystem.pointerOverUI = true;
        w.Do("tap", "wait 0.2");
        Assert.Equal(0f, Pos.y, 2);
        EventSystem.pointerOverUI = false;
        w.Do("tap", "wait 0.2");
        Assert.True(Pos.y > 1f);

        w.Do("wait 1", "hold left", "wait 0.2");
        Assert.True(PlayerInfo._PI.GetComponent<SpriteRenderer>().flipX);
        w.Do("release left");
        // Far to the left at x -78, the camera must stop at x -70 however long it waits.
        World.Teleport(-78f);
        w.Do("wait 4");
        Assert.Equal(-70f, cam.position.x, 2); // held at the clamp
    }

    [Fact]
    public void PauseResumesAndQuitSavesFromMainLevel()
    {
        var w = World.InMainLevel();
        w.Do("menu");
        // Opening the menu sets timeScale to 0 and hides the first on-screen control.
        Assert.Equal("0", World.Value(w.State, "timeScale"));
        GameObject[] controls = Build.Get<GameObject[]>(PlayerInputs._PI, "buttons");
        Assert.False(controls[0].activeSelf);
        Assert.Equal("no button 'Resume' here", w.Do("click Resume")); // still fading in
        w.Do("wait 1");
        // After a second the backdrop is fully opaque and Resume can be clicked.
        Assert.Equal(1f, Build.Get<Graphic>(PauseMenu._PM, "BackDrop").canvasRenderer.GetAlpha());
        w.Do("click Resume", "wait 1");
        Assert.Equal("1", World.Value(w.State, "timeScale"));
        Assert.True(controls[0].activeSelf);

        w.Do("menu", "wait 1", "click Quit", "wait 3");
        Assert.Equal("MainMenu", World.Value(w.State, "scene"));
        // Quit from the main level writes the save file.
        Assert.True(File.Exists(w.SaveFile));
    }

    [Fact]
    public void QuitFromTheIntroDoesNotSave()
    {
        var w = Intro();
        w.Do("menu", "wait 1", "click Quit", "wait 3");
        Assert.Equal("MainMenu", World.Value(w.State, "scene"));
        // The same Quit from the intro must leave no save file.
        Assert.False(File.Exists(w.SaveFile));
    }

    [Fact]
    public void TheIntroDoorFadesIntoMainLevel()
    {
        var w = Intro();
        w.Do("hold right", "wait 1.8", "release right", "wait 0.3");
        Assert.Equal("ENTER", World.Value(w.State, "prompt"));
        w.Do("enter");
        // Right after enter the overlay is white and the intro is still loaded; one second later
        // MainLevel is up.
        Assert.Equal(Color.white, FadeCanvas._FC.GetOverlay().color); // fading out to white
        Assert.Equal("introLevel", World.Value(w.State, "scene"));
        Assert.Equal("MainLevel", World.Value(w.Do("wait 1"), "scene"));
        Assert.DoesNotContain(Engine.Logs, l => l.StartsWith("Exception"));
        w.Do("hold right", "wait 0.5", "release right");
        // Input still works after the load.
        Assert.True(Pos.x > 1f);
    }

    [Fact]
    public void LandingBurstsWalkSoundAndSnow()
    {
        var w = Intro();
        // Snapshot index 13 must be current when the intro starts.
        Assert.Same(Build.Get<AudioMixerSnapshot[]>(SnapShotManager._snap, "snapshots")[13], AudioMixerSnapshot.current);
        Assert.False(Playing(LandEffect._LE, "Land"));
        w.Do("jump", "wait 1");
        Assert.True(Playing(LandEffect._LE, "Land") && Sound(2).isPlaying);
        // The fade-in image's alpha is 0 once the level has faded in.
        Assert.Equal(0f, Object.FindObjectOfType<mainLevelFadeIn>().GetComponentInChildren<Image>().canvasRenderer.GetAlpha()); // faded in
        w.Do("hold right", "wait 0.3");
        Assert.False(Sound(0).mute);
        w.Do("release right", "wait 0.3");
        Assert.True(Sound(0).mute);

        World.Teleport(5f);
        // At x 5 a jump starts snowJump, and landing plays snowLand and audio slot 3.
        w.Do("wait 0.2", "jump", "wait 0.1");
        Assert.True(Playing(SnowEffects._Snow, "snowJump"));
        w.Do("wait 1");
        Assert.True(Playing(SnowEffects._Snow, "snowLand") && Sound(3).isPlaying);

        World.Teleport(-7.5f); // out of the internal land trigger walking, and back in walking
        w.Do("hold right", "wait 0.7", "release right");
        Assert.True(Sound(0).mute);
        w.Do("hold left", "wait 0.5", "release left");
        Assert.False(Sound(0).mute);

        // Teleporting to -13 leaves the walk sound unmuted, and teleporting to 0 mutes it, with no
        // walking in between.
        World.Teleport(-13f);
        w.Do("wait 0.1");
        Assert.False(Sound(0).mute);
        World.Teleport(0f);
        w.Do("wait 0.1");
        Assert.True(Sound(0).mute);
    }
}
