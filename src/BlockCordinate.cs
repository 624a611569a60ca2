/*
 * Tags an object with a landing value; DeActvateCollider disables its BoxCollider if one is
 * present.
 */
using UnityEngine;

public class BlockCordinate : MonoBehaviour {
	public enumCurrentLanding cordinate;
	public bool isDeatavted;
	
	// Use this for initialization
	void Start () {

	}
	void DeActvateCollider()
	{
		BoxCollider MyBox = GetComponent<BoxCollider>();
		if(MyBox)
		{
			MyBox.enabled =false;
		}
	}
}
