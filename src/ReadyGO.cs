/*
 * Shows a 3, 2, 1, GO countdown on this object's UILabel each time it is enabled, growing the font
 * from zero for each step, then deactivates itself so the next enable starts over.
 */
using UnityEngine;
using System.Collections;

public class ReadyGO : MonoBehaviour {
	private bool isStarted;
	UILabel UI;
	public float mxFontSize =350;
	public float speed=5;
	// Use this for initialization
	void Start () {
	}
	void OnEnable(){
		StartCoroutine(DoAction());
	}
	void OnTriggerEnter(Collider other) {

	}
	IEnumerator DoAction()
	{
		yield return 0;
		float fs = 0;
		GetComponent<UILabel>().text ="3";
		GetComponent<UILabel> ().fontSize =  0;
		while(fs<mxFontSize)
		{
			// Lerping toward mxFontSize+3 rather than mxFontSize lets fs actually reach the limit,
			// since easing alone would only approach it. With speed 5 and a 0.02 s frame, each
			// step covers 10% of the remaining gap.
			fs = Mathf.Lerp(fs,mxFontSize+3,Time.deltaTime*speed);
			GetComponent<UILabel> ().fontSize = Mathf.FloorToInt(fs);
			yield return new WaitForSeconds(Time.deltaTime);
		}
		fs =0;
		GetComponent<UILabel>().text ="2";
		while(fs<mxFontSize)
		{
			fs = Mathf.Lerp(fs,mxFontSize+3,Time.deltaTime*speed);
			GetComponent<UILabel> ().fontSize = Mathf.FloorToInt(fs);
			yield return new WaitForSeconds(Time.deltaTime);
		}
		fs = 0;GetComponent<UILabel>().text ="1";
		while(fs<mxFontSize)
		{
			fs = Mathf.Lerp(fs,mxFontSize+3,Time.deltaTime*speed);
			GetComponent<UILabel> ().fontSize = Mathf.FloorToInt(fs);
			yield return new WaitForSeconds(Time.deltaTime);
		}
		fs = 0;
		GetComponent<UILabel>().text ="GO";
		while(fs<mxFontSize)
		{
			fs = Mathf.Lerp(fs,mxFontSize+3,Time.deltaTime*speed);
			GetComponent<UILabel> ().fontSize = Mathf.FloorToInt(fs);
			yield return new WaitForSeconds(Time.deltaTime);
		}
		gameObject.SetActive(false);
	}
}
