/*
 * Holds a points value of one; Start and Update are empty.
 */
using UnityEngine;

public class CollectableItems : MonoBehaviour {

	int pointsGain = 1;
	void Start () {
	
	}
	
	void Update () {}
}
