using UnityEngine;

public class AnimationEvents : MonoBehaviour {
	public enumActionType ActionType;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	/// <summary>
	/// Only On_Leavel_Complete_Animation acts, calling FinishWin; other types do nothing.
	/// </summary>
	public void AnimationAction()
	{
		switch(ActionType)
		{
			case enumActionType.On_Leavel_Complete_Animation:
				CharacterController.instance.FinishWin();
				break;
			default:
				break;
		}
	}
}
