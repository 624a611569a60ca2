// Stand-in for the Unity engine (UnityEngine): Application (scene loads through the host's build settings, device facts).
using System.IO;

namespace UnityEngine {
    public static class Application {
        public static RuntimePlatform platform => Host.Platform;
        public static NetworkReachability internetReachability => Host.Reachability;
        public static string bundleIdentifier { get; set; } = "com.Company.ProductName";
        public static bool runInBackground { get; set; }
        public static int targetFrameRate { get; set; } = -1;
        public static string persistentDataPath {
            get { string p = Path.Combine(Directory.GetCurrentDirectory(), "persistent"); Directory.CreateDirectory(p); return p; }
        }

        public static int loadedLevel => Host.s_Scene;
        public static string loadedLevelName => Host.SceneName(Host.s_Scene);
        public static bool isLoadingLevel => Host.s_PendingScene >= 0;

        /// <summary>The load happens at the end of the frame; the last request of a frame wins.</summary>
        public static void LoadLevel(int index) { Host.RequestLoad(index, null); }
        public static void LoadLevel(string name) { Host.RequestLoad(Host.SceneIndex(name), name); }
        public static AsyncOperation LoadLevelAsync(int index) { return Host.RequestLoad(index, null); }
        public static AsyncOperation LoadLevelAsync(string levelName) { return Host.RequestLoad(Host.SceneIndex(levelName), levelName); }

        public static void OpenURL(string url) { Host.Print("open url: " + url); }
        public static void Quit() { Host.SendToAll("OnApplicationQuit", null); Host.Print("quit"); }
    }
}
