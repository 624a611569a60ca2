/*
 * Keeps a static record of earlier spawn choices; Start clears it on a fresh load, but after a
 * restart keeps it and sets isReload.
 */
using UnityEngine;
using System.Collections.Generic;

public class PreviosSpawnItems : MonoBehaviour {

	public static List<clsPreviosItem> PreviousItems = new List<clsPreviosItem>();
	
	public static PreviosSpawnItems Instance;	
	
	public bool isReload;
	
	public static bool isRestarted = false;
	void Start () {
		Instance = this;
		
		if (isRestarted) {
			isRestarted = false;
			isReload = true;
		} else {
			PreviousItems.Clear();	
		}
	}
}
