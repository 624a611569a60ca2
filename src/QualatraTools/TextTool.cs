using System.Collections.Generic;
using UnityEngine;

namespace QualatraTools {
	/// <summary>
	/// Draws queued labels at world positions. Callers add one entry to each of the five lists per
	/// label and call Clear before queueing the next frame's labels.
	/// </summary>
	public class TextTool : MonoBehaviour {
		public static TextTool instance;
		public int fontSize = 40;
		public List<TextAnchor> alignments = new List<TextAnchor>();
		public List<int> fontSizes = new List<int>();
		public List<Color> colors = new List<Color>();
		public List<string> labels = new List<string>();
		public List<Vector2> positions = new List<Vector2>();

		void Awake() {
			instance = this;
		}

		public static void Clear() {
			if (null == instance) { return; }
			instance.alignments.Clear();
			instance.fontSizes.Clear();
			instance.colors.Clear();
			instance.labels.Clear();
			instance.positions.Clear();
		}

		void OnGUI() {
			// The camera of the tool's own screen (the end screen's), else the main camera.
			Camera cam = transform.root.GetComponentInChildren<Camera>();
			if (null == cam) { cam = Camera.main; }
			if (null == cam) { return; }
			for (int i = 0; i < labels.Count; i++) {
				Vector3 p = cam.WorldToScreenPoint(new Vector3(positions[i].x, positions[i].y, 0f));
				GUIStyle style = new GUIStyle();
				style.alignment = alignments[i];
				style.fontSize = fontSizes[i];
				style.normal.textColor = colors[i];
				// The rect is placed so its anchor point (by alignment) sits on the label position;
				// GUI y runs down from the top.
				float w = Screen.width, h = fontSizes[i] * 2f;
				int a = (int)alignments[i];
				GUI.Label(new Rect(p.x - w * 0.5f * (a % 3), Screen.height - p.y - h * 0.5f * (a / 3), w, h), labels[i], style);
			}
		}
	}
}
