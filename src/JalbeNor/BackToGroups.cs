/*
 * Hides this back button unless LevelManager is in ShowLevels mode; otherwise it reads one press
 * per frame from the first touch or the left mouse button and hit-tests it against the object's
 * own bounds. A hit returns the menu to the group view, starting at page 1. Touch Moved and
 * mouse-up also count as hits, so the action can fire on several frames of one gesture.
 */
using UnityEngine;

namespace JalbeNor {
public class BackToGroups : MonoBehaviour {
	public static BackToGroups instance;
	private Vector3 currTouchPos;
	
	private void Awake(){
 		instance = this;
	}
	
	
	private void Update () {
		// The renderer is toggled every frame, and the method returns before any input is read
		// while levels are not shown.
		if (LevelManager.instance.mode!=LevelManager.Mode.ShowLevels){
			GetComponent<Renderer>().enabled = false;
			return;
		}else {
			GetComponent<Renderer>().enabled = true;
		}
			// isStart marks a press start (touch Began or mouse down) and only gates
			// ButtonActionStart.
			bool isStart = false;
	        if ( Input.touchCount > 0 ) {
				if (Input.GetTouch(0).phase.Equals(TouchPhase.Moved)){
	      		  currTouchPos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
				} else if (Input.GetTouch(0).phase.Equals(TouchPhase.Began)){
	      		  currTouchPos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
					isStart=true;
				} else{
					return;
				}
	        } else if (Input.GetMouseButtonUp(0)){
				currTouchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			} else if (Input.GetMouseButtonDown(0)){
		      	currTouchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				isStart=true;
			}else{
				return;
			}
				
		      // The hit box is centred on the position with the world scale as its size. For
		      // example, position (2,1) and scale (4,2) give x 0..4 and y 0..2. Only x and y of
		      // the touch are tested.
		      Rect rect = new Rect(transform.position.x - transform.lossyScale.x*0.5f,
		                         transform.position.y - transform.lossyScale.y*0.5f,
		                         transform.lossyScale.x,
		                         transform.lossyScale.y);
		
		      if (rect.Contains(new Vector3(currTouchPos.x, currTouchPos.y, 0))){
				if (isStart){
		          transform.SendMessage("ButtonActionStart",
		                                  currTouchPos, 
		                                  SendMessageOptions.DontRequireReceiver);
				}
				LevelManager.instance.currentPage=1;
				// The group view pages through groupPages, so the page count becomes that list's
				// length.
				LevelManager.instance.countPages=LevelManager.instance.groupPages.Count;
				LevelManager.instance.EnableGroupShowing(true);
	          }
	}
}
}
