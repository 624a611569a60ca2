using UnityEngine;

/// <summary>
/// A scene's music: MyAudioManager plays Ac at volume when this scene loads.
/// </summary>
public class MyAudioHelper : MonoBehaviour {
	public AudioClip Ac;
	public float volume = 1f;
}
