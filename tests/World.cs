// A fresh world for one test: its own data folder, the host's scenes, the host's commands.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class World
{
    public readonly string Data;
    public readonly Game Game;

    public World(string data = null)
    {
        Data = data ?? Path.Combine(Path.GetTempPath(), "platformer-tests", Guid.NewGuid().ToString("N"));
        Game = new Game(Data);
    }

    /// A fresh world in MainLevel, loaded as the intro door and the menu's fade do.
    public static World InMainLevel()
    {
        var w = new World();
        SceneManager.LoadScene("MainLevel");
        w.Do("wait 0.5");
        return w;
    }

    /// Puts the player on the floor at x (a test's teleport).
    public static void Teleport(float x) { PlayerInfo._PI.transform.position = new Vector3(x, 0f, -1.5f); }

    /// Runs the commands in order; returns the last one's output.
    public string Do(params string[] commands)
    {
        string output = null;
        foreach (string c in commands) output = Game.Command(c);
        return output;
    }

    public string State { get { return Game.Status(); } }

    /// The save file, where SaveLoad writes it.
    public string SaveFile { get { return Data + (string)typeof(SaveLoad).GetField("fileName", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null); } }

    /// One key of a status line, e.g. Value(w.State, "scene").
    public static string Value(string status, string key)
    {
        foreach (string part in status.Split(' '))
            if (part.StartsWith(key + "=")) return part.Substring(key.Length + 1);
        return null;
    }
}
