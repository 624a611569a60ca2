using UnityEngine;

public class FirePoint : MonoBehaviour {

	/// <summary>
	/// An empty component.
	/// </summary>
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}
}
