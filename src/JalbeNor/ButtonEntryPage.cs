/*
 * Acts as a tappable button that is always drawn and uses the same touch and mouse hit test as the
 * other menu buttons. A hit waits 0.2 seconds, then either loads a scene or switches to the entry
 * page already in the scene. It tries to activate the scene's landscape, portrait or tool variant
 * of the named prefab. It falls back to loading sceneName when none is found, or loads it directly
 * when forceLoadScene is set.
 */
using UnityEngine;
using System.Collections;
using JalbeNor;


namespace JalbeNor {
public class ButtonEntryPage : MonoBehaviour {
	public bool forceLoadScene = false;
	public static ButtonEntryPage instance;
	private Vector3 currTouchPos;
	public string sceneName = "Entry_Page";
	public string activatePrefabInScene = "ENTRY_PAGE";
	
	private void Awake(){
 		instance = this;
	}
	
	private void Update () {
		this.GetComponent<Renderer>().enabled = true;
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

					
				// A new coroutine starts on every frame that registers a hit, so one press that is
				// held or moved can start several of them.
				StartCoroutine(WaitMe(0.2f));
			}
	}
		
		IEnumerator WaitMe(float waitingSeconds){
		//Waiting Some Seconds
		yield return new WaitForSeconds(waitingSeconds);
			
			
			// When forced, the scene load is requested and the coroutine yields one frame. If it
			// resumes, the search below still runs.
			if (forceLoadScene){
				Application.LoadLevel(sceneName);
				yield return null;
			}
			bool found = false;
	
		       // FindObjectsOfTypeAll also returns inactive objects, which lets the search find
		       // variants that are currently disabled.
		       GameObject[] allObjects = Resources.FindObjectsOfTypeAll(typeof(GameObject)) as GameObject[];
				foreach (GameObject obj in allObjects){
						// With the default "ENTRY_PAGE", this matches ENTRY_PAGE_LANDSCAPE,
						// ENTRY_PAGE_PORTRAIT and ENTRY_PAGE_TOOL. Every match is activated, not
						// just the first.
						if (activatePrefabInScene+"_LANDSCAPE" == obj.name || activatePrefabInScene+"_PORTRAIT" == obj.name || activatePrefabInScene+"_TOOL" == obj.name){
							obj.SetActive(true);
							found=true;
						}
				}
			if (found){
				LevelManager.instance.EnableGroupShowing(true);
				// Hides the panel holding this button, so the button needs a parent.
				gameObject.transform.parent.gameObject.SetActive(false);
			} else {
				Application.LoadLevel(sceneName);
			}	
	}
	


}
}
