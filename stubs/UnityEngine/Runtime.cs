// Stand-in for the Unity engine's runtime services: Time, Input, KeyCode, Screen, Application, Debug, Camera, GL.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        static long s_Frames;
        static double s_PausedSeconds;

        /// <summary>
        /// Game time is frames divided by 30, a fixed step, unlike Unity, where time grows by each
        /// frame's measured deltaTime.
        /// </summary>
        public static float time { get { return (float)(s_Frames / 30.0); } }
        public static float deltaTime { get { return Engine.FrameTime; } }
        /// <summary>
        /// This is frame time plus the seconds added by Player.Pause, so it is deterministic,
        /// unlike Unity, which reads a wall clock.
        /// </summary>
        public static float realtimeSinceStartup { get { return (float)(s_Frames / 30.0 + s_PausedSeconds); } }

        internal static void Advance() { s_Frames++; }

        /// <summary>Time that passes while the app is in the background: real time only.</summary>
        internal static void AdvanceRealtime(float seconds) { s_PausedSeconds += seconds; }
    }

    public enum KeyCode
    {
        None = 0,
        Space = 32,
        KeypadEnter = 271
    }

    /// <summary>Fed by the Player: the pointer (mouse button 0) and keys, with Down/Up true only on their frame.</summary>
    public static class Input
    {
        internal static Vector3 s_MousePosition;
        internal static bool s_Mouse;
        internal static bool s_MouseDown;
        internal static bool s_MouseUp;
        internal static KeyCode s_Key;
        internal static KeyCode s_KeyDown;

        public static Vector3 mousePosition { get { return s_MousePosition; } }
        public static bool GetMouseButton(int button) { return button == 0 && s_Mouse; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && s_MouseDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && s_MouseUp; }
        public static bool GetKey(KeyCode key) { return key != KeyCode.None && s_Key == key; }
        public static bool GetKeyDown(KeyCode key) { return key != KeyCode.None && s_KeyDown == key; }

        internal static void EndFrame()
        {
            s_MouseDown = false;
            s_MouseUp = false;
            s_KeyDown = KeyCode.None;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is fixed at 1136x640 here, whatever device or window size is in use.
        /// </summary>
        public static int width { get { return 1136; } }
        public static int height { get { return 640; } }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        WebGLPlayer = 17
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public enum LogType
    {
        Error,
        Assert,
        Warning,
        Log,
        Exception
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        /// <summary>
        /// Fixed values: the platform is always Android and the version always "1.0", unlike Unity,
        /// which reports the running platform and the project's version.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static string dataPath { get { return Path.Combine(AppContext.BaseDirectory, "Assets"); } }
        public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }
        public static string persistentDataPath { get; set; }
        public static string version { get { return "1.0"; } }
        public static string identifier { get { return "com.example.game"; } }
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static bool genuineCheckAvailable { get { return false; } }
        public static bool genuine { get { return false; } }

        /// <summary>
        /// The URL is only printed to the console, unlike Unity, which opens it in the browser or
        /// handler.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            logMessageReceived?.Invoke(condition, stackTrace, type);
        }
    }

    public static class Debug
    {
        static void Write(string level, object message, LogType type, string stackTrace = "")
        {
            string text = message == null ? "Null" : message.ToString();
            Console.WriteLine("[" + level + "] " + text);
            Application.RaiseLog(text, stackTrace, type);
        }

        public static void Log(object message) { Write("Log", message, LogType.Log); }
        public static void LogWarning(object message) { Write("Warning", message, LogType.Warning); }
        public static void LogError(object message) { Write("Error", message, LogType.Error); }
        public static void LogException(Exception exception)
        {
            Console.Error.WriteLine(exception);
            Write("Error", exception.GetType().Name + ": " + exception.Message, LogType.Exception, exception.StackTrace ?? "");
        }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
    }

    /// <summary>The one camera: screen points are world points.</summary>
    public sealed class Camera : Behaviour
    {
        static Camera s_Main;

        public static Camera main
        {
            get
            {
                if (!s_Main)
                {
                    GameObject go = new GameObject("Main Camera");
                    s_Main = go.AddComponent<Camera>();
                }
                return s_Main;
            }
        }

        /// <summary>
        /// The point comes back unchanged, unlike Unity, which projects it through the camera's
        /// view and projection.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
    }

    /// <summary>Low-level drawing: nothing is drawn here.</summary>
    public static class GL
    {
        public const int LINES = 1;
        public const int TRIANGLES = 4;

        public static void Begin(int mode) { }
        public static void End() { }
        public static void Color(Color c) { }
        public static void Vertex(Vector3 v) { }
        public static void LoadOrtho() { }
        public static void PushMatrix() { }
        public static void PopMatrix() { }
    }
}
