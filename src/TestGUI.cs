/*
 * Shows a debug menu with two groups of two level buttons. Each button stores the chosen level and
 * group in prefs and then loads scene index 1, which reads them back.
 */
using UnityEngine;
using JalbeNor;


public class TestGUI : MonoBehaviour {

	void OnGUI() {
		
		UnityEngine.GUILayout.BeginVertical();

			UnityEngine.GUILayout.Label("Group 1");
			if (UnityEngine.GUILayout.Button("Level 1")) {
            LevelManager.SetCurrentLevelInCurrentGroup(1);
			QualatraTools.PlayerPrefs.SetInt(LevelManager.CURRENT_GROUP_LEVEL_TAG,1);
            // Every button loads the same scene, so the level played depends only on the two
            // values stored just before.
            Application.LoadLevel(1);
			}
			if (UnityEngine.GUILayout.Button("Level 2")) {
	        	LevelManager.SetCurrentLevelInCurrentGroup(2);
				QualatraTools.PlayerPrefs.SetInt(LevelManager.CURRENT_GROUP_LEVEL_TAG,1);
            	Application.LoadLevel(1);
			}
		UnityEngine.GUILayout.EndVertical();
		// This second vertical block has no horizontal wrapper, so group 2 is laid out below group
		// 1.
		UnityEngine.GUILayout.BeginVertical();
			UnityEngine.GUILayout.Label("Group 2");
			if (UnityEngine.GUILayout.Button("Level 1")) {
            LevelManager.SetCurrentLevelInCurrentGroup(1);
			QualatraTools.PlayerPrefs.SetInt(LevelManager.CURRENT_GROUP_LEVEL_TAG,2);
            Application.LoadLevel(1);
			}
			if (UnityEngine.GUILayout.Button("Level 2")) {
		        LevelManager.SetCurrentLevelInCurrentGroup(2);
				QualatraTools.PlayerPrefs.SetInt(LevelManager.CURRENT_GROUP_LEVEL_TAG,2);
	            Application.LoadLevel(1);
			}
		UnityEngine.GUILayout.EndVertical();
	}
}
