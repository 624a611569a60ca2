// Stand-in for the Unity engine (UnityEngine): Resources (files under Host.ResourcesPath) and TextAsset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine {
    public class TextAsset : Object {
        internal byte[] m_Bytes = new byte[0];
        public byte[] bytes => m_Bytes;
        public string text => Encoding.UTF8.GetString(m_Bytes);
        public override string ToString() { return text; }
    }

    public static class Resources {
        static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();
        internal static void Clear() { s_Loaded.Clear(); }

        /// <summary>The file path + any extension: a .png as Texture2D, anything else as TextAsset.</summary>
        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path, Type systemTypeInstance) {
            string dir = Path.Combine(Host.ResourcesPath, Path.GetDirectoryName(path) ?? ""), file = Path.GetFileName(path);
            if (!Directory.Exists(dir)) return null;
            foreach (var f in Directory.GetFiles(dir, file + ".*").Concat(Directory.GetFiles(dir, file)).OrderBy(f => f, StringComparer.Ordinal)) {
                // Only .png becomes a texture here, so other image files such as .jpg load as
                // TextAsset, whereas Unity imports them as textures.
                bool png = f.EndsWith(".png", StringComparison.OrdinalIgnoreCase);
                if (!systemTypeInstance.IsAssignableFrom(png ? typeof(Texture2D) : typeof(TextAsset))) continue;
                if (!s_Loaded.TryGetValue(f, out var o)) {
                    byte[] data = File.ReadAllBytes(f);
                    if (png) { var t = new Texture2D(2, 2); t.LoadImage(data); o = t; } else o = new TextAsset { m_Bytes = data };
                    o.name = file;
                    s_Loaded[f] = o;
                }
                return o;
            }
            return null;
        }

        /// <summary>Every object of the type: inactive ones and prefabs too.</summary>
        public static Object[] FindObjectsOfTypeAll(Type type) { return Host.FindAll(type, true); }
    }
}
