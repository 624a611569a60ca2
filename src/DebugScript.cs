using UnityEngine;

public class DebugScript : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnGUI()
	{
		// This throws if the weapon system or its weapon is not set up yet.
		GUILayout.Label(WeaponSystem.instance.Wepon.WeponType.ToString());
		GUILayout.Label(WeaponSystem.instance.bullets.ToString());
	}
}
