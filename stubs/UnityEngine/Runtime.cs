// Stand-in for Unity's player services (UnityEngine): Time, Application, Screen, Input, Debug
// and IMGUI's GUILayout.Button. The host (example or tests) sets the paths, the screen and
// the keys and labels pressed; the phone's browser and mail app are devices, so OpenURL logs.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; } = 0.05f;
        public static int frameCount { get; internal set; }
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static string dataPath = string.Empty;
        public static string persistentDataPath = string.Empty;
        public static string temporaryCachePath = string.Empty;
        public static readonly List<string> OpenedURLs = new List<string>();

        public static void OpenURL(string url)
        {
            OpenedURLs.Add(url);
            Debug.Log("OpenURL: " + url);
        }
    }

    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

    public static class Screen
    {
        static ScreenOrientation current = ScreenOrientation.Portrait;
        public static int width = 1080;
        public static int height = 1920;
        public static bool autorotateToPortrait, autorotateToLandscapeLeft, autorotateToLandscapeRight, autorotateToPortraitUpsideDown;

        // Reads the device's orientation; asking for AutoRotation leaves it where the device is.
        public static ScreenOrientation orientation
        {
            get { return current; }
            set { if (value != ScreenOrientation.AutoRotation) current = value; }
        }
    }

    public enum KeyCode { None, Escape, Z }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        // The host presses a key: GetKeyDown answers true for this frame, GetKey until Release.
        public static void Press(KeyCode key) { held.Add(key); down.Add(key); }
        public static void Release(KeyCode key) { held.Remove(key); }
        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        internal static void EndFrame() { down.Clear(); }
        internal static void Clear() { held.Clear(); down.Clear(); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public static class GUILayout
    {
        internal static readonly HashSet<string> pressed = new HashSet<string>();

        // The host presses an IMGUI button: it answers true once, in the next OnGUI.
        public static void Press(string label) { pressed.Add(label); }
        public static bool Button(string text) { return pressed.Remove(text); }
    }
}
