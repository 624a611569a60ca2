/*
 * Serializable record of one placed prefab: its position, scale and rotation plus the prefab name
 * and path, which start as empty strings.
 */
using System;
using UnityEngine;

[Serializable]
public class SubLevelEditor {

    public Vector3 position;
    public Vector3 Scale;
    public Quaternion Rotation;
	
	public string PreFabName = string.Empty;
    public string PreFabPath = string.Empty;

}
