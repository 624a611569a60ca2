/*
 * Exposes a public vertical offset field that defaults to -1.
 */
using UnityEngine;

public class PositionHelper : MonoBehaviour {
	public float offsetY = -1f;
}
