/*
 * A spline node component that stores its position along the spline and its length as doubles. It
 * exposes float copies of both, plus shortcuts to its transform's position and rotation. Reset
 * zeroes both stored values.
 */
using UnityEngine;


public class SplineNode : MonoBehaviour
{
    public double posInSpline = 0;
    public double length = 0;
    public float customValue;
    public Spline spline;

    public Transform Transform{
        get{
            return transform;
        }
    }

    public Vector3 Position{
        get{
            return Transform.position;
        }
        set{
            Transform.position = value;
        }
    }

    public Quaternion Rotation{
        get{
            return Transform.rotation;
        }
        set{
            Transform.rotation = value;
        }
    }

    public float PosInSpline{
        get{
            return (float) posInSpline;
        }
    }

    public float Length{
        get{
            return (float) length;
        }
    }

    public void Reset(){
        posInSpline = 0;
        length = 0;
    }
}
