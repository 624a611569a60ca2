// Stand-in for the Unity engine (UnityEngine): renderers, materials, shaders, textures, lights and particle systems (state only).
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public class Renderer : Component {
        public bool enabled = true;
        public Material sharedMaterial;
        Material own;
        // The first get gives this renderer its own copy of the shared material, as in Unity.
        public Material material {
            get {
                if (own == null || sharedMaterial != own) {
                    var src = sharedMaterial ?? new Material((Shader)null) { name = "Default-Material" };
                    own = new Material(src) { name = src.name + " (Instance)" };
                    sharedMaterial = own;
                }
                return own;
            }
            set { sharedMaterial = own = value; }
        }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class TrailRenderer : Renderer {
        public float time = 5f;
        /// <summary>
        /// Does nothing, since this stub keeps no trail points, whereas Unity's Clear removes every
        /// point of the trail.
        /// </summary>
        public void Clear() { }
    }

    public class Shader : Object {
        static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();
        // Every shader name is known here; the same name gives the same shader.
        public static Shader Find(string name) {
            if (!found.TryGetValue(name, out var s) || s == null) found[name] = s = new Shader { name = name };
            return s;
        }
    }

    public class Material : Object {
        public Shader shader;
        readonly Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        public Material(Shader shader) { this.shader = shader; vectors["_Color"] = Color.white; name = shader != null ? shader.name : ""; }
        public Material(Material source) {
            shader = source.shader; name = source.name;
            foreach (var kv in source.vectors) vectors[kv.Key] = kv.Value;
            foreach (var kv in source.floats) floats[kv.Key] = kv.Value;
            foreach (var kv in source.textures) textures[kv.Key] = kv.Value;
        }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public void SetColor(string name, Color c) { vectors[name] = c; }
        public Color GetColor(string name) => vectors.TryGetValue(name, out var v) ? (Color)v : new Color(0, 0, 0, 0);
        public void SetVector(string name, Vector4 v) { vectors[name] = v; }
        public Vector4 GetVector(string name) => vectors.TryGetValue(name, out var v) ? v : Vector4.zero;
        public void SetFloat(string name, float f) { floats[name] = f; }
        public float GetFloat(string name) => floats.TryGetValue(name, out var f) ? f : 0f;
        public void SetTexture(string name, Texture t) { textures[name] = t; }
        public Texture GetTexture(string name) => textures.TryGetValue(name, out var t) ? t : null;
    }

    public class Texture : Object {
        public int width { get; protected set; }
        public int height { get; protected set; }
        public TextureWrapMode wrapMode;
    }

    public class Texture2D : Texture {
        public TextureFormat format;
        public bool mipChain;
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) {
            this.width = width; this.height = height; this.format = format; this.mipChain = mipChain;
        }
        // Takes the size from a PNG's IHDR chunk; other data fails and leaves Unity's 8x8 "bad image".
        public bool LoadImage(byte[] data) {
            byte[] sig = { 137, 80, 78, 71, 13, 10, 26, 10 };
            bool png = data != null && data.Length >= 24 && data[12] == 'I' && data[13] == 'H' && data[14] == 'D' && data[15] == 'R';
            for (int i = 0; png && i < 8; i++) png = data[i] == sig[i];
            if (!png) { width = height = 8; return false; }
            width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
            height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
            format = TextureFormat.RGBA32;
            return true;
        }
        /// <summary>
        /// Does nothing, since this stub holds no pixel data to upload, unlike Unity, which sends
        /// pending pixel changes to the GPU.
        /// </summary>
        public void Apply() { }
    }

    public class Light : Behaviour {
        public float intensity = 1f, range = 10f;
        public Color color = Color.white;
    }

    public class ParticleSystem : Component {
        bool playing, paused;
        public bool isPlaying => playing && !paused;
        public bool isPaused => paused;
        public bool isStopped => !playing;
        public void Play(bool withChildren = true) { foreach (var p in Systems(withChildren)) { p.playing = true; p.paused = false; } }
        public void Stop(bool withChildren = true) { foreach (var p in Systems(withChildren)) { p.playing = p.paused = false; } }
        public void Pause(bool withChildren = true) { foreach (var p in Systems(withChildren)) if (p.playing) p.paused = true; }
        /// <summary>
        /// Does nothing, since this stub holds no particles, whereas Unity's Clear removes the
        /// particles already emitted.
        /// </summary>
        public void Clear(bool withChildren = true) { }
        ParticleSystem[] Systems(bool withChildren) => withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
    }
}
