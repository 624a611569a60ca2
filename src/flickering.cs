using UnityEngine;

public class flickering : MonoBehaviour {

	private float intensity;
	private float t;

	// Use this for initialization
	void Start () {
		intensity = GetComponent<Light>().intensity;
	}
	
	// Update is called once per frame
	void Update () {
		t += Time.deltaTime;
		// Sine terms stay within ±1, so intensity varies by at most a fifth of its starting value.
		GetComponent<Light>().intensity = intensity+Mathf.Sin(t*(1-Mathf.Sin(t*25))*5)*intensity/5;
	}
}
