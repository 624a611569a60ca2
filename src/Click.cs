/*
 * Starts loading build scene 1 asynchronously on the first tap or mouse hold, and never repeats
 * it.
 */
using UnityEngine;

public class Click : MonoBehaviour {
	bool loadscene = false;
	void Update(){
		if ((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) || Input.GetMouseButton(0))
		{
			if(loadscene == false)
			{
				Application.LoadLevelAsync(1);
				loadscene = true;
			}
		}
	}
}
