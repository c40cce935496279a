// A plain stand-in for the engine's platform services (input, OnGUI buttons, screen, quality,
// player prefs, application), written from the game's callers. The host feeds input through
// the host-facing members grouped at the end of Input and GUI.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum KeyCode
    {
        Space = 32, F5 = 286, F6
    }

    public enum TouchPhase { Began, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static readonly List<KeyCode> keysNext = new List<KeyCode>(), keysNow = new List<KeyCode>();
        static readonly List<Touch> touchesNext = new List<Touch>();
        static Touch[] touchesNow = new Touch[0];

        // No keyboard or joystick axes: the host moves the player through the on-screen buttons.
        public static float GetAxisRaw(string axisName) { return 0f; }

        public static bool GetKeyDown(KeyCode key) { return keysNow.Contains(key); }

        public static bool anyKey { get { return keysNow.Count > 0; } }

        public static bool anyKeyDown { get { return keysNow.Count > 0; } }

        public static Touch[] touches { get { return (Touch[])touchesNow.Clone(); } }

        // Host-facing (not in the engine): input for the next frame(s).
        public static void PressKey(KeyCode key) { keysNext.Add(key); }

        public static void AddTouch(Vector2 position, TouchPhase phase)
        {
            touchesNext.Add(new Touch { fingerId = touchesNext.Count, position = position, phase = phase });
        }

        // Called by the frame loop.
        internal static void BeginFrame()
        {
            keysNow.AddRange(keysNext);
            keysNext.Clear();
            touchesNow = touchesNext.ToArray();
            touchesNext.Clear();
            GUI.BeginFrame();
        }

        internal static void EndFrame()
        {
            keysNow.Clear();
            touchesNow = new Touch[0];
            GUI.EndFrame();
        }

        internal static void Reset()
        {
            keysNext.Clear();
            touchesNext.Clear();
            EndFrame();
            GUI.Reset();
        }
    }

    public static class GUI
    {
        static readonly List<string> pressNext = new List<string>(), pressNow = new List<string>();

        // True in the frame the host pressed this label; a press is taken by the first button showing it.
        public static bool Button(Rect position, string text)
        {
            return pressNow.Remove(text.Replace('\n', ' '));
        }

        // Host-facing (not in the engine): press the button with this label next frame (a line break in it reads as a space).
        public static void Press(string label) { pressNext.Add(label); }

        internal static void BeginFrame()
        {
            pressNow.AddRange(pressNext);
            pressNext.Clear();
        }

        internal static void EndFrame() { pressNow.Clear(); }

        internal static void Reset()
        {
            pressNext.Clear();
            pressNow.Clear();
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class QualitySettings
    {
        // Above the lowest level, so what the game turns off at level 0 stays on.
        static int level = 1;

        public static int GetQualityLevel() { return level; }

        public static void SetQualityLevel(int index) { level = index; }
    }

    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static Dictionary<string, int> ints;

        // Lines of "key<TAB>value", read from persistentDataPath on first use.
        static Dictionary<string, int> Ints
        {
            get
            {
                if (ints != null) return ints;
                ints = new Dictionary<string, int>();
                string path = Path.Combine(Application.persistentDataPath, FileName);
                if (File.Exists(path))
                    foreach (string line in File.ReadAllLines(path))
                    {
                        int tab = line.LastIndexOf('\t');
                        int v;
                        if (tab > 0 && int.TryParse(line.Substring(tab + 1), out v))
                            ints[line.Substring(0, tab)] = v;
                    }
                return ints;
            }
        }

        public static bool HasKey(string key) { return Ints.ContainsKey(key); }

        public static int GetInt(string key)
        {
            int v;
            return Ints.TryGetValue(key, out v) ? v : 0;
        }

        public static void SetInt(string key, int value) { Ints[key] = value; }

        public static void Save()
        {
            var lines = new List<string>();
            foreach (var kv in Ints) lines.Add(kv.Key + "\t" + kv.Value);
            File.WriteAllLines(Path.Combine(Application.persistentDataPath, FileName), lines);
        }

        internal static void ResetCache() { ints = null; }
    }

    public static class Application
    {
        static string dataPath = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "game-data");

        // Set by the host; created on use, as the engine keeps it existing.
        public static string persistentDataPath
        {
            get { Directory.CreateDirectory(dataPath); return dataPath; }
            set { dataPath = value; }
        }

        // Host-facing (not in the engine): set once the game asks to quit.
        public static bool QuitRequested;

        public static void Quit() { QuitRequested = true; }
    }
}
