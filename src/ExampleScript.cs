using UnityEngine;

using JalbeNor;


/// <summary>
/// Level-end handler: a trigger entry finishes the level, scores stars by elapsed time and unlocks
/// progress.
/// </summary>
public class ExampleScript : MonoBehaviour {
	

	public GameObject nextlevel;
	public GUITexture congratulations;   //GUITexture object for congrats text
	public GUITexture failed;        	//GUITexture object for fail text
	public bool showNextLevelButton = true;  //often you want to play the next level without clicking any button, showNextLevelButton true shows the button
	public int starsNumber;         //number of scored stars: 3 stars is a real good time, 1 star only a medium time
	public float secondsToWaitScore3Stars = 5;	//calculated max seconds level end needs
	public float secondsToWaitScore2Stars = 10;
	
	private float reactionTime;      	//saves the reactionTime since level start
	
	private float roundedRT;        	//reactionTime - rounds down. RT 1.1 and 1.7 are both the same: 1
	private int currentGroup = 3;    	//group 1 starts with level 1, group 2 with level xy etc
	private int lastUnlocked = 1;    	// at start only level 1 is unlocked
	private int levelsCount = 5;     	//amount of levels per group
	private int currentLevel = 1;    	//we start at level 1
	private int sumAllLevelsToActualGroup;//summed up all levels until the current group
	private bool levelFinished;      	//the first collider in finishes the level
	
	
	void Start() {  

		// with every level in the game we add difficulty 
		if (Application.loadedLevel-3 >= 5){	
			secondsToWaitScore3Stars += 2.0f;
			secondsToWaitScore2Stars += 2.0f;
			
			if (Application.loadedLevel-3 >= 20){
				secondsToWaitScore3Stars += 1.0f;
				secondsToWaitScore2Stars += 1.0f;	
			}
			
			if (Application.loadedLevel-3 >= 40){	
				secondsToWaitScore3Stars += 1.0f;
				secondsToWaitScore2Stars += 1.0f;
			}
		}
		
		// Read once in Start, so these reflect prefs at scene load.
		currentGroup = LevelManager.GetCurrentGroup();
		lastUnlocked = LevelManager.GetLastUnlockedLevelInGroup(currentGroup); 
		levelsCount = LevelManager.GetLevelsCountInGroup(currentGroup);
		currentLevel = LevelManager.GetCurrentLevelInCurrentGroup();
		
	}
	

	
	void OnTriggerEnter(Collider fellDownObject) {
		
		// The first collider entering finishes the level; each one is destroyed after progress is saved.
		if (!levelFinished) {
			levelFinished = true;
			CheckAndUnlockNextLevelInGroup(showNextLevelButton);
		}
		Object.Destroy(fellDownObject.gameObject);   //remove player
	}

	void Update() {
		
		reactionTime = reactionTime + Time.deltaTime;    //every Time.deltaTime-seconds we count 0.0x up seconds
		// Stars use whole seconds, so 4.9 s counts as 4.
		roundedRT = Mathf.Floor(reactionTime); 			//round down: rt 1.1 and rt 1.7 = 1
	}
	
	
	void CheckAndUnlockNextLevelInGroup(bool showNextLevelButton) {
		
		calculateStarsNumbers();
		
		for (int i=1; i <= currentGroup; i++){
			sumAllLevelsToActualGroup = sumAllLevelsToActualGroup + LevelManager.GetLevelsCountInGroup(i);  	//n several groups in n variables: sum them!
		}
		
		// Only the furthest unlocked level unlocks the next one; replaying an earlier level only
		// advances the current level.
		if (currentLevel < levelsCount && lastUnlocked == currentLevel){
			
			LevelManager.UnlockNextLevelInGroup(currentGroup, currentLevel+1);
			LevelManager.SetCurrentLevelInCurrentGroup(LevelManager.GetCurrentLevelInCurrentGroup()+1);
			
			if (showNextLevelButton){
				nextlevel.SetActive(true);  //shows "play next level" button immediately
			}
		} else if (currentLevel == levelsCount){
			// Unlocks level count+1, which Group reads as completed (levelsCount < last unlocked).
			LevelManager.UnlockNextLevelInGroup(currentGroup, currentLevel+1);
			
			// Without the coming-soon flag the next group opens; with it only the congratulations
			// text shows.
			if (!LevelManager.IsGroupCoomingSoon(currentGroup+1)){   //only if the next group is not marked as coming soon
					
				if (false == LevelManager.IsUnlockedGroup(currentGroup+1)){
					LevelManager.UnlockGroup(currentGroup+1);
					LevelManager.UnlockNextLevelInGroup(currentGroup+1,1);
				}
	
				// Makes the next group current, starting at level 1.
				QualatraTools.PlayerPrefs.SetInt(LevelManager.CURRENT_GROUP_LEVEL_TAG, currentGroup+1);

	            LevelManager.SetCurrentLevelInCurrentGroup(1);
	
				if (showNextLevelButton){
					nextlevel.SetActive(true);  		//shows "play next level" button immediately
				}	
			} else {	//Coming Soon Stuff (we finished the one and only completable level for now

				congratulations.enabled = true;
			}
			
		}else {
			LevelManager.SetCurrentLevelInCurrentGroup(LevelManager.GetCurrentLevelInCurrentGroup()+1);
			
			if (showNextLevelButton){

				nextlevel.SetActive(true);  		//shows "play next level" button immediately
			}
		}
		// Stars go to the level just finished, read in Start, even though the current level was
		// advanced above.
		setScoredStarsNumbers(currentGroup, currentLevel);
	}


	void calculateStarsNumbers() {
		
		// Thresholds are exclusive: with 5 and 10, 4 s gives 3 stars, 5 s gives 2 and 10 s gives
		// 1.
		if (roundedRT < secondsToWaitScore3Stars){
			starsNumber = 3;
		}else if (roundedRT < secondsToWaitScore2Stars) { 
			starsNumber = 2;
		} else {
			starsNumber = 1;
		}
		
	}
	
	void setScoredStarsNumbers(int groupNumber, int levelNumber) {
			
			int savedStars;

			savedStars = LevelManager.GetStars(groupNumber, levelNumber);

			
			//only set stars, if we got more this time
			if (savedStars < starsNumber){
				LevelManager.SetStars(groupNumber, levelNumber, starsNumber);
			}
		}
}
