// Stand-in for the game engine's static services (Application, Time, Input, Screen, PlayerPrefs,
// Resources, Debug, GUI, Gizmos). Scene loads, time and input are driven by EngineHost; what a
// player would see or hear is printed as one line.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Application
    {
        public static int loadedLevel { get { return EngineHost.loadedLevel; } }

        /// <summary>Takes effect at the end of the current frame.</summary>
        public static void LoadLevel(string name) { EngineHost.RequestLoad(EngineHost.SceneIndex(name), name); }

        public static void LoadLevel(int index) { EngineHost.RequestLoad(index, index.ToString()); }

        public static void Quit()
        {
            EngineHost.QuitCalled = true;
            Debug.Log("Application.Quit");
        }

        public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }
    }

    public static class Time
    {
        public static float deltaTime { get { return EngineHost.deltaTime; } }
        public static float time { get { return (float)EngineHost.time; } }
        public static float timeScale = 1f;
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return EngineHost.keysDown.Contains(key); }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
        public static int sleepTimeout;
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        internal static readonly SortedDictionary<string, int> ints = new SortedDictionary<string, int>();

        public static int GetInt(string key) { return GetInt(key, 0); }

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return ints.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value) { ints[key] = value; }

        public static void DeleteAll() { ints.Clear(); }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>The asset the host registered at that path, or null.</summary>
        public static Object Load(string path)
        {
            Object asset;
            return assets.TryGetValue(path, out asset) ? asset : null;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { EngineHost.Log(message == null ? "Null" : message.ToString()); }
    }

    public static class GUI
    {
        /// <summary>True in the OnGUI pass where the host presses the button with this text.</summary>
        public static bool Button(Rect position, string text) { return EngineHost.guiPress == text; }
    }

    public static class Gizmos
    {
        public static Color color = Color.white;

        public static void DrawSphere(Vector3 center, float radius) { Debug.Log("Gizmos.DrawSphere " + center + " radius " + radius + " " + color); }

        public static void DrawWireSphere(Vector3 center, float radius) { Debug.Log("Gizmos.DrawWireSphere " + center + " radius " + radius + " " + color); }

        public static void DrawLine(Vector3 from, Vector3 to) { Debug.Log("Gizmos.DrawLine " + from + " to " + to + " " + color); }
    }
}
