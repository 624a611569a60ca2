/*
 * Plays the level-completed sounds. On Start it drops entries whose key does not fit the result
 * held in LevelCompleted's static fields. Then, unless sounds are off in PlayerPrefs, it starts
 * one delayed one-shot per remaining entry on this object's AudioSource.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

namespace DraraDor {
	public class AudioController : MonoBehaviour {	
	
		[System.Serializable]
		public class AudioSetting {
			public AudioClip audioClip;
			public float playAfterSeconds;
			public string key = string.Empty;
		}
	
		public static AudioController instance;
		
		public List<AudioSetting> audioController= new List<AudioSetting>();
		
		void Awake () {
			instance = this;
		}
		
		void Start() {
			Init();	
		}
		
		
		private void Init() {
		
			// Each key removed here must be in the list, because GetIndexByKey returns -1 when it
			// is absent and RemoveAt(-1) throws. Example: stars = 1 removes Star 3 and Star 2 and
			// keeps Star 1.
			if ( !LevelCompleted.hasNewRecord ) {
				audioController.RemoveAt(GetIndexByKey("New Record"));
			}
	
			if ( LevelCompleted.stars < 3 ) {
				audioController.RemoveAt(GetIndexByKey("Star 3"));
			}
	
			if ( LevelCompleted.stars < 2 ) {
				audioController.RemoveAt(GetIndexByKey("Star 2"));
			}
	
			if ( LevelCompleted.stars < 1 ) {
				audioController.RemoveAt(GetIndexByKey("Star 1"));
			}
			
			
			// A missing key reads as 1, so sounds play until the value is set to 0.
			int SoundsActive = PlayerPrefs.GetInt("SoundsActive", 1);   // 1 is enabled
	
			if ( SoundsActive == 0 ) {
				return;	
			}
			
			foreach ( AudioSetting audioSetting in audioController ) {
				StartCoroutine(SoundOut(audioSetting.audioClip, audioSetting.playAfterSeconds));
			}
		}
	
		
		private IEnumerator SoundOut( AudioClip myAudio, float playAfterSeconds ) {
			yield return new WaitForSeconds(playAfterSeconds);
            
			GetComponent<AudioSource>().PlayOneShot(myAudio);
		}
	
		
		public int GetIndexByKey( string keyStr ) {
			foreach ( AudioSetting audioSetting in audioController )	{
				if ( audioSetting.key.Equals(keyStr) ) {
					return audioController.IndexOf(audioSetting);
				}
			}
			
			return -1;
		}
	}
}
