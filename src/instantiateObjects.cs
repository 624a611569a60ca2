/*
 * At Start, spawns two prefab copies at x 0 and 5, y 10, z 57.
 */
using UnityEngine;

public class instantiateObjects : MonoBehaviour {
	public Transform prefab;

	// Use this for initialization
	void Start () {
		for (int i = 0; i < 2; i++)
			{
				Instantiate(prefab, new Vector3(i * 5.0F, 10, 57), transform.rotation);
			}
	}
}
