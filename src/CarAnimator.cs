/*
 * Each frame this moves the object along a spline by a wrapped time in 0..1. passedTime grows by
 * speed per second, and the rotation is sampled rotationOffset further along.
 */
using UnityEngine;
using SplineUtilities;

public class CarAnimator : MonoBehaviour 
{
	public Spline spline;
	public float passedTime = 0.0f;
	public float rotationOffset = 0.0f;
	public WrapMode wrapMode = WrapMode.Once;
	public float speed= 1.0f;

	void Update () 
	{   
		passedTime +=Time.deltaTime*speed;
		float wTime = SplineUtils.WrapValue (passedTime, 0, 1.0f, wrapMode);
		transform.rotation= spline.GetOrientationOnSpline (SplineUtils.WrapValue (passedTime+rotationOffset, 0, 1.0f, wrapMode));
		// Subtracting transform.right shifts the position left of the curve by half the spline's
		// custom value at that point.
		transform.position= spline.GetPositionOnSpline (wTime)-transform.right*spline.GetCustomValueOnSpline(wTime)*0.5f;
	}

}
