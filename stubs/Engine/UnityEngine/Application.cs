// Stand-in for UnityEngine's Application, Screen, RuntimePlatform and Debug.
using System;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXPlayer,
        WindowsEditor,
        IPhonePlayer,
        Android,
        LinuxPlayer
    }

    public static class Application
    {
        /// <summary>
        /// LinuxPlayer unless assigned; Unity's property is read-only and reports the real
        /// platform.
        /// </summary>
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static int targetFrameRate;

        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL: " + url);
        }

        // Ends the run: the frame loop stops.
        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Engine.QuitRequested = true;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed here; Unity's are read-only and give the real screen size.
        /// </summary>
        public static int width = 1080;
        public static int height = 1920;
    }

    public static class Debug
    {
        public static bool logEnabled = true;
        // Unity's flag for development builds; this stand-in runs as a release build.
        public static bool isDebugBuild;

        public static void Log(object message)
        {
            if (logEnabled)
            {
                Console.WriteLine(message);
            }
        }

        public static void LogWarning(object message) { Log("Warning: " + message); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { Log("Error: " + message); }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }
}
