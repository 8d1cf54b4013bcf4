// Plain stand-in for the Unity engine (UnityEngine): Application, Time, Debug, the inspector attributes and
// the platform enums. No network address is ever opened.
using System;

namespace UnityEngine
{
    public enum SystemLanguage { Chinese, English }

    public enum RuntimePlatform { OSXPlayer, Android }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";
        // The device the host stands in for: an Android phone set to English.
        public static SystemLanguage systemLanguage => SystemLanguage.English;
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static bool runInBackground { get; set; }
        public static string dataPath => AppContext.BaseDirectory;

        // Legacy scene change: the scene is loaded at the end of the current frame.
        public static void LoadLevel(string name) => EngineLoop.pendingScene = name;

        public static void OpenURL(string url) => Debug.Log("Application.OpenURL (not opened): " + url);
    }

    public static class Time
    {
        public static float timeScale
        {
            get => _timeScale;
            set => _timeScale = value < 0f ? 0f : value;
        }
        internal static float _timeScale = 1f;
        public static float deltaTime { get; internal set; }
        public static float time => (float)EngineLoop.time;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
        public static void LogException(Exception exception) => Console.Error.WriteLine("Exception: " + exception);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
}
