using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lays terrainCount pieces (elementPrefab: a prefab with a SingleTerrainTag) one after another along z
/// from this object; TryAddTerrrain hands the oldest piece back and lays one at the far end.
/// </summary>
public class WorldFactoryForward : AbstractElementFactory {
	public int terrainCount = 3;

	List<SingleTerrainTag> terrain = new List<SingleTerrainTag>();
	Vector3 nextPosition;

	public override void Awake()
	{
		base.Awake();
		nextPosition = singleTransform.position;
		for (int i = 0; i < terrainCount; i++)
			AddTerrain();
	}

	// Far edge of the oldest piece (pieces are centred on their position).
	public Vector3 GetCurTerrainEnd()
	{
		if (terrain.Count == 0)
			return nextPosition;
		return terrain[0].singleTransform.position + new Vector3(0, 0, terrain[0].sizeOfPlane / 2);
	}

	public void TryAddTerrrain()
	{
		if (terrain.Count > 0) {
			terrain[0].DeleteFromUsed();
			terrain.RemoveAt(0);
		}
		AddTerrain();
	}

	void AddTerrain()
	{
		SingleTerrainTag piece = (SingleTerrainTag)GetNew();
		piece.singleTransform.position = nextPosition;
		nextPosition += new Vector3(0, 0, piece.sizeOfPlane);
		terrain.Add(piece);
	}
}
