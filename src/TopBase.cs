using UnityEngine;

/// <summary>
/// Carries no logic; its Start and Update bodies are empty.
/// </summary>
public class TopBase : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
