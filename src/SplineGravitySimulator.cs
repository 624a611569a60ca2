/*
 * Replaces world gravity with a pull toward the nearest point of a spline, applied as a force on
 * the Rigidbody every physics step.
 */
using UnityEngine;

public class SplineGravitySimulator : MonoBehaviour
{
	
	
	public Spline spline;
	public float gravityConstant = 9.81f;
	public int iterations = 5;
	
	void Start ()
	{
		GetComponent<Rigidbody>().useGravity = false;
	}
	
	
	void FixedUpdate ()
	{
		
		if (GetComponent<Rigidbody>() == null || spline == null)
			return;
		
		Vector3 closestPos = spline.GetPositionOnSpline (
			spline.GetClosestPointParam (GetComponent<Rigidbody>().position, iterations, 0, 1, 0.01f));
		
		// direction to the closest point on the spline
		Vector3 dir = closestPos - GetComponent<Rigidbody>().position;
		// newton's gravitation force
		Vector3 force = dir * Mathf.Pow (dir.magnitude, -3) * gravityConstant * GetComponent<Rigidbody>().mass;
		
		// The force has magnitude gravityConstant × mass / distance², so 2 units away gives 0.25 ×
		// gravityConstant × mass.
		GetComponent<Rigidbody>().AddForce (force);
	}
}
