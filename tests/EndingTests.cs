// Statues and the big door, NPC speech, the final level's lifts, the ending and credits.
// Each starts from a save written through SaveLoad's own methods (six tablets placed) and Continue;
// the player is moved between far-apart spots by teleporting (setting the player's position).
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EndingTests
{
    static World Continue(Vector3 at, bool statuesDone = false, string data = null, int placed = 6)
    {
        if (data == null)
        {
            data = new World().Data;
            var all = new[] { true, true, true, true, true, true };
            var tabletsPlaced = new bool[6];
            for (int i = 0; i < placed; i++) tabletsPlaced[i] = true;
            SaveLoad.playerPosition = at;
            if (statuesDone) SaveLoad.BuddaStatues = new[] { true, true, true };
            SaveLoad.SaveTablets(all, tabletsPlaced, (bool[])all.Clone());
        }
        var w = new World(data);
        w.Do("click Continue", "wait 3");
        return w;
    }

    /// Through the open big door into the final level (its door shut, control back).
    static World InFinalLevel()
    {
        World w = Continue(new Vector3(270f, 0f, -1.5f), true);
        w.Do("wait 0.1", "enter", "wait 37");
        return w;
    }

    static void Go(float x, float y) { PlayerInfo._PI.transform.position = new Vector3(x, y, -1.5f); }

    static string Prompt() { return Build.Get<Text>(DOCanvas._DO, "enter").text; }

    static void NoExceptions() { Assert.DoesNotContain(Engine.Logs, l => l.StartsWith("Exception")); }

    [Fact]
    public void StatuesPowerTheDoorWhichOpensOntoTheFinalLevel()
    {
        var w = Continue(new Vector3(250f, 0f, -1.5f));
        BuddaStatues[] statues = DoorMasterControl._DMC.Statues;
        w.Do("wait 0.1");
        Assert.Equal("ACTIVATE", Prompt());
        w.Do("enter", "wait 4.5");
        Assert.Equal(new[] { true, false, false }, SaveLoad.BuddaStatues);
        Assert.True(Build.Get<SpriteRenderer[]>(DoorMasterControl._DMC, "centralTablets")[0].color.a > 0.99f);
        Go(290f, 0f);
        w.Do("wait 0.1", "enter", "wait 6");
        Assert.Equal(VacLift.VacuumStatus.ON, Build.Get<VacLift>(statues[0], "vacLift").GetVacuumState());
        Assert.True(statues[2].enabled);
        // The right statue's lift up to the middle statue, a step left, activate.
        Go(284f, 0f);
        w.Do("wait 0.1", "enter", "wait 10", "hold left", "wait 0.4", "release left", "wait 0.5", "enter", "wait 5");
        Assert.True(DoorMasterControl._DMC.IsBigDoorReady());
        w.Do("wait 3"); // the completion lights fade in: no fourth slot
        Assert.Equal(3, Build.Get<int>(DoorMasterControl._DMC, "buddaPos"));
        NoExceptions();

        // A continued game restores the statues, the lifts and the ready door.
        w = Continue(Vector3.zero, data: w.Data);
        Assert.True(DoorMasterControl._DMC.IsBigDoorReady());
        Assert.Equal(VacLift.VacuumStatus.ON, Build.Get<VacLift>(DoorMasterControl._DMC.Statues[1], "vacLift").GetVacuumState());

        Go(270f, 0f);
        w.Do("wait 0.1");
        Assert.Equal("O P E N", Prompt());
        string s = w.Do("enter", "wait 30");
        Assert.Equal("FinalLevel", World.Value(s, "scene"));
        Assert.False(UnityEngine.SceneManagement.SceneManager.GetSceneByName("MainLevel").isLoaded);
        Assert.StartsWith("270.00,", World.Value(s, "player"));
        Assert.NotNull(DOCanvas._DO);
        NoExceptions();
    }

    [Fact]
    public void WithFiveTabletsPlacedNeitherStatueNorDoorAnswers()
    {
        var w = Continue(new Vector3(250f, 0f, -1.5f), placed: 5);
        w.Do("wait 0.1", "enter", "wait 4.5");
        Assert.Equal(new[] { false, false, false }, SaveLoad.BuddaStatues);
        Go(270f, 0f);
        string s = w.Do("wait 0.1", "enter", "wait 12");
        Assert.Equal("270.00,0.00", World.Value(s, "player").Replace("-", ""));
        Assert.Equal(PlayerInputs.GameStates.FullMovement, PlayerInputs._PI.currentState);
    }

    [Fact]
    public void NpcSpeaksWhileThePlayerIsNearAndTheVisitIsSaved()
    {
        var w = Continue(new Vector3(239f, 0f, -1.5f));
        Text said = Build.Get<Text>(NPCTextBoxCanvas._NPCanvas, "enter");
        w.Do("hold right", "wait 0.5", "release right", "wait 0.6");
        Assert.Equal(1f, said.color.a);
        Assert.Equal("The door sleeps until the three are awake.", said.text);
        Assert.True(SaveLoad.NPCVisted[0]);
        w.Do("hold right", "wait 1", "release right", "wait 0.6");
        Assert.Equal(0f, said.color.a);

        // Quit from the pause menu saves; Continue brings the visit back.
        w.Do("menu", "wait 1", "click Quit", "wait 3", "click Continue", "wait 3");
        Assert.Equal("MainLevel", World.Value(w.State, "scene"));
        Assert.True(SaveLoad.NPCVisted[0]);
    }

    [Fact]
    public void FinalLevelPlatformsCarryThePlayerUp()
    {
        var w = InFinalLevel();
        Go(280f, 0f);
        string s = w.Do("wait 0.1", "enter", "wait 6");
        Assert.Equal("280.00,5.00", World.Value(s, "player"));
        Assert.Equal(rbPhysics.playerEnviromentalStatus.None, rbPhysics._rb.GetEnviromentalStatus());

        // Control is back: he walks off the platform onto the ledge.
        w.Do("hold right", "wait 0.3", "release right", "wait 0.2");
        Assert.True(PlayerInfo._PI.transform.position.x > 281f);
        Go(305f, 5f);
        s = w.Do("wait 0.1", "enter", "wait 11");
        Assert.Equal("305.00,13.00", World.Value(s, "player"));
        Assert.Equal(rbPhysics.playerEnviromentalStatus.None, rbPhysics._rb.GetEnviromentalStatus());
        Camera2DFollow follow = Camera.main.GetComponent<Camera2DFollow>();
        Assert.Equal(Camera.main.transform.position.y, Build.Get<Vector3>(follow, "minCamPos").y);
        Assert.Equal("FinalFollow", Build.Get<object>(follow, "currentMode").ToString());
        NoExceptions();
    }

    [Fact]
    public void DeitySpeaksThenCreditsReturnToTheMenu()
    {
        var w = InFinalLevel();
        Go(330f, 13f);
        w.Do("wait 0.1");
        Assert.Equal("LISTEN", Prompt());
        Text text = Build.Get<Text>(Object.FindObjectOfType<DeityController>(), "text");
        w.Do("enter", "wait 12");
        Assert.Equal("You carried them all this way.", text.text);
        w.Do("wait 12");
        Assert.Equal("The mountain is quiet again.", text.text);
        Assert.Equal("Credits", World.Value(w.Do("wait 25"), "scene"));
        // A key before the credits reach their wait state is ignored.
        Assert.Equal("Credits", World.Value(w.Do("key any", "wait 4"), "scene"));
        w.Do("wait 11", "key any");
        Assert.Equal("MainMenu", World.Value(w.Do("wait 4"), "scene"));
        NoExceptions();
    }
}
