// One world of the game: a fresh engine, the scenes registered in build order, MainMenu loaded.
// Command() sends what the scene's buttons, touches and keys would send.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[assembly: InternalsVisibleTo("Tests")]

public class Game
{
    static readonly List<(string label, Func<bool> available, Action act)> clicks = new List<(string, Func<bool>, Action)>();
    static Dictionary<FieldInfo, object> statics;

    public bool Over { get; private set; }

    public Game(string dataDir)
    {
        FreshStatics();
        // Clicks registered by the previous world's scenes would otherwise still answer in this
        // one.
        clicks.Clear();
        Engine.Reset();
        Directory.CreateDirectory(dataDir);
        Application.persistentDataPath = dataDir;
        Scenes.Register();
        Engine.Start(0);
    }

    /// The game keeps static state (singletons, events, the save arrays): each world starts from
    /// the values the types had when first loaded.
    static void FreshStatics()
    {
        // The snapshot is taken once, on the first world, so later worlds restore the first-loaded
        // values rather than what the last world left behind.
        if (statics == null)
        {
            statics = new Dictionary<FieldInfo, object>();
            foreach (Type t in typeof(PlayerInfo).Assembly.GetTypes())
            {
                if (t.ContainsGenericParameters) continue;
                // Runs the static initialisers first, so the snapshot holds their values and not
                // the type defaults.
                RuntimeHelpers.RunClassConstructor(t.TypeHandle);
                // Const and readonly fields are left out, so they are never restored.
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsLiteral && !f.IsInitOnly) statics[f] = f.GetValue(null);
            }
        }
        // Arrays are cloned for each world, so writes into one world's array never reach the
        // snapshot. The clone is shallow.
        foreach (KeyValuePair<FieldInfo, object> p in statics)
            p.Key.SetValue(null, p.Value is Array a ? a.Clone() : p.Value);
    }

    /// A button, item or label the scene wires to a handler; the last one registered that is
    /// available (on an active object, interactable) takes the click.
    public static void Click(string label, Component owner, Action act)
    {
        // Availability is tested at click time, so a button registered while hidden answers once
        // it shows.
        clicks.Add((label, () => owner != null && owner.gameObject.activeInHierarchy && (!(owner is Selectable s) || s.interactable), act));
    }

    public string Command(string line)
    {
        int sp = line.IndexOf(' ');
        string verb = sp < 0 ? line : line.Substring(0, sp), arg = sp < 0 ? "" : line.Substring(sp + 1).Trim();
        PlayerInputs pi = PlayerInputs._PI;
        switch (verb)
        {
            case "": return null;
            case "click":
                // Scans from the end, so the latest registration wins. Labels match without regard
                // to case.
                for (int i = clicks.Count - 1; i >= 0; i--)
                    if (string.Equals(clicks[i].label, arg, StringComparison.OrdinalIgnoreCase) && clicks[i].available()) { clicks[i].act(); return Check(); }
                return "no button '" + arg + "' here";
            case "hold":
            case "release":
                if (pi == null) return "no controls here";
                bool hold = verb == "hold";
                // Only a press checks visibility, so a button hidden while held can still be let
                // go.
                if (hold && !Shown(pi, arg)) return "the " + arg + " button is hidden";
                switch (arg)
                {
                    case "left": if (hold) pi.Left(); else pi.WalkReleaseL(); break;
                    case "right": if (hold) pi.Right(); else pi.WalkReleaseR(); break;
                    case "up": if (hold) pi.Up(); else pi.WalkReleaseU(); break;
                    case "down": if (hold) pi.Down(); else pi.WalkReleaseD(); break;
                    default: return "hold/release left, right, up or down";
                }
                return null;
            case "jump":
            case "enter":
            case "menu":
                if (pi == null) return "no controls here";
                if (!Shown(pi, verb)) return "the " + verb + " button is hidden";
                // Press and release happen in one command, with no frame between them.
                if (verb == "jump") { pi.Jump(); pi.JumpRelease(); }
                else if (verb == "enter") pi.Enter();
                else pi.Menu();
                return null;
            case "tap":
                // Takes two frames: the touch begins at screen centre in one and ends in the next.
                Input.AddTouch(new Vector2(Screen.width / 2f, Screen.height / 2f), TouchPhase.Began);
                Engine.Step();
                Input.AddTouch(new Vector2(Screen.width / 2f, Screen.height / 2f), TouchPhase.Ended);
                Engine.Step();
                return Check();
            case "key":
                KeyCode key;
                if (arg.Equals("any", StringComparison.OrdinalIgnoreCase)) key = KeyCode.Space;
                else if (!Enum.TryParse(arg, true, out key)) return "no key '" + arg + "'";
                Input.PressKey(key);
                Engine.Step();
                return Check();
            case "gui":
                GUI.Press(arg);
                Engine.Step();
                return Check();
            case "wait":
                float s;
                if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out s)) return "wait SECONDS";
                // Steps at 60 frames a second, so wait 0.5 gives 30 steps. The 1e-4 keeps a
                // product that float rounding leaves a hair above a whole number from adding a
                // frame. Zero or negative waits step nothing, and a quit ends the loop early.
                for (int i = 0, n = (int)Math.Ceiling(s * 60f - 1e-4); i < n && !Application.QuitRequested; i++) Engine.Step();
                return Check() ?? Status();
            case "state": return Status();
            case "quit": Over = true; return null;
            default: return "unknown command '" + verb + "'";
        }
    }

    /// The on-screen button of that name (Left, Right, Jump, Enter, Menu ...) takes a press only while it shows.
    static bool Shown(PlayerInputs pi, string name)
    {
        // Buttons are matched by GameObject name. A name no button has counts as shown.
        foreach (GameObject b in Build.Get<GameObject[]>(pi, "buttons") ?? new GameObject[0])
            if (b != null && string.Equals(b.name, name, StringComparison.OrdinalIgnoreCase)) return b.activeInHierarchy;
        return true;
    }

    string Check() { if (Application.QuitRequested) { Over = true; return "quit"; } return null; }

    public string Status()
    {
        if (Application.QuitRequested) Over = true;
        var inv = CultureInfo.InvariantCulture;
        PlayerInfo p = PlayerInfo._PI;
        rbPhysics body = rbPhysics._rb;
        // Adding 0.0 turns a rounded -0 into 0, so a position just left of 0 prints 0.00, not
        // -0.00.
        string player = body != null ? string.Format(inv, "{0:0.00},{1:0.00}", Math.Round(body.transform.position.x, 2) + 0.0, Math.Round(body.transform.position.y, 2) + 0.0) : "-";
        string state = p != null ? p.GetState().ToString() : "-";
        return "scene=" + SceneManager.GetActiveScene().name + " player=" + player + " state=" + state + " prompt=" + Prompt()
            + " timeScale=" + Time.timeScale.ToString(inv) + " held=" + Flags(SaveLoad.TabletsHeld) + " placed=" + Flags(SaveLoad.TabletsPlaced);
    }

    static string Flags(bool[] flags)
    {
        var s = new System.Text.StringBuilder();
        // One digit per entry: {true, false, true} gives 101.
        foreach (bool f in flags) s.Append(f ? '1' : '0');
        return s.ToString();
    }

    /// The text of the prompt canvas (DOCanvas, or the intro's EnterCanvas) while it shows.
    static string Prompt()
    {
        foreach (MonoBehaviour canvas in new MonoBehaviour[] { DOCanvas._DO, EnterCanvas._EC })
        {
            if (canvas == null || !canvas.gameObject.activeInHierarchy) continue;
            Text t = Build.Get<Text>(canvas, "enter");
            // A label at alpha 0 or with no text counts as hidden. Spaces become underscores so
            // the status line still splits on spaces.
            if (t != null && t.color.a > 0f && !string.IsNullOrEmpty(t.text)) return t.text.Replace(' ', '_');
        }
        return "-";
    }
}
