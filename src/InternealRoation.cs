using UnityEngine;

/// <summary>
/// Holds rotation settings only; Update does nothing.
/// </summary>
public class InternealRoation : MonoBehaviour
{

    public float RoatationOffset,  Speed = 50f;
    public Vector3 InitialValue;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
