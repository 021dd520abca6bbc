// Stands in for the Unity engine: typed input, time, the log, the application, the screen and saved settings (kept in memory).
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public static class Input {
        internal static string[] pressed = new string[0];
        internal static Vector3 mouseMovement;
        public static Vector3 mousePosition { get; internal set; }

        public static bool GetButtonDown(string buttonName) {
            return Array.IndexOf(pressed, buttonName) >= 0;
        }

        public static bool GetKeyDown(string name) {
            return Array.IndexOf(pressed, name) >= 0;
        }

        // "Mouse X" and "Mouse Y" are the mouse's movement in this frame.
        public static float GetAxis(string axisName) {
            return axisName == "Mouse X" ? mouseMovement.x : axisName == "Mouse Y" ? mouseMovement.y : 0.0f;
        }
    }

    public static class Time {
        public static float timeScale = 1.0f;
        public static float deltaTime { get { return 0.02f * timeScale; } }
    }

    public static class Debug {
        public static void Log(object message) {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message) {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message) {
            Console.WriteLine("Error: " + message);
        }
    }

    public static class Application {
        // The level loads at the end of the frame.
        public static void LoadLevel(string name) {
            Host.pendingLevel = name;
        }

        public static void Quit() {
            Host.quit = true;
        }
    }

    public static class Screen {
        public static bool lockCursor, showCursor;
    }

    public static class PlayerPrefs {
        static Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue) {
            int value;
            return values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value) {
            values[key] = value;
        }

        public static void DeleteAll() {
            values.Clear();
        }
    }
}
