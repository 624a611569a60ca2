/*
 * Turns mouse drags and keyboard keys into lane actions (left, right, jump) and fire requests.
 * DirectionAngleInput runs from Update. It classifies a drag once the drag moves more than 20
 * pixels and stores the result in CurrentInput. Releasing without a classified drag fires the
 * weapon. GetInputType is polled from outside: in auto mode it returns CurrentInput once and then
 * clears it; otherwise it returns keyboard actions, or the drag result while the button is held.
 * Update returns early in auto mode, so CurrentInput is then set only from outside.
 */
using UnityEngine;
using System.Collections.Generic;

public class InPuts : MonoBehaviour 
{

	public delegate void FireDelegate();
	public static event FireDelegate onFire;

	public static InPuts Instance;
	CharacterController Char;

	[HideInInspector]public bool isTouched;

	Vector2 touchPos;
	Vector2 touchStartPos;
	public enumInputType inputType;

	[HideInInspector]
	public enumInputAction CurrentInput;
	float nextFireTime;
	public bool isAutoInput;
	public List<enumInputAction> ActionPool = new List<enumInputAction>();
	void Awake()
	{
		Instance =this;
	}
	public float swipeSensitive = 0.5f;
	public float jumpSensitive = 0.3f;
	void Start () 
	{
		Char = CharacterController.instance;
	}

	public enumInputAction GetInputType()
	{
		if(isAutoInput)
		{
			switch(CurrentInput)
			{
				case enumInputAction.none:
				return   enumInputAction.none;
				default:
				var temp = CurrentInput;
				// Clearing the value after reading it means each queued action is consumed by
				// exactly one call.
				CurrentInput = enumInputAction.none;
				return temp;
			}
		}
		else
		{
			if(Input.GetMouseButton(1))
			{
				// Holding the right button resets gravity to the character's Gravity value on
				// every poll.
				Physics.gravity = new Vector3(0,-CharacterController.instance.Gravity,0);
			}
			if(Input.GetMouseButton(0))
			{
				// While the left button is held, the keyboard checks are skipped and the drag
				// result is returned, which may still be none.
				return CurrentInput;
			}
			// Keys act on release, so each press yields one action.
			if(Input.GetKeyUp(KeyCode.A) || Input.GetKeyUp(KeyCode.LeftArrow))
			{
				CurrentInput =  enumInputAction.left;
				return CurrentInput;
			}
			
			if(Input.GetKeyUp(KeyCode.D) || Input.GetKeyUp(KeyCode.RightArrow))
			{
				CurrentInput =  enumInputAction.rihgt;
				return CurrentInput;
			}
			
			if(Input.GetKeyUp(KeyCode.UpArrow) )
			{
				CurrentInput =  enumInputAction.jump;
				return CurrentInput;
			}
		}
		return enumInputAction.none;
	}

	

	// Update is called once per frame
	void Update () 
	{

		if(isAutoInput)
		{
			return;
		}
		DirectionAngleInput();

		if(Input.GetKeyUp(KeyCode.X))
		{
			if(onFire!=null && nextFireTime<Time.time)
			{
				onFire();
				// Fire from the X key is throttled to once every 0.01 seconds.
				nextFireTime = Time.time + 0.01f;
			}
		}
		
	}
	Vector3 currentPos;
	/// <summary>
	/// activeInput marks a press being tracked. directionSet marks that this press already produced
	/// an action, so further movement is ignored until release.
	/// </summary>
	bool activeInput, directionSet;

	void DirectionAngleInput()
	{

		if(isAutoInput)
		{
			return;
		}

		if(Input.GetMouseButtonDown(0))
		{
			currentPos = Input.mousePosition;
			activeInput = true;
		}
		if(Input.GetMouseButton(0) && activeInput && !directionSet)
		{
			
			float angle = CalculateAngle.GetAngle(currentPos,Input.mousePosition);
			
			// Horizontal distance is tested before vertical distance. For example, a drag of 30
			// pixels right and 40 pixels up enters this branch, and the angle then decides between
			// right and jump.
			if(Input.mousePosition.x - currentPos.x >20f)
			{
				if(angle<45f && angle>-45f)
				{
					CurrentInput  = enumInputAction.rihgt;
					activeInput = false;
					directionSet = true;
				}
				else if(angle >=45f)
				{
					CurrentInput  = enumInputAction.jump;
					activeInput = false;
					directionSet = true;
				}
				else if(angle <= -45f)
				{
					// Mapping to none still sets directionSet, so this press is spent: it produces
					// no action and does not fire on release.
					CurrentInput  = enumInputAction.none;
					activeInput = false;
					directionSet = true;
				}
			}
			else if(Input.mousePosition.x - currentPos.x <-20f)
			{
				if(angle<45f && angle>-45f)
				{
					CurrentInput  = enumInputAction.left;
					activeInput = false;
					directionSet = true;
				}
				else if(angle >=45f)
				{
					CurrentInput  = enumInputAction.none;
					activeInput = false;
					directionSet = true;
				}
				else if(angle <= -45f)
				{
					CurrentInput  = enumInputAction.jump;
					activeInput = false;
					directionSet = true;
				}
			}
			else if(Input.mousePosition.y -currentPos.y >20f)
			{
				
				if(Input.mousePosition.x - currentPos.x >=0)
				{
					if(angle>45f && angle<=90f)
					{
						CurrentInput  = enumInputAction.jump;
						activeInput = false;
						directionSet = true;
					}
					else if(angle<=45f && angle>=-45f)
					{
						CurrentInput  = enumInputAction.rihgt;
						activeInput = false;
						directionSet = true;
					}
				}
				else if(Input.mousePosition.x - currentPos.x < 0)
				{
					if(angle<-45f && angle>=-89f)
					{
						CurrentInput  = enumInputAction.jump;
						activeInput = false;
						directionSet = true;
					}
					else if(angle >=-45f)
					{
						CurrentInput  = enumInputAction.left;
						activeInput = false;
						directionSet = true;
					}
				}
			}
			else if(Input.mousePosition.y - currentPos.y < -20f)
			{
				if(Input.mousePosition.x - currentPos.x > 0)
				{
					if(angle>-89f && angle<-45f)
					{
						CurrentInput = enumInputAction.none;
						activeInput = false;
						directionSet = true;
					}
					else if(angle>=-45f)
					{
						CurrentInput  = enumInputAction.rihgt;
						activeInput = false;
						directionSet = true;
					}
				}
				else if(Input.mousePosition.x - currentPos.x < 0)
				{
					if(angle>45f && angle<89f)
					{
						CurrentInput = enumInputAction.none;
						activeInput = false;
						directionSet = true;
					}
					else if(angle <= 45f)
					{
						CurrentInput  = enumInputAction.left;
						activeInput = false;
						directionSet = true;
					}
				}
			}
		}
		// On release, a press that set no direction (a tap or a drag under 20 pixels) fires,
		// unless a tutorial is active. All drag state then resets for the next press.
		if(Input.GetMouseButtonUp(0))
		{
			if(!directionSet && !Instruction.isTActive)
			{
				WeaponSystem.instance.Fire();
			}
			CurrentInput = enumInputAction.none;
			activeInput = false;
			directionSet = false;
		}
	}
}
