/*
 * Publishes a static Instance, set in Awake, holding inspector-filled lists of Brickes, Items,
 * SpacalItems, Enemies and named object references.
 */
using UnityEngine;
using System.Collections.Generic;

public class ReferenceObject : MonoBehaviour {
	
	
	public static ReferenceObject Instance;
	
	public List<Brickes> BrieckesList = new List<Brickes>();
	public List<GameObject> Items = new List<GameObject>();
	public List<GameObject> SpacalItems = new List<GameObject>();
	public List<GameObject> Enemies = new List<GameObject>();
	
	public List<refObjects> _refObjets = new List<refObjects>();
	
	void Awake()
	{
		Instance = this;
	}
	
	void Start () {
	
	}
	
	void Update () {
	
	}
}

/// <summary>
/// Pairs a name with a GameObject; being serializable, entries are editable in the inspector.
/// </summary>
[System.Serializable]
public class refObjects
{		
	public string RefName;
	public GameObject Obj;
	
}
