/*
 * Runs the level-results screen. A caller sets the static fields before the prefab is created.
 * Start then reads progress from LevelManager, takes the failure or success path, saves progress
 * and a best score, and shows the stars, record badge and background. Update counts the shown
 * score up over secondsCountPoints, and LateUpdate queues the score labels into TextTool.
 */
using System.Collections.Generic;

using UnityEngine;
using QualatraTools;
using JalbeNor;
namespace DraraDor {
	/// <summary>
	/// Level completed.
	/// </summary>
	public class LevelCompleted : MonoBehaviour {
		
		/// <summary>
		/// The instance. 
		/// </summary>
		public static LevelCompleted instance;
		
		/// <summary>
		/// The event listener.
		/// a GameObject where the function "return2Game" of event type : GameObject.SendMessage("return2Game") will be invoked.
		/// </summary>
		public static GameObject eventListener;
		
		/// <summary>
		/// The has new record.
		/// </summary>
		public static bool hasNewRecord;
		
		/// <summary>
		/// The stars.
		/// </summary>
		public static int stars = 0;
		
		/// <summary>
		/// The score.
		/// </summary>
		public static int score = 0;
		
		/// <summary>
		/// The background texture. If null, use your texture that you already set it.
		/// </summary>
		public static Texture2D backgroundTexture;

		/// <summary>
		/// When false, Init keeps the defaults below (group 1, level 1, five levels) instead of
		/// asking LevelManager.
		/// </summary>
		public bool useLevelManager = true;
		
		public Texture2D failedTexture;

		public Texture2D failedCharacterTexture;

		private int currentGroup = 1;

		private int lastUnlocked = 1;
		
		private int levelsCount = 5;
		
		private int currentLevel = 1;
		
		public GameObject	star_1;
	
		public GameObject	star_2;
	
		public GameObject	star_3;
		
		public GameObject	newRecord;
	
		public GameObject	nextButton;

		public GameObject   menuButton;
		
		public GameObject	restartButton;
	
		public Transform	scoreText;
	
		public Transform	scoreTextShadow;
	
		public Transform	scoreTitle;
	
		public Transform 	scoreTitleShadow;
		
		public Renderer  	backgroundRenderer;

		public Renderer  	topCharacterRenderer;

		public Camera cam;
		
		public static bool lastLevelReached = false;

		public GameObject LogGameObject;

		
		private Vector3 	v3;
	
		private Rect		rect;
	
		private int 		scoreUpdate;
	
		private float 		startTimeCount;
		
		/// <summary>
		/// The name of the load level callback.
		/// </summary>
		public static string loadLevelCallbackName = "LoadLevelEvent";
		
		/// <summary>
		/// The need to check new record.
		/// </summary>
		public static bool needToCheckNewRecord = true;

		/// <summary>
		/// The seconds count points. Time to count points.
		/// </summary>
		public static float secondsCountPoints = 3.0f;
		
		/// <summary>
		/// Read once by Init: false sends the screen down the SetFailed path.
		/// </summary>
		public static bool success = true;
		
		/// <summary>
		/// Initializes instance.
		/// </summary>
		void Awake () {	
			// The null test uses Unity's object comparison, so an instance left by a destroyed
			// screen counts as null and the new one registers; a second live copy removes itself.
			if ( null != instance ) {
				DestroyImmediate(gameObject);	
				return;
			}
			
			instance = this;
		}
		
	    
		void Start() {
			Init();
		}
	
		/// <summary>
		/// Zeroes the result statics so AudioController drops the star and record sounds, hides
		/// scoreText so LateUpdate queues nothing, and swaps the textures.
		/// </summary>
		public void SetFailed() {
			stars = 0;
			hasNewRecord = false;
			score = 0;
			scoreUpdate = 0;
			scoreText.gameObject.SetActive(false);
			scoreText.gameObject.SetActive(false);
		
			topCharacterRenderer.material.SetTexture("_MainTex", failedCharacterTexture);
	
			// Init has just cleared this field and applies it to the background renderer after
			// this returns.
			backgroundTexture = failedTexture;
	
			// setting audio to play
			List<AudioController.AudioSetting> removeThis = new List<AudioController.AudioSetting>();
			// Keyless entries play only on success. They are collected first and removed
			// afterwards because changing a list inside its foreach makes the enumerator throw.
			foreach ( AudioController.AudioSetting audioSetting in AudioController.instance.audioController ) {
				if ( audioSetting.key.Equals("") ) {
					removeThis.Add(audioSetting);
				}
			}
	
			foreach ( AudioController.AudioSetting audioSetting in removeThis ) {
				AudioController.instance.audioController.Remove(audioSetting);
			}
			removeThis.Clear();
		}
		
		public void Init() {
			if(GameObject.Find("App Spot Android")){
				GameObject.Find("App Spot Android").SetActive(true);
				GameObject.Find("App Spot Android").GetComponent<appSpot>().enabled = true;
			}
			if(GameObject.Find("App Spot IOS Free")){
                GameObject.Find("App Spot IOS Free").SetActive(true);
                GameObject.Find("App Spot IOS Free").GetComponent<appSpot>().enabled = true;
			}
			if(GameObject.Find("App Spot IOS Premium")) {
                GameObject.Find("App Spot IOS Premium").SetActive(true);
                GameObject.Find("App Spot IOS Premium").GetComponent<appSpot>().enabled = true;
			}
			if(GameObject.Find("App Spot IOS Windows")) {
                GameObject.Find("App Spot IOS Windows").SetActive(true);
                GameObject.Find("App Spot IOS Windows").GetComponent<appSpot>().enabled = true;
			}
			// Clears the caller's texture so only SetFailed sets a background; on success the
			// material keeps its own.
			backgroundTexture = null;
			score = Mathf.Clamp(score, 0, int.MaxValue);
			
			if (useLevelManager) {
				currentGroup = LevelManager.GetCurrentGroup();
				lastUnlocked = LevelManager.GetLastUnlockedLevelInGroup(currentGroup);
				levelsCount = LevelManager.GetLevelsCountInGroup(currentGroup);
				currentLevel = LevelManager.GetCurrentLevelInCurrentGroup();
			}
			
			// On failure progress is untouched and LastLevelPlayed becomes 5, which
			// NavigationButtons reads.
			if ( success == false ) {
				SetFailed();
				if(null!=QualatraLevelLogs.instance){
					QualatraLevelLogs.instance.makeLog(currentLevel,currentGroup,false);
				}
				QualatraTools.PlayerPrefs.SetInt("LastLevelPlayed", 5);
			} else {
				// The Game Over entry must exist, or RemoveAt(-1) throws.
				AudioController.instance.audioController.RemoveAt(AudioController.instance.GetIndexByKey("Game Over"));
				// If no log instance exists, the prefab is spawned and the check is repeated, so
				// success is logged only when an instance exists afterwards.
				if(null == QualatraLevelLogs.instance){
					if(LogGameObject) {
						Instantiate(LogGameObject);
					}
				}
				if(null!=QualatraLevelLogs.instance){
					// Log Success for the Level
					QualatraLevelLogs.instance.makeLog(currentLevel,currentGroup,true);
				}
				if (useLevelManager) {
					CheckAndUnlockNextLevelInGroup();
				}
			}
			
			// The best score is keyed by the level just played, for example
			// LevelCompleted-new-record-2-4; CheckAndUnlockNextLevelInGroup changes LevelManager
			// but not these fields. Only a strictly higher score counts, so a tie is not a record.
			if ( needToCheckNewRecord ) {
				int lastScore = UnityEngine.PlayerPrefs.GetInt("LevelCompleted-new-record-"+currentGroup+"-" + currentLevel, 0);
				
				hasNewRecord = false;
				if ( score > lastScore ) {
					hasNewRecord = true;
					UnityEngine.PlayerPrefs.SetInt("LevelCompleted-new-record-"+currentGroup+"-" + currentLevel, score);
				}
			}
			
			// Stars light in order: stars = 2 shows star_1 and star_2 and hides star_3.
			if ( stars >= 1 ) {
				star_1.SetActive(true);
			} else {
				star_1.SetActive(false);
			}
			
			if ( stars >= 2 ) {
				star_2.SetActive(true);
			} else {
				star_2.SetActive(false);
			}
			
			if ( stars >= 3 ) {
				star_3.SetActive(true);
			} else {
				star_3.SetActive(false);
			}
	
			
			if ( hasNewRecord ) {
				newRecord.SetActive(true);
			} else {
				newRecord.SetActive(false);
			}
	
			if ( null != backgroundTexture ) {
				backgroundRenderer.material.SetTexture("_MainTex", backgroundTexture);
			}
			
			
			scoreUpdate = 0;
			startTimeCount = Time.time;
		}
	
	 
		void Update() {
			// Labels are rebuilt each frame: cleared here, then refilled in LateUpdate, which runs
			// after every Update.
			TextTool.Clear();
			
			// Example: score 387, 3 seconds, 1.5 s elapsed gives t = 0.5 and 193 shown (193.5
			// truncated); from 3 s on the value is capped at 387.
			float t = (Time.time - startTimeCount) / secondsCountPoints;
			scoreUpdate = (int)(t * score);
			if ( scoreUpdate > score ) {
				scoreUpdate = score;
			}
		}
		
		
		/// <summary>
		/// Checks the and unlock next level in group.
		/// </summary>
		private void CheckAndUnlockNextLevelInGroup() {
			// With 5 levels, finishing level 3 while it is the last unlocked one unlocks level 4
			// and moves to it. Replaying level 2 only moves to level 3. Finishing level 5 moves to
			// level 1 of the next group, writing 1, or sets lastLevelReached and writes 99 if that
			// group is coming soon.
			if (currentLevel<levelsCount && lastUnlocked == currentLevel) {
				LevelManager.UnlockNextLevelInGroup(currentGroup, currentLevel+1);
				LevelManager.SetCurrentLevelInCurrentGroup(currentLevel+1);
				QualatraTools.PlayerPrefs.SetInt("LastLevelPlayed", 0);
			} else {
				if (currentLevel == levelsCount) {
					// groups has changed
					LevelManager.UnlockNextLevelInGroup(currentGroup, currentLevel+1);
		
					if( !LevelManager.IsGroupCoomingSoon(currentGroup+1)){
						if (!LevelManager.IsUnlockedGroup(currentGroup+1)) {
							LevelManager.UnlockGroup(currentGroup+1);
							//Unlock the first level of the next group
							LevelManager.UnlockNextLevelInGroup(currentGroup+1, 1);
						}
						
						LevelManager.SetCurrentGroup(currentGroup+1);
						LevelManager.SetCurrentLevelInCurrentGroup(1);
						QualatraTools.PlayerPrefs.SetInt("LastLevelPlayed", 1);
					}else{
						lastLevelReached = true;
						QualatraTools.PlayerPrefs.SetInt("LastLevelPlayed", 99);
					}	
				} else {
					LevelManager.SetCurrentLevelInCurrentGroup(currentLevel+1);
					QualatraTools.PlayerPrefs.SetInt("LastLevelPlayed", 0);
				}
			}
			
			// after win in a lead, adjusting the stars numbers to the group , game screen! 
			setScoredStarsNumbers(currentGroup,currentLevel,stars);
		}
		/// <summary>
		/// Stores the star count only when it beats the saved one, so a replay with fewer stars
		/// never lowers it.
		/// </summary>
		private void setScoredStarsNumbers(int groupNumber, int levelNumber, int starsNumber)
		{
			int scoredStar = LevelManager.GetStars(groupNumber,levelNumber); // just get the stars number
			if(scoredStar < starsNumber)
				{
					LevelManager.SetStars(groupNumber,levelNumber,starsNumber);
				}

		}
		/// <summary>
		/// Dont use "Update", because we need to overwrite the text.
		/// </summary>
		void LateUpdate () {			
			// draw score title
			if ( ! scoreText.gameObject.activeSelf ) {
				return;
			}
			
			// shadow
			TextTool.instance.alignments.Add(TextAnchor.MiddleCenter);
			// Each label adds one item to all five TextTool lists, keeping them the same length so
			// one index describes one label. Size is 55% of fontSize, so 40 gives 22.
			TextTool.instance.fontSizes.Add((int)(TextTool.instance.fontSize * 0.55f));
			TextTool.instance.colors.Add(Color.black);
			TextTool.instance.labels.Add("Score:");
			TextTool.instance.positions.Add(new Vector2(scoreTitleShadow.transform.position.x,scoreTitleShadow.transform.position.y));
			
			// color title 
			TextTool.instance.alignments.Add(TextAnchor.MiddleCenter);
			TextTool.instance.fontSizes.Add((int)(TextTool.instance.fontSize * 0.55f));
			TextTool.instance.colors.Add(Color.white);
			TextTool.instance.labels.Add("Score:");
			TextTool.instance.positions.Add(new Vector2(scoreTitle.transform.position.x,scoreTitle.transform.position.y));

			// shadow
			TextTool.instance.alignments.Add(TextAnchor.MiddleCenter);
			TextTool.instance.fontSizes.Add((int)(TextTool.instance.fontSize * 0.55f));
			TextTool.instance.colors.Add(Color.black);
			TextTool.instance.labels.Add("" + scoreUpdate);
			TextTool.instance.positions.Add(new Vector2(scoreTextShadow.transform.position.x,scoreTextShadow.transform.position.y));
			
			// color score
			TextTool.instance.alignments.Add(TextAnchor.MiddleCenter);
			TextTool.instance.fontSizes.Add((int)(TextTool.instance.fontSize * 0.55f));
			TextTool.instance.colors.Add(Color.white);
			TextTool.instance.labels.Add("" + scoreUpdate);
			TextTool.instance.positions.Add(new Vector2(scoreText.transform.position.x,scoreText.transform.position.y));
		}
	}
}
