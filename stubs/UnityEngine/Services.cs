// Stand-in for the Unity engine: Debug, Application, AudioListener and Input (console only, no screen).
using System;
using System.IO;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(Text(message));
        public static void LogError(object message) => Console.WriteLine("Error: " + Text(message));

        /// <summary>Does nothing: there is no screen to draw on.</summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }

        private static string Text(object message) => message == null ? "Null" : message.ToString();
    }

    public static class Application
    {
        public static bool isEditor => false;

        public static string persistentDataPath { get; set; } = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-stand-in");

        public static string identifier { get; set; } = "com.defaultcompany.game";

        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1f;
    }

    /// <summary>Mouse state set and cleared each frame by the EngineHost; only button 0 exists.</summary>
    public static class Input
    {
        internal static bool mouseDown;
        internal static bool mouseUp;

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;

        internal static void clear()
        {
            mouseDown = false;
            mouseUp = false;
        }
    }
}
