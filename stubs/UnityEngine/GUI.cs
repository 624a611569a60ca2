// Stand-in for the Unity engine (UnityEngine): IMGUI (GUI, GUILayout, GUIStyle, GUIContent...), recording what is drawn.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine {
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

    [Serializable]
    public class GUIStyleState {
        public Color textColor = Color.black;
        public Texture2D background;
    }

    [Serializable]
    public class GUIStyle {
        public int fontSize;
        public FontStyle fontStyle;
        public TextAnchor alignment;
        public bool wordWrap;
        public float fixedWidth, fixedHeight;
        public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState();

        public GUIStyle() { }
        public GUIStyle(GUIStyle other) {
            fontSize = other.fontSize; fontStyle = other.fontStyle; alignment = other.alignment; wordWrap = other.wordWrap;
            fixedWidth = other.fixedWidth; fixedHeight = other.fixedHeight;
            normal = Copy(other.normal); hover = Copy(other.hover); active = Copy(other.active);
        }
        static GUIStyleState Copy(GUIStyleState s) { return new GUIStyleState { textColor = s.textColor, background = s.background }; }
    }

    public class GUIContent {
        public string text = "";
        public Texture image;
        public string tooltip = "";
        public GUIContent() { }
        public GUIContent(string text) { this.text = text; }
        public GUIContent(Texture image) { this.image = image; }
        public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
    }

    public sealed class GUILayoutOption {
        internal readonly string type; internal readonly float value;
        internal GUILayoutOption(string type, float value) { this.type = type; this.value = value; }
    }

    public static class GUI {
        public delegate void WindowFunction(int id);
        public static Color color = Color.white, backgroundColor = Color.white, contentColor = Color.white;
        public static int depth;
        public static bool enabled = true;
        public static Matrix4x4 matrix = Matrix4x4.identity;

        static List<string> log = new List<string>();
        internal static IReadOnlyList<string> lastLog = new List<string>();
        static List<(string, int)> pending = new List<(string, int)>(), clicks = new List<(string, int)>();
        static readonly Dictionary<string, int> seen = new Dictionary<string, int>();

        internal static void QueueClick(string label, int n) { pending.Add((label, n)); }
        internal static void ResetClicks() { pending.Clear(); clicks.Clear(); log = new List<string>(); lastLog = log; }
        /// <summary>A new pass: fresh log and GUI state; the clicks queued since the last pass apply to it.</summary>
        internal static void BeginFrame() {
            log = new List<string>();
            clicks = pending; pending = new List<(string, int)>(); seen.Clear();
            color = backgroundColor = contentColor = Color.white;
            depth = 0; enabled = true; matrix = Matrix4x4.identity;
        }
        internal static void EndFrame() { lastLog = log; clicks.Clear(); }

        internal static void Record(string line) { log.Add(line); }
        // Logs the button; true when the host clicked the Nth button with this label.
        internal static bool Pressed(string label) {
            Record("button: " + label);
            int n; seen.TryGetValue(label, out n); seen[label] = ++n;
            return enabled && clicks.Remove((label, n));
        }
        internal static string Label(GUIContent c, GUIStyle s) {
            if (!string.IsNullOrEmpty(c.text)) return c.text;
            if (c.image != null) return c.image.name;
            return s != null && s.normal.background != null ? s.normal.background.name : "";
        }
        internal static string R(Rect r) { return string.Format(CultureInfo.InvariantCulture, " ({0:0.##},{1:0.##},{2:0.##},{3:0.##})", r.x, r.y, r.width, r.height); }

        public static void Label(Rect position, string text) { Label(position, text, null); }
        public static void Label(Rect position, string text, GUIStyle style) { Record("label" + R(position) + ": " + text); }
        public static void Box(Rect position, string text) { Box(position, text, null); }
        public static void Box(Rect position, string text, GUIStyle style) { Record("box" + R(position) + ": " + text); }
        public static bool Button(Rect position, string text) { return Button(position, new GUIContent(text), null); }
        public static bool Button(Rect position, string text, GUIStyle style) { return Button(position, new GUIContent(text), style); }
        public static bool Button(Rect position, Texture image) { return Button(position, new GUIContent(image), null); }
        public static bool Button(Rect position, Texture image, GUIStyle style) { return Button(position, new GUIContent(image), style); }
        /// <summary>
        /// Never reads input: it is true only when the host queued a click for the Nth button drawn
        /// with this label in the pass, and position and style are ignored, whereas Unity answers a
        /// real click inside the rect.
        /// </summary>
        public static bool Button(Rect position, GUIContent content, GUIStyle style) { return Pressed(Label(content, style)); }
        /// <summary>
        /// Records only the texture's name and rect; nothing is drawn, and scaleMode and alphaBlend
        /// are ignored.
        /// </summary>
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode = ScaleMode.StretchToFill, bool alphaBlend = true) {
            Record("texture: " + (image != null ? image.name : "") + R(position));
        }
        /// <summary>
        /// The window function runs once, right away, and the rect comes back unchanged, so a
        /// window never moves here; in Unity, dragging can move it and the returned rect shows
        /// that.
        /// </summary>
        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text) {
            Record("window: " + text);
            func(id);
            return clientRect;
        }
        public static void DragWindow() { }
        public static void DragWindow(Rect position) { }
    }

    public static class GUILayout {
        public static void Label(string text, params GUILayoutOption[] options) { GUI.Record("label: " + text); }
        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { GUI.Record("label: " + text); }
        public static void Box(string text, params GUILayoutOption[] options) { GUI.Record("box: " + text); }
        public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Pressed(text); }
        public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) { return GUI.Pressed(text); }
        public static bool Button(Texture image, params GUILayoutOption[] options) { return GUI.Pressed(GUI.Label(new GUIContent(image), null)); }
        /// <summary>
        /// These layout calls lay out nothing, and GUILayout controls are recorded without any
        /// rect, unlike Unity, which computes one for each.
        /// </summary>
        public static void Space(float pixels) { }
        public static void FlexibleSpace() { }
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static void BeginVertical(params GUILayoutOption[] options) { }
        public static void EndVertical() { }
        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
        public static Rect Window(int id, Rect screenRect, GUI.WindowFunction func, string text, params GUILayoutOption[] options) {
            return GUI.Window(id, screenRect, func, text);
        }
        public static GUILayoutOption Width(float width) { return new GUILayoutOption("width", width); }
        public static GUILayoutOption Height(float height) { return new GUILayoutOption("height", height); }
    }

    public static class GUIUtility {
        /// <summary>Turns GUI.matrix by angle degrees around pivot (screen pixels).</summary>
        public static void RotateAroundPivot(float angle, Vector2 pivot) {
            Vector3 p = new Vector3(pivot.x, pivot.y, 0);
            GUI.matrix = Matrix4x4.TRS(p, Quaternion.Euler(0, 0, angle), Vector3.one) * Matrix4x4.TRS(-p, Quaternion.identity, Vector3.one) * GUI.matrix;
        }
    }
}
