/*
 * Checks the main menu's buttons through World's commands: New Game with and without a save,
 * Continue with a good or a broken save, Controls, Exit and Mute. A test that needs a save on disk
 * writes one first. It then starts new World(w.Data) on the same folder, so the menu starts up
 * seeing that file.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MainMenuTests
{

    [Fact]
    public void NewGameWithoutSaveFadesIntoTheIntro()
    {
        var w = new World();
        // After one second the menu is still fading, and by 2.2 s the intro has loaded.
        w.Do("click New Game", "wait 1");
        Assert.Equal("MainMenu", World.Value(w.State, "scene"));
        w.Do("wait 1.2");
        Assert.Equal("introLevel", World.Value(w.State, "scene"));

        w = new World();
        MainMenuControls._PM.SelectClick(); // confirming the Start entry, as its item's click does
        w.Do("wait 2.2");
        Assert.Equal("introLevel", World.Value(w.State, "scene"));
    }

    [Fact]
    public void NewGameOverASaveAsksFirst()
    {
        var w = new World();
        SaveLoad.SaveToDisk(); // the game's own save, then a new run in the same folder
        w = new World(w.Data);
        // Do returns the last command's output, null here, so both clicks were accepted; the No
        // closed the question, which is why a second No finds no button.
        Assert.Null(w.Do("click New Game", "click No"));
        Assert.Equal("no button 'No' here", w.Do("click No"));
        // Yes deletes the save before the intro loads.
        w.Do("click New Game", "click Yes", "wait 2.2");
        Assert.False(File.Exists(w.SaveFile));
        Assert.Equal("introLevel", World.Value(w.State, "scene"));
    }

    [Fact]
    public void ContinueResumesMainLevelAtTheSavedPosition()
    {
        var first = World.InMainLevel();
        Transform p = PlayerInfo._PI.transform;
        p.position = new Vector3(6f, p.position.y, p.position.z); // teleported along the floor
        first.Do("wait 0.5");
        // Copies the position into the save data before writing it, and the status's player key
        // must then begin with 6.00.
        SaveLoad.UpdatePlayerPos();
        SaveLoad.SaveToDisk();
        string saved = World.Value(first.State, "player");
        Assert.StartsWith("6.00,", saved);

        // Continue in a new world on the same folder must restore exactly the saved player string.
        var w = new World(first.Data);
        w.Do("click Continue", "wait 3");
        Assert.Equal("MainLevel", World.Value(w.State, "scene"));
        Assert.Equal(saved, World.Value(w.State, "player"));
    }

    [Fact]
    public void ContinueRefusesABrokenSave()
    {
        var w = new World();
        // A file that is not a save must keep the menu from offering Continue.
        File.WriteAllText(w.SaveFile, "broken");
        w = new World(w.Data);
        Assert.Equal("no button 'Continue' here", w.Do("click Continue"));

        // A valid save lets the new world show Continue, and only then is the file broken.
        SaveLoad.SaveToDisk();
        w = new World(w.Data);
        File.WriteAllText(w.SaveFile, "broken"); // broken after the menu accepted it
        w.Do("click Continue", "wait 3");
        Assert.Equal("MainLevel", World.Value(w.State, "scene"));
        Assert.False(SaveLoad.dataLoaded); // nothing was loaded, and the file is free for the next save
        SaveLoad.SaveToDisk();
        // The next save overwrites the broken file and passes the check, and no exception is
        // logged along the way.
        Assert.True(SaveLoad.CheckLoadFile());
        Assert.DoesNotContain(Engine.Logs, l => l.StartsWith("Exception"));
    }

    [Fact]
    public void ControlsOpensAndBackCloses()
    {
        var w = new World();
        GameObject panel = Build.Get<GameObject>(MainMenuControls._PM, "Controls");
        w.Do("click Controls");
        Assert.True(panel.activeSelf);
        w.Do("click Back");
        Assert.False(panel.activeSelf);
    }

    [Fact]
    public void ExitQuits()
    {
        var w = new World();
        w.Do("click Exit", "wait 0.1");
        Assert.True(w.Game.Over);
    }

    [Fact]
    public void MuteIsKeptAcrossRuns()
    {
        var w = new World();
        w.Do("click Mute");
        Assert.Equal(0f, AudioListener.volume);
        // The mute must survive a new world on the same folder.
        w = new World(w.Data);
        Assert.Equal(0f, AudioListener.volume);
        w.Do("click Unmute");
        Assert.Equal(1f, AudioListener.volume);
    }
}
