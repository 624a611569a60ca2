// Stand-in for the Unity engine (UnityEngine): AudioSource, AudioClip and AudioListener (state only; played sounds are printed).
using System;

namespace UnityEngine {
    public class AudioClip : Object {
        public float length;
    }

    public class AudioListener : Behaviour {
        public static bool pause;
        public static float volume = 1f;
    }

    public class AudioSource : Behaviour {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f, time;
        public bool loop, mute, playOnAwake = true;
        bool playing, paused;
        float oneShotEnd = -1f;
        // Play holds until Stop; a one-shot keeps the source busy for its clip's length (real time).
        public bool isPlaying => playing && !paused || Time.realtimeSinceStartup < oneShotEnd;
        public void Play() {
            if (clip == null) return;
            playing = true; paused = false; time = 0;
            Host.Print("sound: " + clip.name);
        }
        public void Stop() { playing = paused = false; oneShotEnd = -1f; }
        public void Pause() { paused = playing; }
        public void UnPause() { paused = false; }
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) {
            if (clip == null) return;
            if (clip.length > 0 && pitch != 0) oneShotEnd = Math.Max(oneShotEnd, Time.realtimeSinceStartup + clip.length / Math.Abs(pitch));
            Host.Print("sound: " + clip.name);
        }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f) {
            if (clip != null) Host.Print("sound: " + clip.name);
        }
    }
}
