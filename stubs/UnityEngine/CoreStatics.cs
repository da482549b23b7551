// Stand-in for the Unity engine (UnityEngine.Time, Input, Touch, Random, Application, Debug, Screen and their enums): game time, host-fed input, seeded randomness, platform facts and logging.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    // Each frame is 0.02 s x timeScale of game time; nothing reads the wall clock.
    public sealed class Time
    {
        static float s_DeltaTime = 0.02f;
        static float s_TimeScale = 1f;
        static int s_FrameCount;

        public static float deltaTime { get { return s_DeltaTime; } }

        public static float timeScale
        {
            get { return s_TimeScale; }
            set
            {
                s_TimeScale = value < 0f ? 0f : value;
                if (s_FrameCount == 0) s_DeltaTime = 0.02f * s_TimeScale;
            }
        }

        internal static void BeginFrame()
        {
            s_FrameCount++;
            s_DeltaTime = 0.02f * s_TimeScale;
        }
    }

    // The host sets the pointer, button 0 and keys (EngineHost.SetMouse / PressKey).
    public sealed class Input
    {
        internal static Vector3 s_MousePosition;
        internal static bool s_Held;
        static bool s_PrevHeld;
        static bool s_Down;
        internal static readonly HashSet<KeyCode> s_PendingKeys = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_Keys = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get { return s_MousePosition; } }
        public static Touch[] touches { get { return new Touch[0]; } }

        // True in the first frame the button is held.
        public static bool GetMouseButtonDown(int button) { return button == 0 && s_Down; }
        public static bool GetMouseButton(int button) { return button == 0 && s_Held; }

        public static bool GetKeyDown(KeyCode key) { return s_Keys.Contains(key); }

        internal static void BeginFrame()
        {
            s_Down = s_Held && !s_PrevHeld;
            s_PrevHeld = s_Held;
            s_Keys.Clear();
            foreach (KeyCode k in s_PendingKeys) s_Keys.Add(k);
            s_PendingKeys.Clear();
        }

        internal static void EndFrame()
        {
            s_Keys.Clear();
        }
    }

    public struct Touch
    {
        public Vector2 position { get; }
        public TouchPhase phase { get; }
    }

    public enum TouchPhase
    {
        Began = 0,
    }

    public enum KeyCode
    {
        Return = 13,
        Space = 32,
    }

    // Seeded by the host (EngineHost.Start); the same seed gives the same game.
    public sealed class Random
    {
        static System.Random s_Rng = new System.Random(0);

        public static void InitState(int seed) { s_Rng = new System.Random(seed); }

        // min inclusive, max exclusive (min when they are equal; (max, min] when max < min).
        public static int Range(int min, int max)
        {
            if (max > min) return min + s_Rng.Next(max - min);
            if (max < min) return min - s_Rng.Next(min - max);
            return min;
        }

        // Both ends inclusive.
        public static float Range(float min, float max)
        {
            float t = s_Rng.Next(16777217) / 16777216f;
            return min + (max - min) * t;
        }
    }

    public enum RuntimePlatform
    {
        WindowsPlayer = 2,
        Android = 11,
    }

    public enum ThreadPriority
    {
        BelowNormal = 1,
        High = 4,
    }

    public sealed class Application
    {
        // A desktop player, so the game reads the mouse.
        public static RuntimePlatform platform { get { return RuntimePlatform.WindowsPlayer; } }

        public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.BelowNormal;

        // $GAME_DATA_DIR, else ~/.local/share/game-data (created if missing).
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(dir))
                    dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "game-data");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        // Sends OnApplicationQuit to the scripts; the host stops after the frame (EngineHost.QuitRequested).
        public static void Quit()
        {
            EngineHost.Quit();
        }
    }

    // Writes to standard output, a line per message.
    public sealed class Debug
    {
        static string Text(object message) { return message != null ? message.ToString() : "Null"; }

        public static void Log(object message) { Console.WriteLine(Text(message)); }
        public static void LogError(object message) { Console.WriteLine(Text(message)); }

        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
    }

    public sealed class Screen
    {
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
    }

    public sealed class HideInInspector : Attribute
    {
    }

    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public abstract class PropertyAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public sealed class RangeAttribute : PropertyAttribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }
}
