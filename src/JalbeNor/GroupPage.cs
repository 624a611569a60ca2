/*
 * Eases the page toward targetPos every frame, moving a fraction set by LevelManager's
 * groupPagesSpeed. Group tiles compare the page's position with targetPos to ignore taps while it
 * moves.
 */
using UnityEngine;

namespace JalbeNor {
	public class GroupPage : MonoBehaviour {
		[System.NonSerialized]
		public Vector3 targetPos;
		
		void Start () {
			Init();
		}
		
		private void Init(){
			targetPos = transform.position;
		}
		
		void Update () {
			transform.position=Vector3.Lerp(transform.position,targetPos,Time.deltaTime*LevelManager.instance.groupPagesSpeed);
		}
	}
}
