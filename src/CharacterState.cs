/*
 * Tracks the character's temporary speed state. ChangeSpeed picks the matching entry from the
 * SpeedStatus list and sets an expiry time, and Update switches back to normal once that time
 * passes. The Undestructable state also shows the particle object. After 60 percent of its
 * duration, that state starts a coroutine that toggles the particle object on and off. Other
 * scripts read currentSpeedType and currentSpeedStatus through the static Instance, which is set
 * in Start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
[System.Serializable]
public class clsSpeedStatus
{
	public enumSpeedType speedType;
	public float speedPercentage;
	public float StayTime;
}


public class CharacterState : MonoBehaviour {

	public  static CharacterState Instance;
	
	public  List<clsSpeedStatus> SpeedStatus=new List<clsSpeedStatus>();

	public GameObject CharacterPartical;

	[HideInInspector]public clsSpeedStatus currentSpeedStatus;
	[HideInInspector]public enumSpeedType   currentSpeedType;
	bool isChangeSpeedInPross;
	float nextStopTime;
	bool isBlinkStart;
	float SpeedStartTime;
	void Start () 
	{
		Instance = this;
		// SpeedStatus needs at least one entry, because index 0 is used as the starting status.
		currentSpeedStatus = SpeedStatus[0];
		currentSpeedType = enumSpeedType.normal;
	}
	void Update () 
	{
		if(!isBlinkStart && isChangeSpeedInPross && currentSpeedType == enumSpeedType.Undestructable)
		{
			float totalTime = nextStopTime - SpeedStartTime;
			// This is the elapsed fraction of the boost; with a StayTime of 10, blinking begins 6
			// seconds in.
			float currentTime = (Time.time-SpeedStartTime)/totalTime;
			if(currentTime>0.6f)
			{
				isBlinkStart = true;
				StartCoroutine("Blink");
			}
			 
		}
		if(isChangeSpeedInPross && nextStopTime<Time.time)
		{
			ChangeSpeed(enumSpeedType.normal);
		}
		if(CharacterController.instance.isGameOver)
		{
			CharacterPartical.SetActive(false);
		}
	}

	public void ChangeSpeed(enumSpeedType speedType)
	{
		currentSpeedType = speedType;
		// Find returns the first entry whose speedType matches, or null when none does.
		currentSpeedStatus = SpeedStatus.Find(delegate(clsSpeedStatus m)
		{
			return m.speedType == speedType;
		});
		if(speedType != enumSpeedType.normal)
		{
			isChangeSpeedInPross = true;
			nextStopTime = Time.time + currentSpeedStatus.StayTime;
		}
		if(speedType == enumSpeedType.Undestructable)
		{
			if(CharacterPartical)
			{
				CharacterPartical.SetActive(true);
			}
			SpeedStartTime = Time.time;
		}
		else
		{	StopCoroutine("Blink");
			// Leaving Undestructable for any other type stops the blinking and resets
			// isBlinkStart, so a later Undestructable run can blink again.
			isBlinkStart = false;
			if(CharacterPartical)
			{
				CharacterPartical.SetActive(false);
			}
		}

	}

	IEnumerator Blink()
	{
		while(isChangeSpeedInPross)
		{
			CharacterPartical.SetActive(false);
			// Each off/on cycle takes 0.1 seconds of scaled time.
			yield return new WaitForSeconds(0.05f);
			CharacterPartical.SetActive(true);
			yield return new WaitForSeconds(0.05f);
		}
		yield return null;
	}
}
