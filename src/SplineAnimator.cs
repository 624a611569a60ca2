/*
 * Moves the object along a spline each frame: elapsed time plus offset is wrapped into 0..1 and
 * used to set position and rotation.
 */
using UnityEngine;
using SplineUtilities;

public class SplineAnimator : MonoBehaviour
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
		
		float param = SplineUtils.WrapValue (passedTime+offSet, 0, 1, wrapMode);
		
		transform.position = spline.GetPositionOnSpline (param);
		
		transform.rotation = spline.GetOrientationOnSpline (param);

	}
}
