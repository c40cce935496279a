/*
 * Checks SaveLoad's file handling: a save written by SaveToDisk loads back into the static flags
 * through a new SaveLoad component. CheckLoadFile must refuse a missing file, a binary-serialized
 * list that is not a save, and plain text.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

public class SaveLoadTests
{
    [Fact]
    public void SaveFileRoundTripsThroughTheWhitelist()
    {
        var w = new World();
        SaveLoad.TabletsHeld[2] = true;
        SaveLoad.BuddaStatues[1] = true;
        SaveLoad.SaveLiftPosition(3, LiftController.liftStates.idleUp);
        SaveLoad.SaveToDisk();
        Assert.True(SaveLoad.CheckLoadFile());

        // RESET clears the statics and dataLoadRequest makes the new component load as it is
        // added, so the asserts see only what came from the file.
        SaveLoad.RESET();
        SaveLoad.dataLoadRequest = true;
        new GameObject("save").AddComponent<SaveLoad>();
        Assert.True(SaveLoad.dataLoaded);
        Assert.True(SaveLoad.TabletsHeld[2]);
        Assert.True(SaveLoad.BuddaStatues[1]);
        Assert.Equal(LiftController.liftStates.idleUp, SaveLoad.LoadLiftState(3));
        Assert.DoesNotContain(Engine.Logs, l => l.StartsWith("Exception"));
    }

    [Fact]
    public void CheckLoadFileRefusesForeignAndBrokenFiles()
    {
        var w = new World();
        string file = w.SaveFile;
        // A fresh folder has no file yet.
        Assert.False(SaveLoad.CheckLoadFile());
        using (FileStream s = File.Create(file))
#pragma warning disable SYSLIB0011
            new BinaryFormatter().Serialize(s, new System.Collections.Generic.List<string> { "not a save" });
#pragma warning restore SYSLIB0011
        Assert.False(SaveLoad.CheckLoadFile());
        File.WriteAllText(file, "broken");
        Assert.False(SaveLoad.CheckLoadFile());
    }
}
