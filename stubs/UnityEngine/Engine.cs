// A plain stand-in for the Unity engine: time, screen, platform and input. What the engine would
// measure or read from the device is plain state that the host sets each frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime;
        public static float time;
    }

    public static class Screen
    {
        public static int width;
        public static int height;
        public static float dpi;
    }

    public enum RuntimePlatform
    {
        LinuxPlayer,
        Android,
        IPhonePlayer,
    }

    public static class Application
    {
        public static RuntimePlatform platform;
        public static bool isEditor;
        public static int targetFrameRate;
        /// <summary>The level last asked for, for the host to load; null when none.</summary>
        public static string levelToLoad;

        public static void LoadLevel(string name)
        {
            Application.levelToLoad = name;
        }
    }

    public static class QualitySettings
    {
        public static string[] names = new string[0];
        public static int pixelLightCount;
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public enum KeyCode
    {
        UpArrow,
        DownArrow,
    }

    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static Vector3 mousePosition;
        /// <summary>The mouse buttons held now (0 left, 1 right, 2 middle).</summary>
        public static bool[] mouseButtons = new bool[3];
        /// <summary>The keys held now, by name: "w", "up", "left", "q"...</summary>
        public static readonly HashSet<string> keys = new HashSet<string>();
        private static bool[] mouseButtonsBefore = new bool[3];

        /// <summary>The host's call at the end of each frame, so a button-down lasts one frame.</summary>
        public static void EndFrame()
        {
            Input.mouseButtonsBefore = (bool[])Input.mouseButtons.Clone();
        }

        public static bool GetMouseButton(int button)
        {
            return Input.mouseButtons[button];
        }

        public static bool GetMouseButtonDown(int button)
        {
            return Input.mouseButtons[button] && !Input.mouseButtonsBefore[button];
        }

        public static bool GetKey(string name)
        {
            return Input.keys.Contains(name);
        }

        public static bool GetKey(KeyCode key)
        {
            return Input.GetKey(key == KeyCode.UpArrow ? "up" : "down");
        }

        /// <summary>"Horizontal": -1 while left or a is held, 1 while right or d, else 0.</summary>
        public static float GetAxis(string axisName)
        {
            var right = Input.GetKey("right") || Input.GetKey("d") ? 1 : 0;
            var left = Input.GetKey("left") || Input.GetKey("a") ? 1 : 0;
            return right - left;
        }
    }
}
