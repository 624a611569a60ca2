using UnityEngine;
namespace DraraDor {
	/// <summary>
	/// Test values. Debug tool for test the Level Completed screen. IS NOT :-o FOR PRODUCTION
	/// </summary>
	public class TestValues : MonoBehaviour {
		
		/// <summary>
		/// The level completed prefab.
		/// </summary>
		public GameObject	levelCompletedPrefab;
		
		/// <summary>
		/// The background tex2 d.
		/// </summary>
		public Texture2D 	backgroundTex2D;
		
		/// <summary>
		/// The has new record.
		/// </summary>
		public bool			hasNewRecord;
	
		/// <summary>
		/// The stars.
		/// </summary>
		public int			stars = 2;
	
		/// <summary>
		/// The score.
		/// </summary>
		public int			score = 387;
	
		/// <summary>
		/// The seconds count points. Time to count points.
		/// </summary>
		public float		secondsCountPoints = 3.0f;
	
		/// <summary>
		/// The level completed game object.
		/// </summary>
		private GameObject	levelCompletedGameObj;
	
		private Rect 		windowRect = new Rect(0, 0, 170, 100); 
	
		private string 		_cmdName;
	
		void Start () {
			levelCompletedGameObj = null;
		}
		
		/// <summary>
		/// Create the success or fail level completed.
		/// </summary>
		private void Create( bool success ) {
			if ( null != levelCompletedGameObj ) {
				// call Delete function
				Delete();
			}
			
			// Values are clamped before being copied so the screen gets stars 0..3 and a count-up
			// time of 0.1 to 25 seconds.
			stars = Mathf.Clamp(stars, 0, 3);
			score = Mathf.Clamp(score, 0, int.MaxValue);
			secondsCountPoints = Mathf.Clamp(secondsCountPoints, 0.1f, 25.0f);
	
			LevelCompleted.backgroundTexture = backgroundTex2D;
			LevelCompleted.stars = stars;
			LevelCompleted.score = score;
			LevelCompleted.secondsCountPoints = secondsCountPoints;
			LevelCompleted.hasNewRecord = hasNewRecord;
			// Statics are set before Instantiate because the screen reads them in its own Start.
			LevelCompleted.success = success;
		
			levelCompletedGameObj = Instantiate(levelCompletedPrefab);
		}
	
	
		/// <summary>
		/// Delete the success or fail level completed.	
		/// </summary>
		private void Delete() {
			if ( null == levelCompletedGameObj ) {
				return;
			}
	
			// DestroyImmediate removes the old screen at once, so its singleton check in Awake
			// doesn't destroy the new one.
			DestroyImmediate(levelCompletedGameObj);
			levelCompletedGameObj = null;
		}
	
		void OnGUI() {
			// Window id 5 must stay unique among GUILayout windows.
			windowRect = GUILayout.Window (5, windowRect, DebugWindow, "Level Completed");
		}
	
		void DebugWindow(int windowId) {
	
			GUILayout.BeginHorizontal ();
			if ( GUILayout.Button("Create Level Success", GUILayout.Width(155), GUILayout.Height(55)) ) {
				Create(true);
			}
			
			if ( GUILayout.Button("Create Level Fail", GUILayout.Width(155), GUILayout.Height(55)) ) {
				Create(false);
			}
			
			GUILayout.EndHorizontal();
			GUI.DragWindow();
		}
	}
}
