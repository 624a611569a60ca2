using UnityEngine;

public class AdRotation : MonoBehaviour {
	int numberOfTimeLevelStarted;
	// Use this for initialization
	void Start () {
		// Adds the stored count, defaulting to 1 when the key is absent.
		numberOfTimeLevelStarted += PlayerPrefs.GetInt("LevelStarted",1);
		if (numberOfTimeLevelStarted  >= 5) {
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
