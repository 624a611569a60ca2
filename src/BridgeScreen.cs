/*
 * Sets world gravity, waits GameLoadTime seconds, hides g, then starts loading the scene named
 * Game asynchronously.
 */
using UnityEngine;
using System.Collections;

public class BridgeScreen : MonoBehaviour
{
	public GameObject g;
	public float GameLoadTime = 15f;

	void Start ()
	{
		Physics.gravity =  new Vector3 (0, -10, 0);
		StartCoroutine(LoadGame());
	}
	IEnumerator LoadGame()
	{
		yield return new WaitForSeconds(GameLoadTime);
		g.SetActive(false);
		Application.LoadLevelAsync("Game");
	}
}
