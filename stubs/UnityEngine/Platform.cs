// Stand-in for Unity's Time, Input, Screen, Application, Debug and the small settings classes (engine not
// available here): values driven by EngineHost's frames and fed input; the platform is Android.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        static float scale = 1f;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float timeScale { get => scale; set => scale = Math.Max(0f, value); }
        internal static void Reset() { deltaTime = time = unscaledTime = 0; scale = 1f; }
    }

    public enum KeyCode { None = 0, Escape = 27 }
    public enum TouchPhase { Began, Stationary = 2, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        internal static bool pendingDown, pendingUp;
        internal static Vector2 touchPos;
        static TouchPhase? phase;
        static Touch[] current = new Touch[0];

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        /// <summary>
        /// Names here are KeyCode enum names in any case, and an unknown name gives false. Unity
        /// uses its own key names such as "escape" and throws for unknown ones.
        /// </summary>
        public static bool GetKeyDown(string name) => Enum.TryParse(name, true, out KeyCode k) && down.Contains(k);
        public static int touchCount => current.Length;
        public static Touch[] touches => (Touch[])current.Clone();

        // One finger: Began on the frame after TouchDown, then Stationary, Ended on the frame after TouchUp, then gone.
        internal static void NextFrame()
        {
            down.Clear();
            down.UnionWith(pressed);
            pressed.Clear();
            if (pendingDown) { phase = TouchPhase.Began; pendingDown = false; }
            else if (phase == TouchPhase.Began || phase == TouchPhase.Stationary)
            {
                phase = pendingUp ? TouchPhase.Ended : TouchPhase.Stationary;
                pendingUp = false;
            }
            else { phase = null; pendingUp = false; }
            current = phase == null ? new Touch[0] : new[] { new Touch { position = touchPos, phase = phase.Value } };
        }

        internal static void Reset()
        {
            pressed.Clear(); down.Clear();
            pendingDown = pendingUp = false;
            phase = null;
            current = new Touch[0];
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed sizes, unlike Unity, which reports the real display.
        /// </summary>
        public static int width => 720;
        public static int height => 1280;
        public static int sleepTimeout { get; set; } = -2; // the system's setting
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; } = 1;
    }

    public static class SystemInfo
    {
        public static int processorCount => Environment.ProcessorCount;
    }

    public static class Debug
    {
        public static void Log(object message) => EngineHost.AddLog(message?.ToString() ?? "Null");
        public static void LogError(object message) => EngineHost.AddLog("Error: " + (message?.ToString() ?? "Null"));
    }

    public enum RuntimePlatform
    {
        OSXPlayer = 1, WindowsPlayer = 2, IPhonePlayer = 8, Android = 11, WebGLPlayer = 17,
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>
        /// Always Android here, whatever machine runs it, and isEditor is always false.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static bool isEditor => false;
        public static string productName => "MiniGames";
        public static string version => "1.0";
        public static string streamingAssetsPath => Path.GetFullPath(Path.Combine(EngineHost.ResourcesRoot, "..", "StreamingAssets"));
        public static string persistentDataPath { get { Directory.CreateDirectory(EngineHost.DataRoot); return EngineHost.DataRoot; } }
        public static NetworkReachability internetReachability => EngineHost.Reachability;
        public static bool runInBackground { get; set; }
        public static int targetFrameRate { get; set; } = -1;
        public static void Quit() => EngineHost.Quit();
    }
}
