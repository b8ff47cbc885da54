// Stand-in for the game engine (not the engine itself): application, time, settings, resources,
// log and input. The host sets the input for each frame.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum ThreadPriority { Low, BelowNormal, Normal, High }

    public class AsyncOperation
    {
        public bool isDone;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static ThreadPriority backgroundLoadingPriority = ThreadPriority.Normal;

        /// <summary>The scene is loaded at the end of the frame.</summary>
        public static void LoadLevel(string name) => Engine.pendingScene = name;

        public static AsyncOperation LoadLevelAsync(string name)
        {
            LoadLevel(name);
            return Engine.pendingOperation = new AsyncOperation();
        }

        public static void Quit() => Engine.HasQuit = true;
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
    }

    /// <summary>
    /// Kept in a plain file, one "key=i:value" or "key=f:value" a line: the path in the environment
    /// variable PLAYERPREFS_PATH, else .game-playerprefs in the user's home folder.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        static string loadedPath;

        static string Path => Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") is string p && p != ""
            ? p : System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game-playerprefs");

        static Dictionary<string, string> Values()
        {
            if (loadedPath == Path) return values;
            loadedPath = Path;
            values.Clear();
            if (File.Exists(loadedPath))
                foreach (var line in File.ReadAllLines(loadedPath).Where(l => l.Contains('=')))
                    values[line.Substring(0, line.LastIndexOf('='))] = line.Substring(line.LastIndexOf('=') + 1);
            return values;
        }

        static string Get(string key, string type) =>
            Values().TryGetValue(key, out var v) && v.StartsWith(type + ":") ? v.Substring(2) : null;

        static void Set(string key, string type, string value)
        {
            Values()[key] = type + ":" + value;
            File.WriteAllLines(loadedPath, values.Select(p => p.Key + "=" + p.Value));
        }

        public static int GetInt(string key, int defaultValue = 0) => Get(key, "i") is string v ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => Get(key, "f") is string v ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        public static void SetInt(string key, int value) => Set(key, "i", value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => Set(key, "f", value.ToString(CultureInfo.InvariantCulture));
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        /// <summary>The text of Resources/NAME.xml beside the program, or null.</summary>
        public static Object Load(string name)
        {
            var file = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", name + ".xml");
            return File.Exists(file) ? new TextAsset { name = name, text = File.ReadAllText(file) } : null;
        }
    }

    public static class Debug
    {
        public static bool isDebugBuild => true;
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public enum KeyCode { Space, S, DownArrow, LeftShift, RightShift, Escape, F1, KeypadMinus, KeypadPlus }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

        /// <summary>
        /// Host API: what the Horizontal axis holds, and the finger on the screen: after a frame, one
        /// that is down is reported as Stationary, and one Ended or Canceled is lifted.
        /// </summary>
        public static float horizontal;
        public static Touch[] touches = new Touch[0];

        /// <summary>Host API: a key goes down (or up) in the next frame.</summary>
        public static void SetKey(KeyCode key, bool isDown) => (isDown ? down : up).Add(key);

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static float GetAxis(string axisName) => axisName == "Horizontal" ? horizontal : 0;

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
            touches = touches.Where(t => t.phase < TouchPhase.Ended).Select(t => new Touch { position = t.position, phase = TouchPhase.Stationary }).ToArray();
        }
    }
}
