/*
 * Turns a tracked hand object into clicks. Each press broadcasts a numbered handClick to every
 * root hierarchy, then raycasts from Camera.main through the screen point of the hand's first
 * child and sends clickedByHandRecorder to whatever it hits. The clickDown flag limits both to
 * once per press.
 */
using UnityEngine;
using System.Text.RegularExpressions;

public class ClickController : MonoBehaviour {

    public bool debugMessages;

    int count = 0;

    bool clickDown = false;

    public float rayDistance = 50000;		// distance to do the raycast
	
	// Update is called once per frame
	void Update () {
		// An x of exactly 99999 marks the released state, and only here is clickDown reset, which
		// arms the next press.
		if (transform.position.x == 99999) {
			clickDown = false;
			return;
		}


		if (!clickDown) {
			++count;
			BroadcastAll("handClick",count);
		
			if (debugMessages) {
				Debug.Log("KLICK");	
			}
		}


		RaycastHit hit;
		
		Vector2 screenPos = new Vector2();
		// If several cameras match, the last one wins; if none match, screenPos stays (0,0).
		foreach (Camera cam in Camera.allCameras) {
			if (Regex.IsMatch(cam.name,"TUTORIAL CameraHand")) {
				screenPos = cam.WorldToScreenPoint(transform.GetChild(0).transform.position);
				if (debugMessages) {
					Debug.Log("found camera " + cam.name + " coordinates: " + screenPos);
				}
			}
		}
		
		
		Vector3 pos = new Vector3 (screenPos.x, screenPos.y,0);
		
		// create the ray
		Ray ray = Camera.main.ScreenPointToRay (pos);
		// draw the ray if debug is true
		if (debugMessages) {
			Debug.DrawLine(ray.origin, ray.direction * 50000, Color.red);
		
		}
		
		// do the clicking
		if (!clickDown) {
			
			// look if we hitted anything
			if (Physics.Raycast (ray.origin, ray.direction, out hit, rayDistance) && hit.collider.name != null) {
				
				if (debugMessages) {
					Debug.Log ("raycatch " + hit.collider.name);
					
				}
				hit.transform.SendMessage("clickedByHandRecorder", SendMessageOptions.DontRequireReceiver);
				
			}
			
			clickDown = true;
		}
	}



	void BroadcastAll (string name, object msg){
		GameObject[] go = (GameObject[])GameObject.FindObjectsOfType(typeof(GameObject));
		
		for (int i = 0; i < go.Length; i++) {
			// Only roots are messaged because BroadcastMessage already reaches every child, so
			// each object hears it once.
			if (go[i] && go[i].transform.parent == null)
				go[i].gameObject.BroadcastMessage(name, msg, SendMessageOptions.DontRequireReceiver);
		}
	}
}
