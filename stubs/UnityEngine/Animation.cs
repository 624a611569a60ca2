// Stand-in for the Unity engine (UnityEngine): Animator and the legacy Animation (parameters and states, no playback).
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine {
    public class AnimationClip : Object {
        public float length;
        public WrapMode wrapMode;
    }

    [Serializable]
    public class AnimationState {
        public string name;
        public AnimationClip clip;
        public bool enabled;
        public float speed = 1f, time, weight;
        public WrapMode wrapMode;
        public float length => clip != null ? clip.length : 0f;
        public float normalizedTime { get { return length > 0 ? time / length : 0f; } set { time = value * length; } }
    }

    public class Animation : Behaviour {
        public AnimationClip clip;
        public bool playAutomatically = true;
        public WrapMode wrapMode;
        List<AnimationState> states = new List<AnimationState>();
        public AnimationState this[string name] => states.Find(s => s.name == name);
        public void AddClip(AnimationClip clip, string newName) {
            RemoveClip(newName);
            states.Add(new AnimationState { name = newName, clip = clip, wrapMode = clip.wrapMode != WrapMode.Default ? clip.wrapMode : wrapMode });
        }
        public void RemoveClip(string name) { states.RemoveAll(s => s.name == name); }
        public int GetClipCount() => states.Count;
        /// <summary>
        /// Stays true until Stop or another Play, because time never advances here; in Unity a clip
        /// that does not loop stops at its end.
        /// </summary>
        public bool isPlaying => states.Exists(s => s.enabled);
        public bool IsPlaying(string name) { var s = this[name]; return s != null && s.enabled; }
        public bool Play() {
            if (clip == null) return false;
            if (this[clip.name] == null) AddClip(clip, clip.name);
            return Play(clip.name);
        }
        // Stops the other states; a state already playing is not rewound.
        public bool Play(string animation) {
            var st = this[animation];
            if (st == null) { Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!"); return false; }
            foreach (var s in states) if (s != st) { s.enabled = false; s.time = 0; s.weight = 0; }
            st.enabled = true; st.weight = 1;
            return true;
        }
        /// <summary>
        /// Switches at once and ignores fadeLength, unlike Unity, which blends to the new state
        /// over that many seconds.
        /// </summary>
        public void CrossFade(string animation, float fadeLength = 0.3f) { Play(animation); }
        public void Stop() { foreach (var s in states) { s.enabled = false; s.time = 0; } }
        public void Stop(string name) { var s = this[name]; if (s != null) { s.enabled = false; s.time = 0; } }
    }

    public struct AnimatorStateInfo {
        public int fullPathHash, shortNameHash;
        public float normalizedTime, length, speed;
        public int nameHash => fullPathHash;
        public bool IsName(string name) { int h = Animator.StringToHash(name); return h == fullPathHash || h == shortNameHash; }
    }

    public class Animator : Behaviour {
        [Serializable]
        class Param { public int hash; public float f; public int i; public bool b; }
        public float speed = 1f;
        List<Param> parameters = new List<Param>();
        string state = "";
        float stateTime;
        Param P(int id) {
            var p = parameters.Find(x => x.hash == id);
            if (p == null) parameters.Add(p = new Param { hash = id });
            return p;
        }
        public void SetInteger(string name, int v) { P(StringToHash(name)).i = v; }
        public void SetInteger(int id, int v) { P(id).i = v; }
        public int GetInteger(string name) => P(StringToHash(name)).i;
        public int GetInteger(int id) => P(id).i;
        public void SetFloat(string name, float v) { P(StringToHash(name)).f = v; }
        public void SetFloat(int id, float v) { P(id).f = v; }
        public float GetFloat(string name) => P(StringToHash(name)).f;
        public float GetFloat(int id) => P(id).f;
        public void SetBool(string name, bool v) { P(StringToHash(name)).b = v; }
        public void SetBool(int id, bool v) { P(id).b = v; }
        public bool GetBool(string name) => P(StringToHash(name)).b;
        public bool GetBool(int id) => P(id).b;
        /// <summary>
        /// The trigger stays set until ResetTrigger; in Unity a transition that uses a trigger
        /// clears it.
        /// </summary>
        public void SetTrigger(string name) { P(StringToHash(name)).b = true; }
        public void SetTrigger(int id) { P(id).b = true; }
        public void ResetTrigger(string name) { P(StringToHash(name)).b = false; }
        public void ResetTrigger(int id) { P(id).b = false; }
        // stateName as "Layer.State" or "State"; nothing is played, the state is only recorded.
        public void Play(string stateName, int layer = -1, float normalizedTime = 0f) { state = stateName; stateTime = normalizedTime; }
        /// <summary>
        /// layerIndex is ignored and length is 0; normalizedTime stays as Play set it, while in
        /// Unity it advances as the state plays.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo {
            fullPathHash = StringToHash(state), shortNameHash = StringToHash(state.Substring(state.LastIndexOf('.') + 1)),
            normalizedTime = stateTime, speed = speed };

        static uint[] crcTable;
        // CRC-32 of the UTF-8 name.
        public static int StringToHash(string name) {
            if (crcTable == null) {
                var t = new uint[256];
                for (uint n = 0; n < 256; n++) { uint c = n; for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1; t[n] = c; }
                crcTable = t;
            }
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in Encoding.UTF8.GetBytes(name ?? "")) crc = crcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
            return (int)(crc ^ 0xFFFFFFFFu);
        }
    }
}
