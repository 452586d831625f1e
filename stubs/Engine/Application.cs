// Stand-in for the Unity engine: Application, Debug and the platform enums.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork = 2 }

    /// <summary>The running app: an Android build; OpenURL and Quit print what happened.</summary>
    public static class Application
    {
        /// <summary>Environment variable that moves the saved data (PlayerPrefs) to another folder.</summary>
        public const string DataDirVariable = "GAME_DATA_DIR";

        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int targetFrameRate { get; set; } = -1;

        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable(DataDirVariable);
                if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "zombie-shooter");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        public static void OpenURL(string url) => Console.WriteLine("Application.OpenURL: " + url);

        public static void Quit()
        {
            Console.WriteLine("Application.Quit: the game ends");
            EngineHost.QuitRequested = true;
        }
    }

    /// <summary>Log lines go to standard output, errors and exceptions to standard error.</summary>
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
        public static void LogException(Exception exception) => Console.Error.WriteLine("Exception: " + exception);
    }
}
