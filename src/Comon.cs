/*
 * Provides a relative-tolerance comparison for vectors, plus serializable containers that the
 * Inspector fills in. The containers hold brick prefabs keyed by hole number, stage block pieces
 * with three-character side strings, per-level tuning values, animation settings and item prefab
 * pairs. Only Common has behaviour; the other classes are plain fields that other scripts read.
 */
using UnityEngine;
using System.Collections.Generic;

public class Common 
{

	public static bool ComapreVecter3(Vector3 vectorOne,Vector3 vectorTwo,float percentageDifferenceAllowed)
	{
		Vector3 difference = vectorOne - vectorTwo;
		// The tolerance scales with vectorOne's length: with vectorOne (10,0,0) and 0.1, vectors
		// up to 1 unit apart count as equal. The argument is a fraction rather than a percent, and
		// comparing squared lengths avoids square roots.
		if(difference.sqrMagnitude <= (vectorOne*percentageDifferenceAllowed).sqrMagnitude)
		{
			return true;
		}
		return false;
	}
}

[System.Serializable]
public class Brickes
{
	public int HoleNo;
	public GameObject PerFab;
}

[System.Serializable]
public class StageBlocks
{
	public int totalHole;
	public GameObject gBottom;
	public GameObject gLeft;
	public GameObject gTop;
	public GameObject gRight;
	public string Bottom = "000";
	public string Left = "000";
	public string Top = "000";
	public string Right = "000";
}

[System.Serializable]
public class BlockGroups
{
	public StageBlocks Block = new StageBlocks();
}

[System.Serializable]
public class Sets
{
	public List<StageBlocks> Blocks = new List<StageBlocks>();
}

[System.Serializable]
public class LevelDefuclity
{
	public int Points;
	public GameObject EndBlock;
	public GameObject StartingBlock;
	public float jumpPower = 6.5f;
	public float Speed = 20f;
	public float MaxSpeed = 11f;
	public float ItemSpawnPercentage = 100f;
	public int ItemsSpawnperBlock = 60;
	public int EnemiesPerBlock = 1;
	public int EnemiesSpawnPerstange = 10;
	public int SpacailItemsPerBlock = 10;
	public List<GameObject> BlockPreFabs = new List<GameObject>();
	public List<ItemsClass> ItemsPrefab = new List<ItemsClass>();
}

[System.Serializable]
public class AnimationClass
{
	public enumAnimationType AnimationType;
	public string AnimationName;
	public float AnimationSpeed = 1f;
	public float AnimationBlandField = 0.3f;
}

[System.Serializable]
public class ItemsClass
{
	public GameObject MasterObject;
	public GameObject ItemsPreFab;
}

[System.Serializable]
public class clsPreviosItem
{
	public int ArryIndex;
	/// <summary>
	/// A value of -1 sits outside any valid list index.
	/// </summary>
	public int ItemIndex = -1;
}
