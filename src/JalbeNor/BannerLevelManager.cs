/*
 * Draws a title label every frame through the shared TextTool lists. Update clears the lists, and
 * LateUpdate then appends this object's entry, so the label is queued again after each clear.
 */
using UnityEngine;

namespace JalbeNor {
	public class BannerLevelManager : MonoBehaviour {
		
		public static BannerLevelManager instance;
		
		public string text = "Title";
		private void Awake(){
	 		instance = this;
		}

		void Update () {
			QualatraTools.TextTool.Clear();
		}
		
		void LateUpdate () {
	 		QualatraTools.TextTool.instance.alignments.Add(TextAnchor.MiddleCenter);
			// The label uses 91% of the tool's base size, truncated: a base of 30 gives 27.3,
			// stored as 27.
			QualatraTools.TextTool.instance.fontSizes.Add((int)(QualatraTools.TextTool.instance.fontSize*0.91f));
			QualatraTools.TextTool.instance.colors.Add(Color.blue);
			QualatraTools.TextTool.instance.labels.Add(text);
			QualatraTools.TextTool.instance.positions.Add(new Vector2(transform.position.x,transform.position.y));
	
		}


	}
}
