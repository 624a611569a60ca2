// Stand-in for the Unity engine (UnityEngine): Screen (size and dpi set by the host) and SleepTimeout.
namespace UnityEngine {
    public static class Screen {
        public static int width { get; private set; } = 480;
        public static int height { get; private set; } = 800;
        public static float dpi { get; private set; } = 320;
        public static int sleepTimeout = SleepTimeout.SystemSetting;

        public static void SetSize(int w, int h, float dpi) { width = w; height = h; Screen.dpi = dpi; }
        internal static void ResetScreen() { SetSize(480, 800, 320); sleepTimeout = SleepTimeout.SystemSetting; }
    }

    public static class SleepTimeout {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }
}
