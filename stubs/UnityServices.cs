// Stand-in for Unity's Time, Input, KeyCode, Application, Debug and Camera. The host (example/ and
// tests) presses keys and moves the pointer for the next frame through the members marked for it.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode
    {
        Escape, Return, KeypadEnter, Tab, Delete, LeftArrow, RightArrow, KeypadPlus, KeypadMinus, F5, E, N
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> PendingKeys = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> FrameKeys = new HashSet<KeyCode>();
        private static readonly HashSet<int> PendingReleases = new HashSet<int>();
        private static readonly HashSet<int> FrameReleases = new HashSet<int>();
        private static readonly Dictionary<string, float> PendingAxes = new Dictionary<string, float>();
        private static readonly Dictionary<string, float> FrameAxes = new Dictionary<string, float>();

        /// <summary>Where the pointer is; the host moves it.</summary>
        public static Vector3 mousePosition { get; set; }

        public static bool GetKeyDown(KeyCode key) { return FrameKeys.Contains(key); }
        public static bool GetMouseButtonUp(int button) { return FrameReleases.Contains(button); }
        public static float GetAxis(string axisName) { return FrameAxes.TryGetValue(axisName, out float value) ? value : 0f; }

        /// <summary>For the host: the key is down during the next frame.</summary>
        public static void PressKey(KeyCode key) { PendingKeys.Add(key); }

        /// <summary>For the host: the mouse button comes up during the next frame.</summary>
        public static void ReleaseMouseButton(int button) { PendingReleases.Add(button); }

        /// <summary>For the host: the axis (such as "Mouse ScrollWheel") reads this value during the next frame.</summary>
        public static void SetAxis(string axisName, float value) { PendingAxes[axisName] = value; }

        internal static void BeginFrame()
        {
            Move(PendingKeys, FrameKeys);
            Move(PendingReleases, FrameReleases);
            FrameAxes.Clear();
            foreach (KeyValuePair<string, float> axis in PendingAxes)
            {
                FrameAxes[axis.Key] = axis.Value;
            }
            PendingAxes.Clear();
        }

        internal static void EndFrame()
        {
            FrameKeys.Clear();
            FrameReleases.Clear();
            FrameAxes.Clear();
        }

        internal static void ResetAll()
        {
            PendingKeys.Clear();
            PendingReleases.Clear();
            PendingAxes.Clear();
            EndFrame();
            mousePosition = Vector3.zero;
        }

        private static void Move<T>(HashSet<T> from, HashSet<T> to)
        {
            to.Clear();
            to.UnionWith(from);
            from.Clear();
        }
    }

    public static class Application
    {
        /// <summary>The folder the game's data lies in; the host sets it.</summary>
        public static string dataPath { get; set; } = Directory.GetCurrentDirectory();

        /// <summary>For the host: Quit was called, and its loop should end.</summary>
        public static bool IsQuitRequested { get; internal set; }

        public static void Quit()
        {
            IsQuitRequested = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine(message); }
        public static void LogException(Exception exception) { Console.Error.WriteLine(exception); }
    }

    public class Camera : Behaviour
    {
        internal static Camera Main;

        /// <summary>The scene's camera, made on first use.</summary>
        public static Camera main
        {
            get
            {
                if (Main == null)
                {
                    Main = new GameObject("Main Camera").AddComponent<Camera>();
                }
                return Main;
            }
        }

        /// <summary>The screen and the world share one plane here, so the point is given back as it is.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return position;
        }
    }
}
