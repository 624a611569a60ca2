/*
 * Returns the angle in degrees of the line from form to to in the XY plane, taken as the
 * arctangent of its slope.
 */
using UnityEngine;

public class CalculateAngle : MonoBehaviour {

	public static float GetAngle(Vector3 form,Vector3 to)
    {
        Vector3 v3 = Vector3.zero;
        v3.x = to.x;
        v3.y = form.y;

        float a = to.y - v3.y;
        float b = v3.x - form.x;
        // For example, from (0,0) to (2,2) the slope is 1, which gives 45 degrees.
        float angle = a / b;
        return RadToDegree(Mathf.Atan(angle)); 
    }

    public static float RadToDegree(float radius)
    {
        return radius * 180.0f / Mathf.PI; 
    }
}
