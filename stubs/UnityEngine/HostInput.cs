// Stand-in for the Unity engine (UnityEngine): the host's side of the input device and of the IMGUI log.
using System.Collections.Generic;

namespace UnityEngine {
    public static partial class Host {
        /// <summary>Key held from the next frame (GetKeyDown true in that frame).</summary>
        public static void KeyDown(KeyCode k) { Input.QueueKey(k, true); }
        /// <summary>Key released at the next frame (a frame after its KeyDown at the earliest).</summary>
        public static void KeyUp(KeyCode k) { Input.QueueKey(k, false); }
        /// <summary>Input.mousePosition in screen pixels, origin bottom-left.</summary>
        public static void MouseMove(float x, float y) { Input.QueueMove(x, y); }
        public static void MouseButton(int button, bool down) { Input.QueueButton(button, down); }
        /// <summary>Touch 0 in this phase for the next frame only.</summary>
        public static void Touch(TouchPhase phase, float x, float y) { Input.QueueTouch(phase, x, y); }
        /// <summary>The Nth GUI button or toggle with this label returns true in the next OnGUI pass.</summary>
        public static void Click(string label, int n = 1) { GUI.QueueClick(label, n); }
        /// <summary>What OnGUI drew in the last frame, one line per item.</summary>
        public static IReadOnlyList<string> GuiLog { get { return GUI.lastLog; } }
    }
}
