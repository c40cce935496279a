// Tablets, arches and the map: arch i stands at x 30 + 15 i, tablet i lies at x 37.5 + 15 i.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class TabletTests
{
    /// <summary>
    /// With no data it loads MainLevel directly into an empty folder; with data it uses Continue so
    /// the save is loaded. Either way it waits 3 s and checks the scene.
    /// </summary>
    static World Start(string data = null)
    {
        var w = new World(data);
        if (data == null) SceneManager.LoadScene("MainLevel"); // as the intro door does
        else w.Do("click Continue");
        w.Do("wait 3");
        Assert.Equal("MainLevel", World.Value(w.State, "scene"));
        return w;
    }

    static TabletManager Tm { get { return TabletManager._tm; } }
    /// <summary>
    /// Index i of each of these arrays matches tablet type i, with type One at 0.
    /// </summary>
    static ArchLock Lock(int i) { return Build.Get<ArchLock[]>(Tm, "aLock")[i]; }
    static SpriteRenderer DoorTablet(int i) { return Build.Get<SpriteRenderer[]>(DoorMasterControl._DMC, "tablets")[i]; }
    static Image Light(int i) { return Build.Get<Image[]>(CanvasInventory._CVI, "tabletLightups")[i]; }
    static string Prompt() { return Build.Get<Text>(DOCanvas._DO, "enter").text; }

    /// Reads the save file back through SaveLoad's own load.
    static bool[][] Saved()
    {
        // RESET first, so the returned arrays hold only what the file held, in the order held,
        // placed and arches discovered that the asserts index as [0], [1], [2].
        SaveLoad.RESET();
        SaveLoad.dataLoadRequest = true;
        new GameObject("load").AddComponent<SaveLoad>();
        return new[] { SaveLoad.TabletsHeld, SaveLoad.TabletsPlaced, SaveLoad.ArchwatsDiscovered };
    }

    [Fact]
    public void WalkingIntoATabletHidesHoldsLightsAndSavesIt()
    {
        var w = Start();
        // Walking right from 35.5 for 0.7 s reaches tablet 0 at 37.5.
        World.Teleport(35.5f);
        w.Do("hold right", "wait 0.7", "release right", "wait 0.3");
        TabletPickup p = Scenes.pickups[0];
        Assert.False(p.GetComponent<CircleCollider2D>().enabled);
        Assert.False(p.GetComponent<MeshRenderer>().enabled);
        Assert.True(Tm.tabletsByPos[0]);
        Assert.True(Light(0).enabled);
        Assert.True(Saved()[0][0]);

        // Restarting from the save must keep tablet 0 hidden and held, and tablet 1 still lying
        // there.
        Start(w.Data);
        Assert.True(Tm.tabletsByPos[0]);
        Assert.False(Scenes.pickups[0].GetComponent<MeshRenderer>().enabled);
        Assert.True(Scenes.pickups[1].GetComponent<MeshRenderer>().enabled);
    }

    [Fact]
    public void DiscoverAnArchThenPlaceItsTablet()
    {
        var w = Start();
        // Passing tablet 0 at 37.5 picks it up; arch 0 at 30 is then discovered, allows teleport
        // and offers PLACE TABLET, while door tablet 0 is still transparent.
        World.Teleport(37.5f);
        w.Do("wait 0.3");
        World.Teleport(30f);
        w.Do("wait 0.3");
        Assert.True(Tm.archDiscoveredByPos[0]);
        Assert.True(CanvasInventory._CVI.IsTeleportAllowed(0));
        Assert.Equal("PLACE TABLET", Prompt());
        Assert.Equal(0f, DoorTablet(0).color.a);

        w.Do("enter", "wait 1");
        // Entering switches the status state to PlaceTab until the sequence ends.
        Assert.Equal("PlaceTab", World.Value(w.State, "state"));
        string s = w.Do("wait 22"); // shuffle, placing 4 s, moving tablet 5 s, door flight 6 s, fade in 3 s, back 3 s
        Assert.Equal("Normal", World.Value(s, "state"));
        Assert.Equal(1f, DoorTablet(0).color.a, 3); // faded in
        Assert.Equal(0f, DoorTablet(1).color.a);
        Assert.True(Build.Get<SpriteRenderer>(Lock(0), "tablet").enabled);
        Assert.Equal(Color.white, Light(0).color);
        // Only slot 0 of the placed array must be set in the file.
        Assert.Equal(new[] { true, false, false, false, false, false }, Saved()[1]);
    }

    [Fact]
    public void MapTeleportsOnlyToADiscoveredArch()
    {
        var w = Start();
        // Visits x 60 and x 30 to discover two arches, then stops at 45, where the map is offered.
        World.Teleport(60f);
        w.Do("wait 0.3");
        World.Teleport(30f);
        w.Do("wait 0.3");
        World.Teleport(45f);
        w.Do("wait 0.3");
        Assert.Equal("VIEW MAP", Prompt());
        GameObject grey = Build.Get<Graphic>(MapControl._MC, "greyOut").gameObject;

        w.Do("enter", "wait 2");
        Assert.Equal("Map", World.Value(w.State, "state"));
        Assert.True(grey.activeSelf);
        // The click is accepted, so Do returns null, yet he stays at 45 and the map stays open,
        // because Arch 4 was never visited.
        Assert.Null(w.Do("click Arch 4")); // undiscovered: the map stays
        Assert.StartsWith("45.00,", World.Value(w.Do("wait 2"), "player"));
        Assert.True(grey.activeSelf);

        w.Do("click Arch 1", "click Arch 3", "wait 6"); // a second choice while the map closes is not taken
        // Arch 1 on the map took him to x 30, the first arch, and the camera followed.
        Assert.StartsWith("30.00,", World.Value(w.State, "player"));
        Assert.Equal(30f, Camera.main.transform.position.x, 1);
        Assert.False(grey.activeSelf);
        Assert.Equal("Normal", World.Value(w.Do("wait 1"), "state"));

        // Close Map returns to Normal without moving him.
        w.Do("enter", "wait 2", "click Close Map", "wait 2");
        Assert.Equal("Normal", World.Value(w.State, "state"));
        Assert.False(grey.activeSelf);
        Assert.StartsWith("30.00,", World.Value(w.State, "player"));
    }

    [Fact]
    public void SaveAndLoadKeepEachFlagArrayInItsOwnSlots()
    {
        var w = Start();
        // Calls the manager directly: hold Two and Three, place Two, discover Four. After the
        // reload each of these must land in its own array at slot type minus one.
        Tm.AddToInventory(TabletManager.TabletType.Two);
        Tm.AddToInventory(TabletManager.TabletType.Three);
        Tm.PlaceTabletInArch(TabletManager.TabletType.Two);
        Tm.DiscoverArch(TabletManager.TabletType.Four);

        Start(w.Data);
        Assert.Equal(new[] { false, true, true, false, false, false }, Tm.tabletsByPos);
        Assert.Equal(new[] { false, true, false, false, false, false }, Tm.tabletsInPlace);
        Assert.Equal(new[] { false, false, false, true, false, false }, Tm.archDiscoveredByPos);
        Assert.True(Scenes.pickups[0].GetComponent<MeshRenderer>().enabled);
        Assert.False(Scenes.pickups[2].GetComponent<MeshRenderer>().enabled);
        Assert.True(Build.Get<SpriteRenderer>(Lock(1), "tablet").enabled);
        Assert.False(Build.Get<SpriteRenderer>(Lock(2), "tablet").enabled);
        Assert.True(Build.Get<SpriteRenderer>(Lock(3), "tabletGlow").enabled);
        Assert.True(CanvasInventory._CVI.IsTeleportAllowed(3));
        Assert.False(CanvasInventory._CVI.IsTeleportAllowed(1));
        // Only type Two was placed, yet door tablet 0 is the one shown.
        Assert.Equal(1f, DoorTablet(0).color.a);
        Assert.Equal(0f, DoorTablet(1).color.a);
    }

    [Fact]
    public void TheSixthPlacedTabletPowersTheStatues()
    {
        var w = Start();
        // Holds all six tablets and places five, so the arch at x 105 is left for the last one.
        for (int i = 0; i < 6; i++) Tm.AddToInventory((TabletManager.TabletType)i);
        for (int i = 0; i < 5; i++) Tm.PlaceTabletInArch((TabletManager.TabletType)i);

        w = Start(w.Data);
        BuddaStatues[] statues = DoorMasterControl._DMC.Statues;
        // The statue state is read by member name and compared through its ToString name.
        Assert.Equal("Inactive", Build.Get<object>(statues[0], "currentState").ToString());
        World.Teleport(105f);
        // Entering at 105 places the sixth; 26 s later the state is Normal, door tablet 5 has
        // faded in and every statue is Awaiting.
        w.Do("wait 0.3", "enter", "wait 26");
        Assert.Equal("Normal", World.Value(w.State, "state"));
        Assert.Equal(1f, DoorTablet(5).color.a, 3);
        Assert.All(statues, s => Assert.Equal("Awaiting", Build.Get<object>(s, "currentState").ToString()));
    }
}
