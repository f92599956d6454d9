// Stand-in for the engine's device side: input the host sets, screen, camera, saved values,
// application and log.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { RightArrow, UpArrow }

    /// <summary>
    /// The host presses and releases keys and taps between frames; each change is seen in the one
    /// next frame.
    /// </summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> pendingDown = new HashSet<KeyCode>(), pendingUp = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static bool pendingTap, tap;

        public static void PressKey(KeyCode key) { pendingDown.Add(key); }
        public static void ReleaseKey(KeyCode key) { pendingUp.Add(key); }
        public static void Tap() { pendingTap = true; }

        internal static void BeginFrame()
        {
            down.UnionWith(pendingDown); up.UnionWith(pendingUp); tap = pendingTap;
            pendingDown.Clear(); pendingUp.Clear(); pendingTap = false;
        }

        internal static void EndFrame() { down.Clear(); up.Clear(); tap = false; }

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        public static int touchCount { get { return tap ? 1 : 0; } }
        public static bool GetMouseButtonUp(int button) { return tap && button == 0; }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public float aspect { get { return (float)Screen.width / Screen.height; } }

        /// <summary>The Camera on the first active object tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                    if (go.GetComponent<Camera>() != null) return go.GetComponent<Camera>();
                return null;
            }
        }
    }

    /// <summary>Saved values, kept for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { int v; return ints.TryGetValue(key, out v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { ints[key] = value; }
        public static void DeleteKey(string key) { ints.Remove(key); }
    }

    public enum RuntimePlatform { Android, IPhonePlayer, OSXPlayer }

    public static class Application
    {
        public static int targetFrameRate = -1;

        /// <summary>The game is an Android build.</summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

        /// <summary>The last address opened.</summary>
        public static string openedURL { get; private set; }

        public static void OpenURL(string url)
        {
            openedURL = url;
            Debug.Log("Open URL: " + url);
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }

        /// <summary>No renderer: draws nothing.</summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    /// <summary>Editor drawing; no renderer here, so it draws nothing.</summary>
    public static class Gizmos
    {
        public static Color color;

        public static void DrawLine(Vector3 from, Vector3 to) { }
    }
}
