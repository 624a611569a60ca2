/*
 * Spins the object around its up axis by speed degrees each frame, starting only after delay
 * seconds.
 */
using UnityEngine;
using System.Collections;

public class RotateCoin : MonoBehaviour {
	public float speed =3;
	public float delay =0;
	bool isStarted = false;
	void Start () {
		StartCoroutine(Delay());
	}

	IEnumerator Delay()
	{
		yield return new WaitForSeconds(delay);
		isStarted = true;
	}
	
	// Update is called once per frame
	void Update () {
		if(isStarted==false)
		{
			return;
		}
		transform.Rotate(Vector3.up * speed);
	}








}
