/*
 * Each frame snaps the object to the spline point nearest a target, shifted by offset and wrapped
 * into 0..1, taking that point's position and orientation.
 */
using UnityEngine;
using SplineUtilities;

public class SplineAnimatorClosestPoint: MonoBehaviour
{
	
	public Spline spline;
	public Transform target;
	public float offset;
	public WrapMode wMode = WrapMode.Loop;
	public int iterations = 5;
	public float diff = 0.5f;

	// Update is called once per frame
	void Update ()
	{
		// Does nothing until both references are assigned.
		if (target == null || spline == null)
			return;
		
		float closestParam = spline.GetClosestPointParam (target.position, iterations, 0, 1, 0.01f);
		
		float param = SplineUtils.WrapValue (closestParam + offset, 0, 1, wMode);
		
		transform.position = spline.GetPositionOnSpline (param);
		
		transform.rotation = spline.GetOrientationOnSpline (param);
		
	}
}
