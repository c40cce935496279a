/*
 * Drives the main level through World's text commands to check the cable lift, the vacuum lift,
 * the flight totem, water and bubble jets, and the shack door. Each test starts a fresh world in
 * MainLevel and teleports the player onto the floor at a chosen x. It then holds keys, waits and
 * enters, and reads back positions, prompts, component states and the player's environmental
 * status. Two tests restart on the same data folder, through Quit then Continue or through new
 * World(w.Data), so the second run must see what the first one saved. The static helpers look up
 * the live singletons on every call, so they follow whichever scene is loaded.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LiftTests
{
    /// <summary>
    /// Read on each access, so after a reload it reports the new player object's position.
    /// </summary>
    static Vector3 Pos { get { return PlayerInfo._PI.transform.position; } }
    /// <summary>
    /// Returns the prompt text, looked up as the member named "enter" on the DOCanvas singleton.
    /// </summary>
    static string Prompt { get { return Build.Get<Text>(DOCanvas._DO, "enter").text; } }
    static rbPhysics.playerEnviromentalStatus Env { get { return rbPhysics._rb.GetEnviromentalStatus(); } }
    /// <summary>
    /// Indexes the snapshot array by the enum's integer value, so the enum's order has to match the
    /// array's order.
    /// </summary>
    static AudioMixerSnapshot Snap(SnapShotManager.SnapShotNames s) { return Build.Get<AudioMixerSnapshot[]>(SnapShotManager._snap, "snapshots")[(int)s]; }

    [Fact]
    public void CableLiftRidesUpIsSavedAndComesWhenCalled()
    {
        var w = World.InMainLevel();
        World.Teleport(138f);
        // Walking right from 138 for 0.4 s and then settling leaves the player where the lift
        // offers RIDE UP.
        w.Do("hold right", "wait 0.4", "release right", "wait 0.3");
        Assert.Equal("RIDE UP", Prompt);
        // Four seconds is enough for the whole ride: the lift idles at the top, the player is at y
        // 8 and no environmental status is left over.
        w.Do("enter", "wait 4");
        Assert.Equal(LiftController.liftStates.idleUp, LiftController._lc.GetState());
        Assert.Equal(8f, Pos.y, 2);
        Assert.Equal(rbPhysics.playerEnviromentalStatus.None, Env);

        w.Do("menu", "wait 1", "click Quit", "wait 3", "click Continue", "wait 3"); // the pause menu's Quit saves
        // Continue reloads MainLevel from the save, so the lift is looked up again rather than
        // kept from before the Quit.
        Assert.Equal("MainLevel", World.Value(w.State, "scene"));
        LiftController lift = Object.FindObjectOfType<LiftController>();
        Assert.Equal(LiftController.liftStates.idleUp, lift.GetState());
        // Both the state and the cage height at y 8 must come back from the save.
        Assert.Equal(8f, Build.Get<GameObject>(lift, "Cage").transform.position.y, 2);

        // At x 136.5 the prompt is CALL DOWN, and entering must bring the cage down to y 0 within
        // 3 s.
        World.Teleport(136.5f);
        w.Do("wait 0.2");
        Assert.Equal("CALL DOWN", Prompt);
        w.Do("enter", "wait 3");
        Assert.Equal(LiftController.liftStates.idleDown, lift.GetState());
        Assert.Equal(0f, Build.Get<GameObject>(lift, "Cage").transform.position.y, 2);
    }

    [Fact]
    public void VacuumLiftPowersUpIsSavedAndCarriesThePlayer()
    {
        var w = World.InMainLevel();
        // Kept for the whole first run and looked up again only after the restart at the end.
        VacLift vac = Object.FindObjectOfType<VacLift>();
        World.Teleport(155f);
        w.Do("wait 0.2");
        Assert.Equal("ACTIVATE", Prompt);
        w.Do("enter", "wait 1");
        Assert.Equal(VacLift.VacuumStatus.PoweringUp, vac.GetVacuumState());
        // The PoweringUp state is already saved: LoadVacLifts(0) is true one second after
        // activation, before the lift reaches ON.
        Assert.True(SaveLoad.LoadVacLifts(0));
        w.Do("wait 3");
        Assert.Equal(VacLift.VacuumStatus.ON, vac.GetVacuumState());

        // Entering at x 159.5 sets INUSE, and 3.5 s later the player must stand at (166, 10) with
        // the vacuum back to ON and no environmental status.
        World.Teleport(159.5f);
        w.Do("wait 0.2", "enter", "wait 1");
        Assert.Equal(VacLift.VacuumStatus.INUSE, vac.GetVacuumState());
        w.Do("wait 3.5");
        Assert.Equal(166f, Pos.x, 1);
        Assert.Equal(10f, Pos.y, 2);
        Assert.Equal(VacLift.VacuumStatus.ON, vac.GetVacuumState());
        Assert.Equal(rbPhysics.playerEnviromentalStatus.None, Env);

        // A new world on the same folder plus Continue loads the save, and the new VacLift must
        // report ON.
        w = new World(w.Data);
        w.Do("click Continue", "wait 3");
        Assert.Equal(VacLift.VacuumStatus.ON, Object.FindObjectOfType<VacLift>().GetVacuumState());
    }

    [Fact]
    public void TotemFlightStaysInItsZoneUntilAJump()
    {
        var w = World.InMainLevel();
        World.Teleport(176f);
        w.Do("wait 0.2");
        Assert.Equal("FLIGHT", Prompt);
        w.Do("enter", "jump", "hold up", "wait 2"); // a jump in the first half second is ignored
        Assert.Equal(rbPhysics.playerEnviromentalStatus.FlyTotem, Env);
        // Holding up while the status is FlyTotem lifts him above y 0.8.
        Assert.True(Pos.y > 0.8f);
        // Ten seconds of holding right pushes against the zone, and he must end 3.5 to 4 units
        // from (177, 2, -1.5).
        w.Do("hold right", "wait 10");
        Vector3 centre = new Vector3(177f, 2f, -1.5f);
        Assert.InRange(Vector3.Distance(Pos, centre), 3.5f, 4f); // steered back at the edge
        // Releasing both keys and jumping ends the flight, and after 1.5 s he is back on the floor
        // at y 0.
        w.Do("release up", "release right", "jump", "wait 1.5");
        Assert.Equal(rbPhysics.playerEnviromentalStatus.None, Env);
        Assert.Equal(0f, Pos.y, 2);

        World.Teleport(173f); // walked in at full speed, then no direction held
        w.Do("hold right", "wait 0.5", "enter", "release right", "wait 0.1");
        Assert.Equal(rbPhysics.playerEnviromentalStatus.FlyTotem, Env);
        // The exact equality a second later means no run speed may carry over into the hover.
        Vector3 held = Pos;
        w.Do("wait 1");
        Assert.Equal(held, Pos);
    }

    [Fact]
    public void WaterSplashesAndSlowsJetsLiftAndPush()
    {
        var w = World.InMainLevel();
        // The jet zone's collider is switched on and off over time, and the test polls it.
        Collider2D zone = Object.FindObjectOfType<BubbleJetZone>().GetComponent<Collider2D>();
        World.Teleport(204f);
        while (!zone.enabled) w.Do("wait 0.05");
        w.Do("wait 1");
        // One second in he is above y 1.5; the zone is still on at 1.9 s and off by 2.1 s, which
        // brackets the jet's end.
        Assert.True(Pos.y > 1.5f);
        w.Do("wait 0.9");
        Assert.True(zone.enabled);
        w.Do("wait 0.2");
        Assert.False(zone.enabled);
        w.Do("wait 1.5");
        // By 1.5 s after the jet stops he has landed at y 0.
        Assert.Equal(0f, Pos.y, 2);

        // Walking right from 188, within a second he must be in water, with the Underwater
        // snapshot current, the splash playing and a horizontal speed of 2.5.
        World.Teleport(188f);
        w.Do("hold right", "wait 1");
        Assert.Equal(rbPhysics.playerEnviromentalStatus.InWater, Env);
        Assert.Same(Snap(SnapShotManager.SnapShotNames.Underwater), AudioMixerSnapshot.current);
        Assert.True(PartManager._Part.Splash.isPlaying);
        Assert.Equal(2.5f, rbPhysics._rb.GetComponent<Rigidbody2D>().velocity.x, 2);
        // After 4.3 s in all he is past x 198.4, out of the water and back on the Outside
        // snapshot.
        w.Do("wait 3.3", "release right", "wait 0.3");
        Assert.True(Pos.x > 198.4f);
        Assert.Equal(rbPhysics.playerEnviromentalStatus.None, Env);
        Assert.Same(Snap(SnapShotManager.SnapShotNames.Outside), AudioMixerSnapshot.current);

        // At x 212 he must end between x 211 and 211.5 a second later.
        World.Teleport(212f);
        w.Do("wait 1");
        Assert.InRange(Pos.x, 211f, 211.5f); // standing, he drifts left
    }

    [Fact]
    public void ShackDoorLoadsTheDoorSceneAndComesBack()
    {
        var w = World.InMainLevel();
        // Layer indices, so the test can check whether Player–Ground collisions are ignored.
        int player = LayerMask.NameToLayer("Player"), ground = LayerMask.NameToLayer("Ground");
        World.Teleport(222f);
        w.Do("wait 0.2");
        // This prompt is read from the status line's prompt key, not from the Text field.
        Assert.Equal("ENTER", World.Value(w.State, "prompt"));
        // After 2.5 s the Shack scene is loaded, the main camera object is off, Shack Camera is
        // Camera.main and Player–Ground collisions are ignored.
        w.Do("enter", "wait 2.5");
        Assert.Equal("Shack", World.Value(w.State, "scene"));
        Assert.False(PlayerInfo._PI.MainCamera.activeSelf);
        Assert.Equal("Shack Camera", Camera.main.name);
        Assert.True(Physics2D.GetIgnoreLayerCollision(player, ground));
        Assert.Equal(0f, Pos.y, 2); // on the shack's floor

        // Entering again must undo all of it: DoorScene is unloaded, the main camera is back,
        // collisions are restored and he stands at y 0.
        w.Do("enter", "wait 2.5");
        Assert.Equal("MainLevel", World.Value(w.State, "scene"));
        Assert.False(SceneManager.GetSceneByName(Scenes.DoorScene).IsValid());
        Assert.True(PlayerInfo._PI.MainCamera.activeSelf);
        Assert.False(Physics2D.GetIgnoreLayerCollision(player, ground));
        Assert.Equal(0f, Pos.y, 2);
    }
}
