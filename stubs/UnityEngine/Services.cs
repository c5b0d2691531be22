// Stand-in for the Unity engine: Time, Input, PlayerPrefs, Screen, Application, Debug and the
// SceneManager, kept in memory and driven by Host.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get { return (float)Host.time; } }
        public static float deltaTime { get { return Host.deltaTime; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        /// <summary>
        /// Gives the fixed step here, unlike Unity, where it is the real time since the last frame,
        /// unaffected by timeScale.
        /// </summary>
        public static float unscaledDeltaTime { get { return fixedDeltaTime; } }
        public static int frameCount { get { return Host.frameCount; } }
    }

    public enum KeyCode { Space, UpArrow, DownArrow, RightArrow, LeftArrow, Delete, Home, P, R, U, Y, Mouse0 }

    public static class Input
    {
        public static Vector3 mousePosition { get; internal set; }
        internal static string[] joysticks = new string[0];

        /// <summary>
        /// An unknown axis name gives 0 in this stub, unlike Unity, which throws an
        /// ArgumentException for an axis that is not set up; GetButton and its variants likewise
        /// give false.
        /// </summary>
        public static float GetAxis(string axisName) { return Host.axes.TryGetValue(axisName, out float v) ? v : 0f; }
        /// <summary>
        /// Snaps to -1, 0 or 1 here, unlike Unity, where analogue input keeps its fractional raw
        /// value.
        /// </summary>
        public static float GetAxisRaw(string axisName) { float v = GetAxis(axisName); return v > 0f ? 1f : v < 0f ? -1f : 0f; }
        public static bool GetButton(string buttonName) { return Host.held.Contains(buttonName); }
        public static bool GetButtonDown(string buttonName) { return Host.down.Contains(buttonName); }
        public static bool GetButtonUp(string buttonName) { return Host.up.Contains(buttonName); }
        public static bool GetKey(KeyCode key) { return GetButton("key:" + key); }
        public static bool GetKeyDown(KeyCode key) { return GetButtonDown("key:" + key); }
        public static bool GetKeyUp(KeyCode key) { return GetButtonUp("key:" + key); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
        public static string[] GetJoystickNames() { return joysticks; }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Held only in memory, so values are lost when the process ends, unlike Unity, which
        /// stores them on disk.
        /// </summary>
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static bool HasKey(string key) { return prefs.ContainsKey(key); }
        public static int GetInt(string key) { return prefs.TryGetValue(key, out object v) && v is int i ? i : 0; }
        public static float GetFloat(string key) { return prefs.TryGetValue(key, out object v) && v is float f ? f : 0f; }
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static void SetFloat(string key, float value) { prefs[key] = value; }
        public static void DeleteAll() { prefs.Clear(); }
    }

    public struct Resolution
    {
        public int width, height, refreshRate;
        public override string ToString() { return width + " x " + height + " @ " + refreshRate + "Hz"; }
    }

    public static class Screen
    {
        static Resolution[] modes = DefaultModes();
        public static bool fullScreen { get; set; }
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;

        /// <summary>The display's modes, lowest first as the engine lists them; settable for tests.</summary>
        public static Resolution[] resolutions { get { return modes.ToArray(); } set { modes = value.ToArray(); } }
        /// <summary>
        /// Mirrors the window size here, unlike Unity, which reports the desktop resolution when
        /// the player runs windowed.
        /// </summary>
        public static Resolution currentResolution { get { return new Resolution { width = width, height = height, refreshRate = 60 }; } }

        public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; fullScreen = fullscreen; }

        static Resolution[] DefaultModes()
        {
            return new[] { (1280, 720), (1280, 800), (1600, 900), (1920, 1080) }
                .Select(m => new Resolution { width = m.Item1, height = m.Item2, refreshRate = 60 }).ToArray();
        }

        internal static void Reset() { modes = DefaultModes(); width = 1920; height = 1080; fullScreen = false; }
    }

    public static class Application
    {
        /// <summary>Recorded, not carried out: whether Quit was called and the URLs opened.</summary>
        public static bool QuitCalled { get; private set; }
        public static readonly List<string> OpenedURLs = new List<string>();

        public static void Quit() { QuitCalled = true; }
        public static void OpenURL(string url) { OpenedURLs.Add(url); }

        internal static void Reset() { QuitCalled = false; OpenedURLs.Clear(); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene { buildIndex = Host.activeScene }; }
        public static void LoadScene(int sceneBuildIndex) { Host.RequestScene(sceneBuildIndex); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return Host.RequestScene(sceneBuildIndex); }
    }
}
