using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QualatraTools;
using JalbeNor;
namespace DraraDor {
	/// <summary>
	/// Navigation buttons. Get the TouchScreen and execute the level-completed buttons  (restart, next or menu).
	/// </summary>
	public class NavigationButtons : MonoBehaviour {
		
		/// <summary>
		/// If true, is a button to restart current level.
		/// </summary>
		public bool isReload;
		
		/// <summary>
		/// If true, is a button to go to next level.
		/// </summary>
		public bool isNext = true;
		
		/// <summary>
		/// If true, is a button to go to main menu of the level editor.
		/// </summary>
		public bool isMenu;
		/// <summary>
		/// Scene names are "1".."countOfNumberScenes" with indexes 0..n-1, built in Start and
		/// overwriting any values set in the inspector.
		/// </summary>
		public int countOfNumberScenes=0;
		public string[] gameSceneName; //name of the scene, it should be a scene in unity main scene 
		private List<string> gameSceneNameList = new List<string>();

		public int []gameScenesIndexes; //the build index, it will be added accourding to the groups count in level manager
		private List<int> gameSceneIndexesList = new List<int>();
		
		public string gameFinishScene = "gameFinishScene";

		public string gameSingleSceneName = "GAME";
		
		private int checkValue= 0;
		
		public bool reloadSceneComplete = true;
		
		
		void Start () {
			
			//set the game scene on patch and index according number of scenes ,item id
			//it is counting from 1 to specific number thats according group/levels etc in specific game
			for(int i = 1; i <=countOfNumberScenes; ++i) {
				gameSceneNameList.Add(System.Convert.ToString(i));
				gameSceneIndexesList.Add(i-1);
				
			}
			
			gameSceneName = gameSceneNameList.ToArray();
			gameScenesIndexes = gameSceneIndexesList.ToArray();
		}
		
		
		private Vector3 currTouchPos;
		void Update () {
			GetComponent<Renderer>().enabled = true;
			
			
			bool isStart = false;
			if ( Input.touchCount > 0 ) {
				if (Input.GetTouch(0).phase.Equals(TouchPhase.Ended)) {
					// A touch that is neither Began nor Ended is ignored for this frame.
					currTouchPos = LevelCompleted.instance.cam.ScreenToWorldPoint(Input.GetTouch(0).position);
				} else if (Input.GetTouch(0).phase.Equals(TouchPhase.Began)) {
					currTouchPos = LevelCompleted.instance.cam.ScreenToWorldPoint(Input.GetTouch(0).position);
					isStart = true;
				} else {
					return;
				}
			} else if ( Input.GetMouseButtonUp(0) ) { 
				currTouchPos = LevelCompleted.instance.cam.ScreenToWorldPoint(Input.mousePosition);
			} else if ( Input.GetMouseButtonDown(0) ) {
				currTouchPos = LevelCompleted.instance.cam.ScreenToWorldPoint(Input.mousePosition);
				isStart = true;
			} else {
				return;
			}
			
			// The button is hit-tested as a rectangle centred on the transform, sized by its world
			// scale, in the coordinates of the end-screen camera.
			Rect rect = new Rect(transform.position.x-transform.lossyScale.x*0.5f, transform.position.y-transform.lossyScale.y*0.5f, transform.lossyScale.x, transform.lossyScale.y);
			if ( rect.Contains(new Vector3(currTouchPos.x, currTouchPos.y, 0)) ) {
				// A press only sends ButtonActionStart; the action runs on release.
				if ( isStart ) {
					//start
					transform.SendMessage("ButtonActionStart", currTouchPos, SendMessageOptions.DontRequireReceiver);
					return;
				}
				
				if (isNext) {
					checkValue = QualatraTools.PlayerPrefs.GetInt("LastLevelPlayed");
					// Codes 1 and 5 are reset to 0 once used; other codes stay.
					if(checkValue == 1 ){
						QualatraTools.PlayerPrefs.SetInt("LastLevelPlayed", 0);
							
					}else if(checkValue == 5){
						QualatraTools.PlayerPrefs.SetInt("LastLevelPlayed", 0);
					}
					
					// Group 1 levels 1 and 2 skip ads; elsewhere an ad object, if present, is
					// expected to call QualatraVideoAdFinished back.
					if(JalbeNor.LevelManager.GetCurrentLevelInCurrentGroup()< 3 && JalbeNor.LevelManager.GetCurrentGroup() == 1) { 
						QualatraVideoAdFinished(true);                
					} else if ( GameObject.Find("QualatraVideoAds")!=null ) {
						GameObject.Find("QualatraVideoAds").SendMessage("QualatraShowVideoAd", gameObject); 
					} else {
						QualatraVideoAdFinished(true);
					}
					
					
				} 
				
				
				if ( isReload ) {
					checkValue = QualatraTools.PlayerPrefs.GetInt("LastLevelPlayed");
					PreviosSpawnItems.isRestarted = true; 
					
					
					//read from last level played to get the right current level and group // stage_number_in_world
					if (checkValue == 0 )
					{
						// Code 0 means the current level was already moved on by one, so restart
						// steps back one level.
						LevelManager.SetCurrentLevelInCurrentGroup(LevelManager.GetCurrentLevelInCurrentGroup()-1);
						QualatraTools.PlayerPrefs.SetInt("LastLevelPlayed", 0);	
						
						if(JalbeNor.LevelManager.GetCurrentLevelInCurrentGroup()< 3 && JalbeNor.LevelManager.GetCurrentGroup() == 1) {
							LoadLevel();
						} else if ( GameObject.Find("QualatraVideoAds")!=null ) {
							GameObject.Find("QualatraVideoAds").SendMessage("QualatraShowVideoAd", gameObject); 
						} else {
							LoadLevel();
						}

					}
					
					else if (checkValue == 1) 
					{
						// Code 1 means the group was advanced, so restart returns to the last
						// level of the previous group; the level count is read before the group
						// changes.
						LevelManager.SetCurrentLevelInCurrentGroup(LevelManager.GetLevelsCountInGroup(LevelManager.GetCurrentGroup()-1)); 
						LevelManager.SetCurrentGroup(LevelManager.GetCurrentGroup()-1);
						
						
						if(JalbeNor.LevelManager.GetCurrentLevelInCurrentGroup()< 3 && JalbeNor.LevelManager.GetCurrentGroup() == 1) {
							LoadLevel();
						} else if ( GameObject.Find("QualatraVideoAds")!=null ) {
							GameObject.Find("QualatraVideoAds").SendMessage("QualatraShowVideoAd", gameObject); 
						} else {
							LoadLevel();
						}
					}
					
					else if ( checkValue == 5)
					{
						
						// Failure does not change the current level, so it is replayed as is.
						if(JalbeNor.LevelManager.GetCurrentLevelInCurrentGroup()< 3 && JalbeNor.LevelManager.GetCurrentGroup() == 1) {
							LoadLevel();
						} else if ( GameObject.Find("QualatraVideoAds")!=null ) {
							GameObject.Find("QualatraVideoAds").SendMessage("QualatraShowVideoAd", gameObject); 
						} else {
							LoadLevel();
						}
					}
					
					else 
					{
						// Other codes, such as 99: step back a group only when sitting on level 1
						// of a next group that isn't coming soon.
						if( !LevelManager.IsGroupCoomingSoon(LevelManager.GetCurrentGroup()+1) && LevelManager.GetCurrentLevelInCurrentGroup() == 1){
							LevelManager.SetCurrentLevelInCurrentGroup(LevelManager.GetLevelsCountInGroup(LevelManager.GetCurrentGroup()-1));
							LevelManager.SetCurrentGroup(LevelManager.GetCurrentGroup()-1);
						}else{
							// dont need to do anything!
						}
						
						
						if(JalbeNor.LevelManager.GetCurrentLevelInCurrentGroup()< 3 && JalbeNor.LevelManager.GetCurrentGroup() == 1) {
							LoadLevel();
						} else if ( GameObject.Find("QualatraVideoAds")!=null ) {
							GameObject.Find("QualatraVideoAds").SendMessage("QualatraShowVideoAd", gameObject); 
						} else {
							LoadLevel();
						}
					}
				}
				
				if (isMenu) {
					UnityEngine.PlayerPrefs.SetInt("HomeButtonPressedInGame", 1);
					LevelManager.SetReturnedFromGame(true);
					// The delay gives the button a moment before the scene changes.
					StartCoroutine(DestroyMyLevelCompleted(0.3f));
				}
			}
		}
		 
		/// <summary>
		/// Loads the next level or replay current level.
		/// </summary>
		private void LoadLevel() {
			// With reloadSceneComplete off, the level editor changes level in place instead of
			// loading a scene.
			if(!reloadSceneComplete) {
				if ( null == LevelCompleted.eventListener && GameObject.Find("Level Editor")!=null ) {
					GameObject.Find("Level Editor").SendMessage("QualatraChangeLevel");
				}
			} else if (checkValue==99) {
				Application.LoadLevel(gameFinishScene);
			}
            else if ( null == LevelCompleted.eventListener ) {
                Application.LoadLevel(Application.loadedLevel);
            }
		}
		
		
		/// <summary>
		/// Destroies my (Level Completed) after create one of the scenes.
		/// </summary>
		/// <returns>The my level completed.</returns>
		/// <param name="waitingSeconds">Time to wait until destroy.</param>
		private IEnumerator DestroyMyLevelCompleted( float waitingSeconds ) {
			yield return new WaitForSeconds( waitingSeconds );		
			if ( null == LevelCompleted.eventListener ) {			
				// The end screen is only destroyed here when no numbered scenes are set up.
				if(countOfNumberScenes == 0) {
					if ( null != LevelCompleted.instance ) {
						GameObject.Destroy(LevelCompleted.instance.gameObject);
					}
				}
			} else {
				// just call the event
				if ( !isMenu ) {
					LevelCompleted.eventListener.SendMessage(LevelCompleted.loadLevelCallbackName, SendMessageOptions.RequireReceiver);
				}
			}

			// load the menu
			if (gameSceneName.Length>1 && isMenu) {
				UnityEngine.PlayerPrefs.SetInt("HomeButtonPressedInGame", 1);
				Application.LoadLevel(1);
			} else if ( isMenu ) {
				Application.LoadLevel(2);
			}
		}
		
		
		/// <summary>
		/// Qualatras the video ad finished
		/// </summary>
		/// <param name="videoPlayStatus">If set to <c>true</c> play status.</param>
		public void QualatraVideoAdFinished(bool videoPlayStatus) {
			// LoadLevel runs first and may already load a scene; the loads below then replace it
			// in the same frame.
			LoadLevel();
		
			if(checkValue>5){
				Application.LoadLevel(gameFinishScene);
			} else if ( null == LevelCompleted.eventListener ) {
				if (gameSceneName.Length==1) {
					Application.LoadLevel(gameSceneName[0]);
				} else if (gameSceneName.Length==0) { 
					Application.LoadLevel(gameSingleSceneName);
				}else {
					// The index is the overall level number, for example group 2 level 3 with 15
					// levels in group 1 gives 18.
					int index = 0;
					for ( int i = 1; i <= LevelManager.GetCurrentGroup(); ++i ) {
						if ( LevelManager.GetCurrentGroup() == i ) {
							index+=LevelManager.GetCurrentLevelInCurrentGroup();
						} else {
							index+= LevelManager.GetLevelsCountInGroup(i);
						}
					}
					// The arrays count from 0, so level number 18 is scene "18" at 17.
					Application.LoadLevel(gameSceneName[gameScenesIndexes[index-1]]);
				}
			}

		}
	}
}
