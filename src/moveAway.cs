/*
 * Raises this object by moveAwayY on each mouse press whose ray from the main camera hits any
 * collider, not only this object's.
 */
using UnityEngine;

public class moveAway : MonoBehaviour {
	public float moveAwayY = 0.5f;

	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast (ray)) 
			{
				gameObject.transform.position = new Vector3(gameObject.transform.position.x,gameObject.transform.position.y + moveAwayY,gameObject.transform.position.z);
			}
		}
	}

}
