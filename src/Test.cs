/*
 * Every frame sets the run clip's speed and cross-fades the legacy Animation component to it over
 * blendValue.
 */
using UnityEngine;

public class Test : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	bool isSwitch=false;
	public float Speed = 1;
	/// <summary>
	/// Cross-fade duration in seconds.
	/// </summary>
	public float blendValue = 0.2f;
	// Update is called once per frame
	void Update () {
		if(isSwitch)
		{
			GetComponent<Animation>()["MANGA_JUMP"].speed = Speed;
			GetComponent<Animation>().CrossFade("MANGA_JUMP",blendValue);
			isSwitch= false;
		}
		else
		{
			GetComponent<Animation>()["MANGA_RUN"].speed = Speed;
			GetComponent<Animation>().CrossFade("MANGA_RUN",blendValue);
			isSwitch= false;
		}
	}
}
