/*
 * Loads the stage for LevelManager's current group and level on Start by turning them into one
 * level number for StageSpawner.
 */
using System.Collections.Generic;
using JalbeNor;
using UnityEngine;
using DraraDor;

public class LevelEditor : MonoBehaviour
{
    public static LevelEditor instance;
    public bool debugInfo = false;
    GameObject CreatedLevel;

    public float CurrentLevel = 0;
	
    public List<ClsLevelEditor> LevelData = new List<ClsLevelEditor>();
    
	void Start ()
	{
		int thisLevel = LevelManager.GetCurrentLevelInCurrentGroup();
		int thisGroup = LevelManager.GetCurrentGroup();
		if(debugInfo){
			Debug.Log("Actual Group: "+thisGroup+" - Actual Level: "+thisLevel);
		}
		LoadData();
        // Set only after LoadData, so LevelEditor.instance is not this object while the stage
        // loads.
        instance = this;
    }

    void LoadData()
    {
		int thisLevel = LevelManager.GetCurrentLevelInCurrentGroup();
		int thisGroup = LevelManager.GetCurrentGroup();
		if(LevelManager.GetCurrentGroup() != 1){
			// Groups after the first are counted as 15 levels each: group 3 level 4 gives 15*2+4 =
			// 34.
			thisLevel = (15*(thisGroup-1))+thisLevel; // Current Level count  will be adjust according to the group from 1 to 15 on group one only
		}
		CurrentLevel = thisLevel;
        StageSpawner.Instance.LoadLevelBase(thisLevel);
		
    }

	/// <summary>
	/// Receives the QualatraChangeLevel message sent by name from NavigationButtons and does
	/// nothing.
	/// </summary>
	public void QualatraChangeLevel() {
	}
}

public class LevelEditorCommon
{
    
}


[System.Serializable]
public class ClsLevelEditor
{
    public int GroupID = -1;
    public int LevelNo = -1;
    public List<SubLevelEditor> Details = new List<SubLevelEditor>();
}
