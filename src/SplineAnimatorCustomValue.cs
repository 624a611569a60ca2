/*
 * Moves the object along a spline over time and tints its material by the spline's custom value at
 * the same parameter.
 */
using UnityEngine;
using SplineUtilities;

[RequireComponent(typeof(MeshRenderer))]
public class SplineAnimatorCustomValue : MonoBehaviour
{
	
	public Spline spline;
	public float offSet;
	public float passedTime = 0.0f;
	public WrapMode wrapMode = WrapMode.Loop;
	public float speed = 1;
	
	// Update is called once per frame
	void Update ()
	{
		passedTime += Time.deltaTime * speed;
		
		float param = SplineUtils.WrapValue (passedTime + offSet, 0, 1, wrapMode);
		
		float v = spline.GetCustomValueOnSpline (param);
		
		transform.position = spline.GetPositionOnSpline (param);
		
		transform.rotation = spline.GetOrientationOnSpline (param);
		
		// A v of 0 gives pure red, 1 gives pure blue, and 0.5 an even mix of both.
		GetComponent<Renderer>().material.color = Color.red * (1 - v) + Color.blue * v;
		
	}

}
