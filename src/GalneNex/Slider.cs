/*
 * Turns a horizontally dragged object into a percentage control that EntryPage stores under
 * sliderName. Each frame UpdateTouch moves the object with a touch or mouse drag that began on it
 * and saves the new percentage. SetOffsetPos then reads the saved value back and snaps the local x
 * into place, so the stored value decides the final position. LateUpdate queues two labels, the
 * name and the value, into TextTool's lists.
 */
using UnityEngine;

namespace GalneNex {
	public class Slider : MonoBehaviour {
		public string sliderName;
		public float leftLimitX;
		public float rightLimitX;

		private float _percents;
		private float _val;
		private bool _wasTouch = false;
		Vector3 currTouchPos;
		Vector3 lastTouchPos;

		void Start () {
			this._wasTouch = false;
			this.SetOffsetPos ();
		}

		void Update () {
			this.UpdateTouch ();
			this.SetOffsetPos ();
		}
		
		void SetOffsetPos () {
			this._percents = EntryPage.GetFloat (this.sliderName, 50f);
			
			// 0% sits at leftLimitX and 100% at rightLimitX: with left 2 and right -2, 25% gives 2
			// - 4 * 0.25 = 1; the clamp uses rightLimitX as its lower bound.
			this._val = this.leftLimitX - (Mathf.Abs (this.rightLimitX - this.leftLimitX) * (_percents / 100f));
			this._val = Mathf.Clamp (this._val, this.rightLimitX, this.leftLimitX);
			this.transform.localPosition = new Vector3 (this._val, this.transform.localPosition.y, this.transform.localPosition.z);
		}
		
		void UpdateTouch () {
			if(Input.touchCount > 0){
				// The first touch is used when there is one; otherwise the mouse is used.
				this.currTouchPos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
				if(Input.GetTouch(0).phase.Equals(TouchPhase.Ended)){ //touch ends
					this._wasTouch = false;
					return;
				}
			}else{
				this.currTouchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				if(Input.GetMouseButtonUp(0)) { //touch ends
					this._wasTouch = false;
					return;
				}
			}
			// The hit area is a rectangle centred on the world position and sized by the world
			// scale.
			if (new Rect (this.transform.position.x - (this.transform.lossyScale.x * 0.5f), this.transform.position.y - (this.transform.lossyScale.y * 0.5f), this.transform.lossyScale.x, this.transform.lossyScale.y).Contains (new Vector3 (this.currTouchPos.x, this.currTouchPos.y, 0f))) {
				if(Input.touchCount > 0){
					if(Input.GetTouch(0).phase.Equals(TouchPhase.Began)){ //touch begins
						this._wasTouch = true;
						this.lastTouchPos = this.currTouchPos;
						return;
					}
				}else{
					if(Input.GetMouseButtonDown(0)) { //touch begins
						this._wasTouch = true;
						this.lastTouchPos = this.currTouchPos;
						return;
					}
				}
			}
			// Dragging continues only after a press that began inside the rectangle, even if the
			// pointer later leaves it.
			if (!this._wasTouch) {
				return;
			}
			// The world x follows the pointer's change in x since the last frame.
			this.transform.position += new Vector3 (this.currTouchPos.x - this.lastTouchPos.x, 0f, 0f);
			this.lastTouchPos = this.currTouchPos;
			
			this.currTouchPos = this.transform.localPosition;
			this.currTouchPos.x = Mathf.Clamp (this.currTouchPos.x, this.rightLimitX, this.leftLimitX);
			// A fraction from 0 to 1 measured from leftLimitX, saved as 0 to 100.
			this._percents = Mathf.Abs (this.currTouchPos.x - this.leftLimitX) / Mathf.Abs (this.rightLimitX - this.leftLimitX);
			EntryPage.SetFloat (this.sliderName, this._percents * 100);
		}
		
		void LateUpdate () {
			// Each label appends one entry to each of the five TextTool lists, so the lists stay
			// the same length.
			QualatraTools.TextTool.instance.alignments.Add (TextAnchor.MiddleCenter);
			QualatraTools.TextTool.instance.fontSizes.Add ((int)(QualatraTools.TextTool.instance.fontSize * 0.77f));
			QualatraTools.TextTool.instance.colors.Add (Color.white);
			QualatraTools.TextTool.instance.labels.Add (this.sliderName + ":");
			QualatraTools.TextTool.instance.positions.Add (new Vector2 (this.transform.parent.position.x, this.transform.parent.position.y + this.transform.lossyScale.y * 1.25f));
			
			QualatraTools.TextTool.instance.alignments.Add (TextAnchor.MiddleCenter);
			QualatraTools.TextTool.instance.fontSizes.Add ((int)(QualatraTools.TextTool.instance.fontSize * 0.57f));
			QualatraTools.TextTool.instance.colors.Add (Color.white);
			// Format index 0 with two decimals, so a value of 25 shows as 25.00%.
			QualatraTools.TextTool.instance.labels.Add (string.Format ("{00:F2}%", this._percents));
			QualatraTools.TextTool.instance.positions.Add (new Vector2 (this.transform.position.x, this.transform.position.y - this.transform.lossyScale.y));
		}
	}
}
