/*
 * Shows a tutorial overlay while the game is paused. isStart freezes time and activates the GUI
 * object registered under objGUI. After that, holding the left button in Update restores time and
 * hides the object. Then, 0.2 seconds later, the coroutine clears the static isTActive flag that
 * suppresses tap-to-fire in InPuts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Instruction : MonoBehaviour 
{
	public string objGUI;

	public bool isStarted;
	static public bool isTActive=false;
	bool isAllFinish;
	bool isAC;
	void Update () 
	{
		if(isAllFinish)
		{
			return;
		}
		if(isStarted && Input.GetMouseButton(0))
		{

			Time.timeScale = 1f;
			ReferenceObject.Instance._refObjets.Find(
				delegate(refObjects m)
				{
					return m.RefName == objGUI;
				}
			).Obj.SetActive(false);
			StartCoroutine(ActivateFire());
			// isAllFinish makes the dismissal happen once; afterwards Update returns at once.
			isAllFinish = true;
		}
	}
	public IEnumerator ActivateFire()
	{
		yield return new WaitForSeconds(0.2f);
		isTActive = false;
	}
	public IEnumerator isStart()
	{
		if(isStarted)
		{
			yield break;
		}
		Time.timeScale = 0f;
		ReferenceObject.Instance._refObjets.Find(
			delegate(refObjects m)
			{
				return m.RefName == objGUI;
			}
		).Obj.SetActive(true);
		yield return new WaitForSeconds(0f);
		isStarted = true;
		isTActive = true;
	}
}
