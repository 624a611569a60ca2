using UnityEngine;

public class VortexSound : MonoBehaviour {

	public AudioClip clip;

	// Use this for initialization
	void Start () {
		// Sounds count as on when the SoundsActive key was never saved.
		if (PlayerPrefs.GetInt("SoundsActive",1)==1){
			GetComponent<AudioSource>().PlayOneShot(clip);
		}

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	

}
