/*
 * Raises audioClip once as a sound effect when the object starts.
 */
using UnityEngine;

public class PlayAudio : MonoBehaviour {
	public clsAudio audioClip = new clsAudio();

	void Start () {
		AudioManager.PlaySoundFx(audioClip);
	}

	void Update () {
	
	}
}
