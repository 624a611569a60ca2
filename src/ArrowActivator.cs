using UnityEngine;

public class ArrowActivator : MonoBehaviour {
	
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}


}
