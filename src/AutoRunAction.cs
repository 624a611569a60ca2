/*
 * Serializable pair of an input action and its duriction value.
 */
using UnityEngine;

[System.Serializable]
public class AutoRunAction
{
	public enumInputAction action;
	public float duriction = 0.5f;
}
