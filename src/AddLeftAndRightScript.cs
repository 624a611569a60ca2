/*
 * Shows the optional _Left and _Right arrow objects when the character's current landing equals
 * Direction and the character is within Distance of this object along z. It hides them when the
 * landing changes to any other value. Update runs changeDirection each frame, which compares
 * against previousLanding to spot a landing change.
 */
using UnityEngine;

public class AddLeftAndRightScript : MonoBehaviour {
	public GameObject LeftArrow;
	public GameObject RightArrow;


	public enumCurrentLanding Direction;

	CharacterController Cha;
	public bool isActive;

	public GameObject selectedObject;

	public enumCurrentLanding previousLanding;
	public float Distance =15;

	public GameObject otherItem;

	public GameObject _Left;
	public GameObject _Right;

	public string CollectableItemsPath = "Assets/PREFABS/Collectable Items/";
	public string EnemiesPath = "Assets/PREFABS/Enemies/";


	// Use this for initialization
	void Start () {
		Cha  = CharacterController.instance;
		if(_Left)
		{
			_Left.SetActive(false);
		}
		if(_Right)
		{
			_Right.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		changeDirection();
	}

	public void changeDirection()
	{
		// Cha is only looked up in Start.
		if(Cha == null)
		{
			return;
		}
		if(Cha.currentLanding !=previousLanding)
		{
			if(Direction == CharacterController.instance.currentLanding)
			{
				float Dist = Cha.transform.position.z - transform.position.z;
				if(Mathf.Abs(Dist)<Distance)
				{
					if(_Left)
					{
						_Left.SetActive(true);
					}
					if(_Right)
					{
						_Right.SetActive(true);
					}
					isActive= true;
				}
			}
			else
			{
				if(_Left)
				{
					_Left.SetActive(false);
				}
				if(_Right)
				{
					_Right.SetActive(false);
				}
				isActive = false;
			}
		}

		
		// Covers the character coming into range later with no landing change. isActive stops the
		// arrows being re-enabled every frame, and they stay shown until the landing changes.
		if(Direction == CharacterController.instance.currentLanding)
		{
			float Dist = Cha.transform.position.z - transform.position.z;
			if(Mathf.Abs(Dist)<Distance && isActive ==false)
			{
				if(_Left)
				{
					_Left.SetActive(true);
				}
				if(_Right)
				{
					_Right.SetActive(true);
				}
				isActive= true;
			}
		}
		previousLanding = Cha.currentLanding;
	}
}
