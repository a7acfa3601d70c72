// Stand-in for the Unity engine (UnityEngine.dll): screen, input, device information, quality settings, gizmos and the immediate GUI.
// Plain: a fixed 1280x720 screen, the input the host puts on the device (touches, pointer, held keys, axes), GUI draws nothing.
using System;

namespace UnityEngine
{
    public enum ScreenOrientation { Portrait = 1, LandscapeLeft = 3, Landscape = 3 }
    public enum DeviceOrientation { Portrait = 1, LandscapeLeft = 3 }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        public static int sleepTimeout { get; set; } = -2;

        /// <summary>
        /// In this stub the new size applies at once and fullscreen is ignored, unlike Unity, where
        /// the switch takes effect after the current frame ends and fullscreen is applied.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
    }

    // The device's input: what the host (or a test) puts on the device stays there until it changes it.
    public static class Input
    {
        private static Touch[] s_Touches = new Touch[0];
        private static readonly System.Collections.Generic.HashSet<KeyCode> s_Keys = new System.Collections.Generic.HashSet<KeyCode>();
        private static readonly System.Collections.Generic.Dictionary<string, float> s_Axes = new System.Collections.Generic.Dictionary<string, float>();
        // The frame in which each key last went down or up: the first frame after the host changed it.
        private static readonly System.Collections.Generic.Dictionary<KeyCode, int> s_KeyFrames = new System.Collections.Generic.Dictionary<KeyCode, int>();

        public static int touchCount { get { return s_Touches.Length; } }
        public static Touch[] touches { get { return (Touch[])s_Touches.Clone(); } }
        public static bool touchSupported { get; set; }
        public static Vector3 mousePosition { get; set; }
        /// <summary>
        /// This stub always returns LandscapeLeft, unlike Unity, which reports the device's
        /// physical orientation.
        /// </summary>
        public static DeviceOrientation deviceOrientation { get { return DeviceOrientation.LandscapeLeft; } }

        public static Touch GetTouch(int index)
        {
            if (index < 0 || index >= s_Touches.Length)
                throw new ArgumentException("Index out of bounds.");
            return s_Touches[index];
        }
        public static bool GetKey(KeyCode key) { return s_Keys.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return GetKey(key) && ChangedThisFrame(key); }
        public static bool GetKeyUp(KeyCode key) { return !GetKey(key) && ChangedThisFrame(key); }
        private static bool ChangedThisFrame(KeyCode key) { int frame; return s_KeyFrames.TryGetValue(key, out frame) && frame == Time.frameCount; }
        public static float GetAxis(string axisName) { float value; return s_Axes.TryGetValue(axisName, out value) ? value : 0f; }

        // Set by the host: the fingers on the screen, a key held or let go, an axis' value.
        public static void SetTouches(params Touch[] touches) { s_Touches = (Touch[])touches.Clone(); }
        public static void SetKey(KeyCode key, bool held) { if (held ? s_Keys.Add(key) : s_Keys.Remove(key)) s_KeyFrames[key] = Time.frameCount + 1; }
        public static void SetAxis(string axisName, float value) { s_Axes[axisName] = value; }

        // Nothing pressed or touched, as a device starts.
        public static void Reset()
        {
            s_Touches = new Touch[0];
            s_Keys.Clear();
            s_KeyFrames.Clear();
            s_Axes.Clear();
            touchSupported = false;
            mousePosition = Vector3.zero;
        }
    }

    public enum KeyCode
    {
        Return = 13,
        Escape = 27,
        Space = 32,
        Minus = 45,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        Home = 278, End, PageUp, PageDown,
        F9 = 290,
        RightShift = 303, LeftShift = 304, LeftControl = 306
    }

    /// <summary>
    /// deviceModel and the graphics values are fixed in this stub, unlike Unity, which reads them
    /// from the actual device and graphics hardware.
    /// </summary>
    public static class SystemInfo
    {
        public static string deviceModel { get { return "PC"; } }
        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
        public static int graphicsMemorySize { get { return 0; } }
        public static string graphicsDeviceName { get { return "Null Device"; } }
        public static string graphicsDeviceVendor { get { return "None"; } }
        public static string graphicsDeviceVersion { get { return "NULL 1.0"; } }
    }

    public struct NetworkPlayer
    {
        public string ipAddress { get; internal set; }
    }

    public static class Network
    {
        // This machine, by its first IPv4 address.
        public static NetworkPlayer player
        {
            get
            {
                string ip = "127.0.0.1";
                try
                {
                    foreach (System.Net.IPAddress a in System.Net.Dns.GetHostAddresses(System.Net.Dns.GetHostName()))
                    {
                        if (a.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork && !System.Net.IPAddress.IsLoopback(a))
                        {
                            ip = a.ToString();
                            break;
                        }
                    }
                }
                catch (System.Net.Sockets.SocketException)
                {
                }
                return new NetworkPlayer { ipAddress = ip };
            }
        }
    }

    public static class QualitySettings
    {
        public static void SetQualityLevel(int index) { }
    }

    public static class Gizmos
    {
        public static void DrawCube(Vector3 center, Vector3 size) { }
    }

    public static class GUIUtility
    {
        // The clipboard of this process.
        public static string systemCopyBuffer { get; set; } = "";
    }

    public class GUIStyle
    {
        public GUIStyle() { }
        public GUIStyle(GUIStyle other)
        {
            if (other == null) return;
            // This stub copies only fontSize, unlike Unity's copy constructor, which copies all of
            // the other style's settings.
            fontSize = other.fontSize;
        }

        public int fontSize { get; set; }
    }

    public class GUISkin : Object
    {
        public GUIStyle button { get; set; } = new GUIStyle();
        public GUIStyle textArea { get; set; } = new GUIStyle();
    }

    // The immediate GUI draws nothing and is never clicked.
    public static class GUI
    {
        static GUISkin s_Skin;

        public static GUISkin skin
        {
            get { if (s_Skin == null) s_Skin = new GUISkin(); return s_Skin; }
            set { s_Skin = value; }
        }

        public static void Label(Rect position, string text) { }
        public static bool Button(Rect position, string text, GUIStyle style) { return false; }
        /// <summary>
        /// TextArea returns the text passed in, and HorizontalSlider returns the value passed in,
        /// unlike Unity, where the user's typing or dragging changes them.
        /// </summary>
        public static string TextArea(Rect position, string text, GUIStyle style) { return text; }
        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) { return value; }
    }
}
