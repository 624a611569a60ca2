/*
 * On start, sets the local rotation's raw quaternion y component to a random value.
 */
using UnityEngine;

public class RandomBoxRotation : MonoBehaviour {
	
	void Start () {
		transform.localRotation = new Quaternion(transform.localRotation.x,Random.Range(0.0f, 1.0f),transform.localRotation.z,transform.localRotation.w);
	}
}
