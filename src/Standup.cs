using UnityEngine;

public class Standup : MonoBehaviour {

	public float distance = 5;
	bool isCheck = true;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Fires the StandUp trigger once, on the first frame the character comes within distance.
		if(!isCheck)
			return;
		if(Vector3.Distance(CharacterController.instance.transform.position, transform.position) < distance)
		{
			isCheck = false;
			GetComponent<Animator>().SetTrigger("StandUp");
		}
	}
}
