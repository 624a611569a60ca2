/*
 * Marks a spawn point with a public flag saying whether it is occupied.
 */
using UnityEngine;

public class SpawnPoints : MonoBehaviour {
	
	
	public bool isOccupied;
}
