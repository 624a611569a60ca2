/*
 * Cycles through the monsters list. It shows one monster, then after waitFor seconds sends
 * Explode, spawns that monster's SpawnAtDestroyer object at its pose, and hides it. One second
 * later it shows the next monster and repeats.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class MonsterBlast : MonoBehaviour
{
	private int indx;
	private GameObject mon;
	public List<GameObject> monsters = new List<GameObject>();
	public float waitFor = 1.3f;

	void Start ()
	{
		int RHex = Random.Range (0, monsters.Count);
				monsters [indx].SetActive (true);	
		mon = monsters [indx];
		indx++;

		StartCoroutine (Destroyee ());
	}

	IEnumerator Destroyee ()
	{

		yield return new WaitForSeconds (waitFor);
				if (mon.GetComponent<KCBasicMeshExploder> ()) {
						BroadcastMessage ("Explode");
				} else {
						KCBasicMeshExploder MS = mon.GetComponentInChildren<KCBasicMeshExploder> ();
						if (MS) {
								MS.gameObject.SendMessage ("Explode");
						}
				}
		GameObject G = Instantiate (mon.GetComponent<SpawnAtDestroyer> ().G, mon.transform.position, mon.transform.rotation);
				G.SetActive (true);
				
				mon.SetActive (false);
		yield return new WaitForSeconds (1f);
		int r = Random.Range (0, monsters.Count);
		monsters [indx].SetActive (true);
		mon = monsters [indx];
		// Each pass starts a fresh coroutine to continue the loop. This one still finishes by
		// advancing indx.
		StartCoroutine (Destroyee ());
		indx++;
		// indx only cycles 0, 1, 2. After showing index 2 it becomes 3 and resets to 0.
		if (indx > 2) {
			indx = 0;
		}
	}

	// Update is called once per frame
	void Update ()
	{
		
	}
}
