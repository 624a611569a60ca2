using System;
using System.Reflection;
using UnityEngine;

namespace Example {
    /// <summary>Small editor-side helpers shared by the scene builders of the menus and tools.</summary>
    public static class Kit {
        /// <summary>AddComponent, then what Unity's serializer gives unset Inspector fields: "" strings,
        /// empty arrays and lists, new instances of serializable classes.</summary>
        public static T Add<T>(GameObject go) where T : Component {
            T c = go.GetComponent<T>() ?? go.AddComponent<T>();
            for (Type t = c.GetType(); t != null && t.Assembly != typeof(Component).Assembly; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    if (f.GetValue(c) != null || f.IsDefined(typeof(NonSerializedAttribute)) || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)) continue;
                    Type ft = f.FieldType;
                    if (ft == typeof(string)) f.SetValue(c, "");
                    else if (ft.IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft.IsClass && !ft.IsAbstract && !typeof(UnityEngine.Object).IsAssignableFrom(ft) && !typeof(Delegate).IsAssignableFrom(ft)
                             && ft.GetConstructor(Type.EmptyTypes) != null) f.SetValue(c, Activator.CreateInstance(ft));
                }
            return c;
        }

        /// <summary>A child object with a component, set up by <paramref name="setup"/>.</summary>
        public static T Obj<T>(string name, GameObject parent, Vector3 pos, Action<T> setup = null) where T : Component {
            T c = Add<T>(Build.Obj(name, parent, pos));
            if (setup != null) setup(c);
            return c;
        }

        /// <summary>A flat button/sprite: a renderer of the given world size (menu scripts hit-test lossyScale).</summary>
        public static GameObject Quad(string name, GameObject parent, Vector3 pos, float w, float h) {
            GameObject go = Build.Obj(name, parent, pos);
            go.transform.localScale = new Vector3(w, h, 1);
            go.AddComponent<MeshRenderer>();
            return go;
        }

        /// <summary>An orthographic camera at z -10 seeing 10 units of height (x -3..3 on the 480x800 screen).</summary>
        public static Camera Camera(string name = "Main Camera", string tag = "MainCamera", float depth = 0) {
            GameObject go = Build.Obj(name, null, new Vector3(0, 0, -10), tag);
            Camera cam = go.AddComponent<Camera>();
            cam.orthographic = true;
            cam.orthographicSize = 5;
            cam.depth = depth;
            return cam;
        }

        public static AudioClip Clip(string name) {
            return new AudioClip { name = name, length = 1 };
        }

        public static Texture2D Tex(string name, int w = 64, int h = 64) {
            return new Texture2D(w, h) { name = name };
        }

        /// <summary>The scene's music for the persistent MyAudioManager.</summary>
        public static void Music(string clip) {
            Obj<MyAudioHelper>("Music", null, Vector3.zero, h => { h.Ac = Clip(clip); h.volume = 0.8f; });
        }
    }
}
