/*
 * Represents one selectable level group on a group page. Start resolves whether the group is
 * unlocked; group 1 always is, and later groups ask LevelManager. It then stores the group's level
 * count and coming-soon flag in prefs and sets the lock and OK markers. Each frame, a press on an
 * unlocked, available tile whose page has stopped sliding starts a 0.2-second delay. After the
 * delay, LevelManager is set up to show this group's levels, and the group becomes the current
 * one.
 */
using UnityEngine;
using System.Collections;

namespace JalbeNor {
	public class Group : MonoBehaviour {
		public int groupNumber = 1;
		public int levelsCount = 23;
		public bool isUnlocked = false;
		public bool isComingSoon = false;
		
		public static int currentGroupNumber = -1;

		public static string LEVELS_COUNT_TAG = "LevelsCount";
        public static string IS_UNLOCKED_TAG = "IsUnlocked";
        public static string IS_COMING_SOON_TAG = "IsComingSoon";
		
		
		private Transform childLock;
		private Transform childOK;
		private Vector3 currTouchPos;

		
		
		
		void Start () {
			// Needs at least two children: the lock sign first and the OK sign second.
			childLock = transform.GetChild(0);
			childOK = transform.GetChild(1);
			
			if (groupNumber > 1){
				isUnlocked = LevelManager.IsUnlockedGroup(groupNumber);
			} else {
				isUnlocked = true;
			}
			
			
			// The keys embed the group number; for group 2 the key is "LevelsCount_Group_2". Other
			// code reads the counts and flags back from these keys.
			QualatraTools.PlayerPrefs.SetInt(LEVELS_COUNT_TAG+"_Group_"+groupNumber.ToString(),levelsCount);
			QualatraTools.PlayerPrefs.SetBool(IS_COMING_SOON_TAG+"_Group_"+groupNumber.ToString(),isComingSoon);   

			UpdateUnlockRenderer();
		}
		
		

		void UpdateUnlockRenderer(){
			if (null == childLock){return;} //game not setup correctly, need a lock gui sign
			
			// The lock is hidden only when it is currently shown. The OK sign appears once the
			// last unlocked level exceeds levelsCount. For example, with 23 levels, a last
			// unlocked level of 24 means all 23 are cleared.
			if (isUnlocked && childLock.GetComponent<Renderer>().enabled){
				childLock.GetComponent<Renderer>().enabled = false;
				if (null != childOK && levelsCount < LevelManager.GetLastUnlockedLevelInGroup(groupNumber)){
					childOK.GetComponent<Renderer>().enabled = true;
				}
			} else if (!isUnlocked || isComingSoon){
				if (!childLock.GetComponent<Renderer>().enabled){
					childLock.GetComponent<Renderer>().enabled = true;
				}
			}
		}
		
		
		void UpdateTouch(){
			// Locked or coming-soon groups ignore input entirely.
			if (!isUnlocked || isComingSoon){
				return;
			}
			bool isStart = false;

	        if ( Input.touchCount > 0 ) {
				if (Input.GetTouch(0).phase.Equals(TouchPhase.Moved)){
	      		  currTouchPos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
				} else if (Input.GetTouch(0).phase.Equals(TouchPhase.Began)){
	      		  currTouchPos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
					isStart=true;
				} else{
					return;
				}
	        } else if (Input.GetMouseButtonUp(0)){
				currTouchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			} else if (Input.GetMouseButtonDown(0)){
		      	currTouchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				isStart=true;
			}else{
				return;
			}
				
		      Rect rect = new Rect(transform.position.x - transform.lossyScale.x*0.5f,
		                         transform.position.y - transform.lossyScale.y*0.5f,
		                         transform.lossyScale.x,
		                         transform.lossyScale.y);
		
		      if (rect.Contains(new Vector3(currTouchPos.x, currTouchPos.y, 0))){
				GroupPage groupPage = transform.parent.GetComponent<GroupPage>();
				if (null == groupPage){ return; }
				// Taps are ignored while the parent page is more than 0.1 units from its target,
				// so a sliding page can't be tapped.
				if (Vector3.Distance(groupPage.transform.position,groupPage.targetPos)>0.1f){
					return;
				}
				if (isStart){
		          transform.SendMessage("ButtonActionStart",
		                                  currTouchPos, 
		                                  SendMessageOptions.DontRequireReceiver);
				}
				StartCoroutine(WaitMe(0.2f));
	          }
		}
		
		void Update () {
			UpdateTouch();
		}
	
		
	    public void OnApplicationQuit() {
	        QualatraTools.PlayerPrefs.Save();
	    }
	
		
		IEnumerator WaitMe(float waitingSeconds){
		//Waiting Some Seconds
		yield return new WaitForSeconds(waitingSeconds);
			LevelManager.instance.levelsCount=levelsCount;
			LevelManager.instance.currentPage=1;
			// Pages are rounded up. For example, 23 levels at 10 per page give ceil(2.3) = 3
			// pages.
			LevelManager.instance.countPages=(int)(Mathf.Ceil(levelsCount / (float)LevelManager.instance.levelsPerPage));
			LevelManager.instance.EnableGroupShowing(false);
			LevelManager.instance.lastUnlockedLevel = LevelManager.GetLastUnlockedLevelInGroup(groupNumber);
			
			// This field is static, so the last tapped group is shared by all Group instances.
			currentGroupNumber=groupNumber;
			
			// Persists the chosen group so that LevelManager's current-group lookups return it
			// after a scene change.
			QualatraTools.PlayerPrefs.SetInt(LevelManager.CURRENT_GROUP_LEVEL_TAG,groupNumber);
        }
	}
}
