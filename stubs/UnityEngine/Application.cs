// Stand-in for UnityEngine.Application: the data paths (the repo's Assets unless the host says
// otherwise), the platform (a desktop player), the frame rate, Quit, screenshots and level loading.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>The Assets folder: set by the host; by default the nearest Assets folder above the program.</summary>
        public static string dataPath = FindAssets();
        /// <summary>The folder for PlayerPrefs and downloads: set by the host.</summary>
        public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "persistent");
        static string streamingAssetsValue;
        /// <summary>dataPath + "/StreamingAssets" unless the host sets another folder.</summary>
        public static string streamingAssetsPath
        {
            get { return streamingAssetsValue ?? dataPath + "/StreamingAssets"; }
            set { streamingAssetsValue = value; }
        }
        public static int targetFrameRate = 30;
        public static readonly RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
        public static bool isPlaying { get { return true; } }
        /// <summary>The network as the host says it is: the local network by default.</summary>
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        static string FindAssets()
        {
            for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
                if (Directory.Exists(Path.Combine(d.FullName, "Assets"))) return Path.Combine(d.FullName, "Assets");
            return Path.Combine(Environment.CurrentDirectory, "Assets");
        }

        public static void Quit() { Engine.quit = true; }

        public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }

        /// <summary>Nothing is drawn, so the screenshot is a blank file, written at the end of the frame
        /// under persistentDataPath as the engine does on a device.</summary>
        public static void CaptureScreenshot(string filename)
        {
            string path = Path.IsPathRooted(filename) ? filename : Path.Combine(persistentDataPath, filename);
            Engine.Post(() =>
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllBytes(path, new byte[0]);
            });
        }

        /// <summary>There are no scenes: the load is done at once.</summary>
        public static AsyncOperation LoadLevelAdditiveAsync(string levelName)
        {
            Debug.Log("Application.LoadLevelAdditiveAsync: " + levelName);
            return new AsyncOperation();
        }
    }

    /// <summary>A load that is already done: a coroutine that yields it goes on at the next frame.</summary>
    public class AsyncOperation : YieldInstruction
    {
    }
}
