// Stand-in for UnityEngine's Application: the save folder, the app's identity, the network state,
// opening a URL and quitting (printed for the host).
using System;
using System.IO;

namespace UnityEngine
{
    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "bike-runner-host");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// identifier, version, isEditor and internetReachability return fixed values, while Unity
        /// reads them from the build and the device.
        /// </summary>
        public static string identifier
        {
            get { return "com.example.game"; }
        }

        public static string version
        {
            get { return "1.0"; }
        }

        public static bool isEditor
        {
            get { return false; }
        }

        public static NetworkReachability internetReachability
        {
            get { return NetworkReachability.ReachableViaLocalAreaNetwork; }
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("[open url] " + url);
        }

        public static void Quit()
        {
            // Quit only prints and sets Engine.QuitRequested, while Unity closes the player.
            Console.WriteLine("[quit]");
            Engine.QuitRequested = true;
        }
    }
}
