// Stand-in for the Unity engine (UnityEngine): Debug (messages go to Host.Print) and SystemInfo (this machine's cores and memory).
using System;
using System.IO;

namespace UnityEngine {
    public static class Debug {
        static string Text(object m) => m == null ? "Null" : m.ToString();
        public static void Log(object message) { Host.Print(Text(message)); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message) { Host.Print("warning: " + Text(message)); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { Host.Print("error: " + Text(message)); }
        public static void LogError(object message, Object context) { LogError(message); }
        /// <summary>
        /// Draws nothing here; Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f) { }
    }

    public static class SystemInfo {
        public static int processorCount => Environment.ProcessorCount;
        // MB, from /proc/meminfo (MemTotal, kB); elsewhere the memory .NET sees.
        public static int systemMemorySize {
            get {
                try {
                    foreach (var l in File.ReadLines("/proc/meminfo"))
                        if (l.StartsWith("MemTotal:")) return (int)(long.Parse(l.Substring(9).Trim().Split(' ')[0]) / 1024);
                } catch (IOException) { } catch (UnauthorizedAccessException) { }
                return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024));
            }
        }
    }
}
