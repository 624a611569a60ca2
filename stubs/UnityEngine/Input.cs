// Stand-in for the Unity engine (UnityEngine): Input as a device the host drives, and Cursor.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public static class Input {
        // Host events wait here until the next frame; a frame takes them in order until one
        // changes a key/button/touch that already changed in that frame (so down+up = two frames).
        struct Ev { public char kind; public int code; public bool down; public Vector2 pos; public TouchPhase phase; }
        static readonly List<Ev> queue = new List<Ev>();
        static readonly HashSet<int> held = new HashSet<int>(), downs = new HashSet<int>(), ups = new HashSet<int>();
        static readonly bool[] mouse = new bool[3], mouseDown = new bool[3], mouseUp = new bool[3];
        static Vector3 mousePos;
        static Touch[] touchList = new Touch[0];

        public static Vector3 mousePosition { get { return mousePos; } }
        public static int touchCount { get { return touchList.Length; } }
        public static Touch GetTouch(int index) {
            if (index < 0 || index >= touchList.Length) throw new ArgumentException("Index out of bounds.");
            return touchList[index];
        }
        public static bool GetKey(KeyCode key) { return held.Contains((int)key); }
        public static bool GetKeyDown(KeyCode key) { return downs.Contains((int)key); }
        public static bool GetKeyUp(KeyCode key) { return ups.Contains((int)key); }
        /// <summary>
        /// Only buttons 0 to 2 exist here, and any other index gives false; Unity also reports
        /// further mouse buttons.
        /// </summary>
        public static bool GetMouseButton(int button) { return button >= 0 && button < 3 && mouse[button]; }
        public static bool GetMouseButtonDown(int button) { return button >= 0 && button < 3 && mouseDown[button]; }
        public static bool GetMouseButtonUp(int button) { return button >= 0 && button < 3 && mouseUp[button]; }

        internal static void QueueKey(KeyCode k, bool down) { queue.Add(new Ev { kind = 'k', code = (int)k, down = down }); }
        internal static void QueueButton(int b, bool down) { queue.Add(new Ev { kind = 'b', code = b, down = down }); }
        internal static void QueueMove(float x, float y) { queue.Add(new Ev { kind = 'm', pos = new Vector2(x, y) }); }
        internal static void QueueTouch(TouchPhase p, float x, float y) { queue.Add(new Ev { kind = 't', phase = p, pos = new Vector2(x, y) }); }

        internal static void BeginFrame() {
            var changed = new HashSet<string>();
            int n = 0;
            for (; n < queue.Count; n++) {
                Ev e = queue[n];
                // a move waits for the next frame once a button changed in this one
                string id = e.kind + "" + e.code;
                if (e.kind == 'm' ? changed.Overlaps(new[] { "b0", "b1", "b2" }) : !changed.Add(id)) break;
                switch (e.kind) {
                    case 'k':
                        if (e.down && held.Add(e.code)) downs.Add(e.code);
                        if (!e.down && held.Remove(e.code)) ups.Add(e.code);
                        break;
                    case 'b':
                        if (e.code >= 0 && e.code <= 2) SetButton(e.code, e.down);
                        break;
                    case 'm': mousePos = new Vector3(e.pos.x, e.pos.y, 0); break;
                    case 't':
                        touchList = new[] { new Touch { fingerId = 0, phase = e.phase, position = e.pos } };
                        // touch 0 drives mouse button 0 and its position (simulateMouseWithTouches)
                        mousePos = new Vector3(e.pos.x, e.pos.y, 0);
                        if (e.phase == TouchPhase.Began) SetButton(0, true);
                        if (e.phase == TouchPhase.Ended || e.phase == TouchPhase.Canceled) SetButton(0, false);
                        break;
                }
            }
            queue.RemoveRange(0, n);
        }

        static void SetButton(int b, bool down) {
            if (mouse[b] == down) return;
            mouse[b] = down;
            if (down) mouseDown[b] = true; else mouseUp[b] = true;
        }

        internal static void EndFrame() {
            downs.Clear(); ups.Clear();
            Array.Clear(mouseDown, 0, 3); Array.Clear(mouseUp, 0, 3);
            // Touch 0 lasts a single frame here; in Unity a held touch stays listed each frame, as
            // Stationary or Moved, until it ends.
            touchList = new Touch[0];
        }

        internal static void ResetDevice() {
            queue.Clear(); held.Clear(); EndFrame();
            Array.Clear(mouse, 0, 3);
            mousePos = Vector3.zero;
            GUI.ResetClicks();
        }
    }

    public static class Cursor {
        /// <summary>
        /// This is a plain field in this stub, so setting it only stores the flag; in Unity it
        /// shows or hides the system cursor.
        /// </summary>
        public static bool visible = true;
    }
}
