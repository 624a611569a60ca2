/*
 * Drives a runner character that travels around the inside of a four-walled stage, switching
 * between three lanes on each wall and turning gravity toward whichever wall it stands on. Update
 * reads left or right presses from InPuts. GetNextMovePos steps to the neighbouring lane, and
 * GetMoveOrRotVector turns that lane into a target point; when the lane lies on another wall, it
 * also starts a camera and body rotation. The same frame then lerps toward the target, sets
 * Physics.gravity through SetUpGravity, handles Jump and turns the cameras in RoateCamer. Trigger
 * contacts end the level through DraraDor.LevelCompleted and a spawned "Win" reference object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
public class CharacterController : MonoBehaviour {
	/// <summary>
	/// Assigned in Awake, so it points at the most recently awoken controller; the DeathZone branch
	/// of OnTriggerEnter also writes through it.
	/// </summary>
	public static CharacterController instance;
	/// <summary>
	/// Multiplied by Time.deltaTime to form the Lerp fraction for lane moves. At 20 and 60 frames
	/// per second, each frame closes about a third of the remaining gap.
	/// </summary>
	public float MovementSpeed = 20f;
	/// <summary>
	/// Lerp speed for the camera and body rotation. At 10 and 60 frames per second, each frame
	/// covers about a sixth of the remaining angle.
	/// </summary>
	public float RoationSpeed = 10f;
	/// <summary>
	/// Divisor in UpdateSpeed that maps the stage's running speed to animator playback speed.
	/// </summary>
	public float SpeedFactor = 10f;
	public float SmoothTime;
	/// <summary>
	/// Hidden together with mainObject when the Teleporter trigger is entered.
	/// </summary>
	public GameObject dragDall;
	public GameObject mainObject;
    public GameObject Shadow;
    public AudioClip FallinHole;
    public AudioClip DieSound;
    public AudioClip RotationSound;
    [HideInInspector]
	public enumCurrentLanding currentLanding =enumCurrentLanding.Bottom;
    /// <summary>
    /// Lanes used by GetNextMovePos and GetMoveOrRotVector; the previous lane decides whether a
    /// move crosses onto another wall.
    /// </summary>
    enumPos CurrentPostion = enumPos.Bottom;
    enumPos PreviosPostion = enumPos.Bottom;
    public GameObject mainCam;
	public GameObject Camera2;
    public GameObject Camera1;
	public GameObject Camera3;
	public GameObject Camera4;

	/// <summary>
	/// Extra camera objects turned toward RotateTO alongside the four named cameras.
	/// </summary>
	public List<GameObject> CameraList = new List<GameObject> ();
	InPuts inputs;
	//Boolen Section
	[HideInInspector]
	public bool isGrounded =false;
	private bool isRotateStart = false;
    [HideInInspector]
	public bool isGameOver=false;
    [HideInInspector]
	public int DamonCount;
    /// <summary>
    /// Target Euler angles for cameras and body: z is 0 on the bottom wall, -90 on the left, -180
    /// on the top and 90 on the right.
    /// </summary>
    Vector3 RotateTO = Vector3.zero;
	/// <summary>
	/// Lane target for the main movement Lerp; Start rewrites it to the bottom centre lane at the
	/// current z.
	/// </summary>
	Vector3 MoveTo = new Vector3(0,-3,2.301394f);
	/// <summary>
	/// Copy of the last lane target, used by the settle movement block in Update and rewritten by
	/// SetCorrectPostion.
	/// </summary>
	Vector3 SimpleMoveTo = new Vector3(0,-3,2.301394f);
	/// <summary>
	/// Distance of each wall from the stage axis; every lane target puts one coordinate at plus or
	/// minus this value.
	/// </summary>
	float wallDistance = 2.3f;
	#region PLayerAnimationSpeed Design
	public List<AnimationClass> Animations = new List<AnimationClass> ();
	#endregion
	public void UpdateAnimatiinSpeed(){
		foreach (AnimationClass item in Animations) {
		}
	}
	#region Animation
	/// <summary>
	/// Starts at -1 so the first UpdateAnimation call always pushes the weapon state to the
	/// animator.
	/// </summary>
	int PrivWPState = -1;

	/// <summary>
	/// Full-path state names hashed once, so animator comparisons need no string hashing each time.
	/// </summary>
	public static int Attack_sword = Animator.StringToHash("BaseLayer.Attack_sword");
	public static int Attack_Fire = Animator.StringToHash("BaseLayer.FireThrow");
	public static int Attack_sword_Jump = Animator.StringToHash("BaseLayer.Attack_sword_with_jump");
    /// <summary>
    /// Writes the weapon state into the Animator only when it differs from the last value sent,
    /// avoiding a parameter write every frame.
    /// </summary>
    void UpdateAnimation() {
        if (PrivWPState != WeaponSystem.instance.Wepon.State) {
            animator.SetInteger("State",WeaponSystem.instance.Wepon.State);
            PrivWPState = WeaponSystem.instance.Wepon.State;
        }
    }
	#endregion
	// Use this for initialization
	void Awake () {
		// Set in Awake so other scripts can reach the player from their own Start.
		instance = this;
    }
    float height;
    StageSpawner sp;
    //-------------------------------------------
    void Start () {
		// Cached input singleton, read every frame by Update and Jump.
		inputs= InPuts.Instance;
		height = GetComponent<Collider> ().bounds.size.y;
		sp = StageSpawner.Instance;
		UpdateAnimatiinSpeed ();
		// The Animator is looked up on children, so the model may sit below this object.
		animator = GetComponentInChildren<Animator> ();
		WeaponSystem[] w = FindObjectsOfType(typeof(WeaponSystem)) as WeaponSystem[];
		// Starts on the bottom centre lane at the current depth, and setting isMoving makes the
		// first frames pull the player there.
		MoveTo = new Vector3 (0, -wallDistance, transform.position.z);
		isMoving = true;
    }


	void Update () {
        //-------------------------------------------
        if (!isGameOver) {
			// Depth is pinned to 2.3 every frame, so any drift along z from physics is undone.
			transform.position = new Vector3 (transform.position.x,transform.position.y,2.3f);
			switch (inputs.GetInputType ()) {
			// A left press saves the old lane, steps to the next one and builds its target;
			// clearing CurrentInput consumes the press so it acts once. Example from Bottom: the
			// lane becomes BottomLeft and MoveTo becomes (-2, -2.3, z).
			case enumInputAction.left:
				isMoving = true;
				isSimpleMoveStarted = true;
				PreviosPostion = CurrentPostion;
				CurrentPostion = GetNextMovePos (true);
				MoveTo = GetMoveOrRotVector ();
				SimpleMoveTo = MoveTo;
				inputs.CurrentInput = enumInputAction.none;
				break;
			case enumInputAction.rihgt:
				isMoving = true;
				isSimpleMoveStarted = true;
				PreviosPostion = CurrentPostion;
				CurrentPostion = GetNextMovePos (false);
				MoveTo = GetMoveOrRotVector ();
				SimpleMoveTo = MoveTo;
				inputs.CurrentInput = enumInputAction.none;
				break;
			}
		}
		//-------------------------------------------
		if (isMoving) {
			Vector3 target = Vector3.zero;
			// While the wall is changing, both axes head for MoveTo. Otherwise only the lane axis
			// of the current wall changes, x on bottom and top and y on left and right, which
			// leaves the gravity axis to physics and jumps.
			if (isRotateStart) {
				target = MoveTo;
			} else {
				switch (currentLanding) {
				case enumCurrentLanding.Bottom:
				case enumCurrentLanding.Top:
					target = new Vector3 (MoveTo.x, transform.position.y, transform.position.z);
					break;
				case enumCurrentLanding.Left:
				case enumCurrentLanding.Right:
					target = new Vector3 (transform.position.x, MoveTo.y, transform.position.z);
					break;
				}
			}
			if (!isGameOver) {
				transform.position = Vector3.Lerp (transform.position, target, Time.deltaTime * MovementSpeed);
			}
		}
		//-------------------------------------------
		SetUpGravity ();
		Jump ();
		RoateCamer ();
		//-------------------------------------------
		if (isSimpleMoveStarted && !isGameOver && !isMoving && isGrounded) {
			Vector3 target = Vector3.zero;
			switch (currentLanding) {
			case enumCurrentLanding.Bottom:
			case enumCurrentLanding.Top:
				target = new Vector3 (SimpleMoveTo.x, transform.position.y, transform.position.z);
				break;
			case enumCurrentLanding.Left:
			case enumCurrentLanding.Right:
				target = new Vector3 (transform.position.x, SimpleMoveTo.y, transform.position.z);
				break;
			}
			if (!isGameOver) {
				transform.position = Vector3.Lerp (transform.position, target, Time.deltaTime * MovementSpeed);
			}
			if (Common.ComapreVecter3 (transform.position,SimpleMoveTo,0.01f)) {
				isSimpleMoveStarted = false;
			}
		}
        //-------------------------------------------
        UpdateAnimation ();
		// Animation playback follows the stage speed every frame.
		UpdateSpeed();
	}


	/// <summary>
	/// Ignored after game over, so landings then no longer reset jumping or the run animation.
	/// </summary>
	void OnCollisionEnter(Collision col){
        if (isGameOver)
            return;
        
        if (col.collider.tag == "Block") {
			if (!isGrounded && !isRotateStart) {
			}
			// Two jumps are allowed again after each landing on a Block.
			jumpCount = 0;
			isGrounded = true;
			isDoubleJumpStarted = false;
			animationType = enumAnimationType.Run;
		}
	}
	void StartJump(){
	}
	/// <summary>
	/// Steps one lane along the ring of twelve lanes that circles the four walls; isLeft picks the
	/// direction. At a wall's edge, a grounded player moves to the corner lane of the next wall. An
	/// airborne player past the threshold, such as y &gt; -2 on the bottom edge, lands on that
	/// wall's centre lane instead. Example: BottomLeft with a left press while grounded gives
	/// LeftRigt; airborne at y = -1 it gives Left.
	/// </summary>
	enumPos GetNextMovePos(bool isLeft){
		switch (CurrentPostion) {
		case enumPos.Bottom :
			if(isLeft){
				return enumPos.BottomLeft;
			}else{
				return enumPos.BottomRight;
			}
		case enumPos.BottomLeft:
			if(isLeft){
				if(!isGrounded){
					if(transform.position.y > -2){
						return enumPos.Left;
					}
				}
				return enumPos.LeftRigt;
			}else{
				return enumPos.Bottom;
			}
		case enumPos.BottomRight:
			if(isLeft){
				return enumPos.Bottom;
			}else{
				if(!isGrounded){
					if(transform.position.y > -2){
						return enumPos.Right;
					}
				}
				return enumPos.RightLeft;
			}
		case enumPos.Left:
			if(isLeft){
				return enumPos.LeftLeft;
			}else{
				return enumPos.LeftRigt;
			}
		case enumPos.LeftLeft:
			if(isLeft){
				if(!isGrounded){
					if(transform.position.x > -2f){
						return enumPos.Top;
					}
				}
				return enumPos.TopRight;
			}else{
				return enumPos.Left;
			}
		case enumPos.LeftRigt:
			if(isLeft){
				return enumPos.Left;
			}else{
				if(!isGrounded){
					if(transform.position.x > -2f){
						return enumPos.Bottom;
					}
				}
				return enumPos.BottomLeft;
			}
		case enumPos.Top :
			if(isLeft){
				return enumPos.TopLeft;
			}else{
				return enumPos.TopRight;
			}
		case enumPos.TopLeft:
			if(isLeft){
				if(!isGrounded){
					if(transform.position.y < 2f){
						return enumPos.Right;
					}
				}
				return enumPos.RigitRight;
			}else{
				return enumPos.Top;
			}
		case enumPos.TopRight:
			if(isLeft){
				return enumPos.Top;
			}else{
				if(!isGrounded){
					if(transform.position.y < 2f){
						return enumPos.Left;
					}
				}
				return enumPos.LeftLeft;
			}
		case enumPos.Right:
			if(isLeft){
				return enumPos.RightLeft;
			}else{
				return enumPos.RigitRight;
			}
		case enumPos.RightLeft:
			if(isLeft){
				if(!isGrounded){
					if(transform.position.x < 2f){
						return enumPos.Bottom;
					}
				}
				return enumPos.BottomRight;
			}else{
				return enumPos.Right;
			}
		case enumPos.RigitRight:
			if(isLeft){
				return enumPos.Right;
			}else{
				if(!isGrounded){
					if(transform.position.x < 2f){
						return enumPos.Top;
					}
				}
				return enumPos.TopLeft;
			}
		}
		// Reached only for a lane outside the twelve listed, such as none.
		return enumPos.none;
	}
	/// <summary>
	/// Set when the first rotation phase gets within 1 degree; the second phase then finishes the
	/// turn and snaps to RotateTO.
	/// </summary>
	public bool isSimpleRotate =false;
	/// <summary>
	/// Turns cameras and player toward RotateTO in two phases. A Lerp runs until the body is under
	/// 1 degree away, then a second Lerp runs until it is under 0.1 degree. At that point every
	/// camera and the body are set exactly to RotateTO, so repeated Lerps leave no residue.
	/// </summary>
	public void RoateCamer()
	{
		if (isRotateStart) {
            Camera1.transform.rotation = Quaternion.Lerp (Camera1.transform.rotation, Quaternion.Euler (RotateTO), Time.deltaTime * RoationSpeed);
			Camera2.transform.rotation = Quaternion.Lerp (Camera2.transform.rotation, Quaternion.Euler (RotateTO), Time.deltaTime * RoationSpeed);
			Camera3.transform.rotation = Quaternion.Lerp (Camera3.transform.rotation, Quaternion.Euler (RotateTO), Time.deltaTime * RoationSpeed);
			Camera4.transform.rotation = Quaternion.Lerp (Camera4.transform.rotation, Quaternion.Euler (RotateTO), Time.deltaTime * RoationSpeed);
			// The player's rotation is lerped from the main camera's current rotation, so it
			// follows the camera's progress rather than its own.
			transform.rotation = Quaternion.Lerp (Camera.main.transform.rotation, Quaternion.Euler (RotateTO), Time.deltaTime * RoationSpeed);
			foreach (GameObject item in CameraList) {
				item.transform.rotation = Quaternion.Lerp (item.transform.rotation, Quaternion.Euler (RotateTO), Time.deltaTime * RoationSpeed);
			}
			if(Quaternion.Angle(transform.rotation,Quaternion.Euler(RotateTO)) < 1f){
				isRotateStart = false;
				isSimpleRotate = true;
			}
		}
		// This phase does not lerp CameraList items; they are set to RotateTO when the phase ends.
		if (isSimpleRotate && !isRotateStart) {
			Camera1.transform.rotation = Quaternion.Lerp (Camera1.transform.rotation, Quaternion.Euler (RotateTO), Time.deltaTime * RoationSpeed);
			Camera2.transform.rotation = Quaternion.Lerp (Camera2.transform.rotation, Quaternion.Euler (RotateTO), Time.deltaTime * RoationSpeed);
			Camera3.transform.rotation = Quaternion.Lerp (Camera3.transform.rotation, Quaternion.Euler (RotateTO), Time.deltaTime * RoationSpeed);
			Camera4.transform.rotation = Quaternion.Lerp (Camera4.transform.rotation, Quaternion.Euler (RotateTO), Time.deltaTime * RoationSpeed);
			transform.rotation = Quaternion.Lerp (Camera.main.transform.rotation, Quaternion.Euler (RotateTO), Time.deltaTime * RoationSpeed);

			if(Quaternion.Angle(transform.rotation,Quaternion.Euler(RotateTO)) < 0.1f){
				isSimpleRotate = false;
				transform.rotation = Quaternion.Euler(RotateTO);
				Camera1.transform.rotation = Quaternion.Euler(RotateTO);
				Camera2.transform.rotation = Quaternion.Euler(RotateTO);
				Camera3.transform.rotation = Quaternion.Euler(RotateTO);
				Camera4.transform.rotation = Quaternion.Euler(RotateTO);
				foreach (GameObject item in CameraList) {
					item.transform.rotation = Quaternion.Euler(RotateTO);
				}
			}
		}
	}
	/// <summary>
	/// Turns CurrentPostion into a lane target. When PreviosPostion lies on another wall, it also
	/// starts a wall change: it sets RotateTO, currentLanding and isRotateStart, chooses the run
	/// animation and plays the rotation sound if sounds are on. Example: LeftRigt reached from
	/// BottomLeft sets RotateTO to (0,0,-90), makes the left wall current and returns (-2.3, -2,
	/// z). Any pairing not listed falls through and returns Vector3.zero with isMoving off.
	/// </summary>
	Vector3 GetMoveOrRotVector(){
		switch (CurrentPostion) {
			case enumPos.Bottom:
				if(PreviosPostion == enumPos.LeftRigt || PreviosPostion == enumPos.RightLeft){
					RotateTO = new Vector3(0,0,0);
					currentLanding = enumCurrentLanding.Bottom;
					isRotateStart = true;
					isMoving = true;
					animationType = enumAnimationType.Run;
                    // SoundsActive defaults to 1, so the sound plays unless another value was
                    // stored, and only when a clip is assigned.
                    if (PlayerPrefs.GetInt("SoundsActive", 1) == 1 && RotationSound) {
                        GetComponent<AudioSource>().PlayOneShot(RotationSound);
                    }
                    return new Vector3(0,-wallDistance,transform.position.z); 
				}else{
					isMoving = true;
					return new Vector3(0,-wallDistance,transform.position.z); 
				}
		case enumPos.BottomLeft:
			
			if(PreviosPostion == enumPos.Bottom){
				isMoving = true;
				// Side lanes sit 2 from the wall centre and walls sit wallDistance = 2.3 from the
				// axis, so BottomLeft is (-2, -2.3, z).
				return new Vector3 (-2,-wallDistance,transform.position.z);
			}else if(PreviosPostion == enumPos.LeftRigt){
				
				RotateTO = new Vector3 (0,0,0);
				currentLanding = enumCurrentLanding.Bottom;
				isRotateStart = true;
                if (PlayerPrefs.GetInt("SoundsActive", 1) == 1 && RotationSound) {
                    GetComponent<AudioSource>().PlayOneShot(RotationSound);
                }
                isMoving = true;
				animationType = enumAnimationType.Run;
				return new Vector3 (-2,-wallDistance,transform.position.z);
			}
			break;
		case enumPos.BottomRight:
			if(PreviosPostion == enumPos.Bottom){
				isMoving = true;
				return new Vector3 (2,-wallDistance,transform.position.z);
			}else if(PreviosPostion == enumPos.RightLeft){
				RotateTO = new Vector3 (0,0,0);
				currentLanding = enumCurrentLanding.Bottom;
				isRotateStart = true;
				isMoving = true;
				animationType = enumAnimationType.Run;
                if (PlayerPrefs.GetInt("SoundsActive", 1) == 1 && RotationSound) {
                    GetComponent<AudioSource>().PlayOneShot(RotationSound);
                }
                return new Vector3 (2,-wallDistance,transform.position.z);
			}
			break;
			case enumPos.Left:
			if(PreviosPostion == enumPos.BottomLeft || PreviosPostion == enumPos.TopRight){
				RotateTO = new Vector3 (0,0,-90);
				currentLanding = enumCurrentLanding.Left;
				isRotateStart = true;
				isMoving = true;
				animationType = enumAnimationType.Run;
                if (PlayerPrefs.GetInt("SoundsActive", 1) == 1 && RotationSound) {
                    GetComponent<AudioSource>().PlayOneShot(RotationSound);
                }
                return new Vector3(-wallDistance,0,transform.position.z);
			}else{
				isMoving = true;
				return new Vector3(-wallDistance,0,transform.position.z);
			}
		case enumPos.LeftLeft:
			if(PreviosPostion == enumPos.Left){
				isMoving = true;
				return new Vector3(-wallDistance,2,transform.position.z);
			}else if(PreviosPostion == enumPos.TopRight){
				RotateTO = new Vector3 (0,0,-90);
				currentLanding = enumCurrentLanding.Left;
				isRotateStart = true;
				isMoving = true;
				animationType = enumAnimationType.Run;
                if (PlayerPrefs.GetInt("SoundsActive", 1) == 1 && RotationSound) {
                    GetComponent<AudioSource>().PlayOneShot(RotationSound);
                }
                return new Vector3(-wallDistance,2,transform.position.z);
			}
			break;
		case enumPos.LeftRigt:
			if(PreviosPostion == enumPos.Left){
				isMoving = true;
				return new Vector3(-wallDistance,-2,transform.position.z);
			}else if(PreviosPostion == enumPos.BottomLeft){
				RotateTO = new Vector3 (0,0,-90);
				currentLanding = enumCurrentLanding.Left;
				isRotateStart = true;
				isMoving = true;
				animationType = enumAnimationType.Run;
                if (PlayerPrefs.GetInt("SoundsActive", 1) == 1 && RotationSound) {
                    GetComponent<AudioSource>().PlayOneShot(RotationSound);
                }
                return new Vector3(-wallDistance,-2,transform.position.z);
			}
			break;
		case enumPos.Top:
			
			if(PreviosPostion == enumPos.LeftLeft || PreviosPostion == enumPos.RigitRight){
				RotateTO = new Vector3 (0,0,-180);
				// SetUpGravity runs later in the same Update and replaces this with gravity toward
				// the top wall.
				Physics.gravity = Vector3.zero;
				currentLanding = enumCurrentLanding.Top;
				isRotateStart = true;
				isMoving = true;
				animationType = enumAnimationType.Run;
                if (PlayerPrefs.GetInt("SoundsActive", 1) == 1 && RotationSound) {
                    GetComponent<AudioSource>().PlayOneShot(RotationSound);
                }
                return new Vector3(0,wallDistance,transform.position.z);
			}else{
				isMoving = true;
				return new Vector3(0,wallDistance,transform.position.z);
			}
		case enumPos.TopLeft:
			if(PreviosPostion == enumPos.Top){
				isMoving = true;
				return new Vector3 (2,wallDistance,transform.position.z);
			}else if(PreviosPostion == enumPos.RigitRight){
				
				RotateTO = new Vector3 (0,0,-180);
				currentLanding = enumCurrentLanding.Top;
				isRotateStart = true;
				isMoving = true;
				animationType = enumAnimationType.Run;
                if (PlayerPrefs.GetInt("SoundsActive", 1) == 1 && RotationSound) {
                    GetComponent<AudioSource>().PlayOneShot(RotationSound);
                }
                return new Vector3 (2,wallDistance,transform.position.z);
			}
			break;
		case enumPos.TopRight:
			if(PreviosPostion == enumPos.Top){
				isMoving = true;
				return new Vector3 (-2,wallDistance,transform.position.z);
			}else if(PreviosPostion == enumPos.LeftLeft){
				RotateTO = new Vector3 (0,0,-180);
				currentLanding = enumCurrentLanding.Top;
				isRotateStart = true;
				isMoving = true;
				animationType = enumAnimationType.Run;
                if (PlayerPrefs.GetInt("SoundsActive", 1) == 1 && RotationSound) {
                    GetComponent<AudioSource>().PlayOneShot(RotationSound);
                }
                return new Vector3 (-2,wallDistance,transform.position.z);
			}
			break;
		case enumPos.Right:
            if (PreviosPostion == enumPos.TopLeft || PreviosPostion == enumPos.BottomRight) {
				RotateTO = new Vector3 (0,0,90);
				currentLanding = enumCurrentLanding.Right;
				isRotateStart = true;
				isMoving = true;
				animationType = enumAnimationType.Run;
                if (PlayerPrefs.GetInt("SoundsActive", 1) == 1 && RotationSound) {
                    GetComponent<AudioSource>().PlayOneShot(RotationSound);
                }
                return new Vector3(wallDistance,0,transform.position.z);
			}else{
				isMoving = true;
				return new Vector3(wallDistance,0,transform.position.z);
			}
		case enumPos.RightLeft:
			if(PreviosPostion == enumPos.Right){
				isMoving = true;
				return new Vector3(wallDistance,-2,transform.position.z);
			}else if(PreviosPostion == enumPos.BottomRight){
				RotateTO = new Vector3 (0,0,90);
				currentLanding = enumCurrentLanding.Right;
				isRotateStart = true;
				isMoving = true;
				animationType = enumAnimationType.Run;
                if (PlayerPrefs.GetInt("SoundsActive", 1) == 1 && RotationSound) {
                    GetComponent<AudioSource>().PlayOneShot(RotationSound);
                }
                return new Vector3(wallDistance,-2,transform.position.z);
			}
			break;
		case enumPos.RigitRight:
			if(PreviosPostion == enumPos.Right){
				isMoving = true;
				return new Vector3(wallDistance,2,transform.position.z);
			}else if(PreviosPostion == enumPos.TopLeft){
				RotateTO = new Vector3 (0,0,90);
				currentLanding = enumCurrentLanding.Right;
				isRotateStart = true;
				isMoving = true;
				animationType = enumAnimationType.Run;
                if (PlayerPrefs.GetInt("SoundsActive", 1) == 1 && RotationSound) {
                    GetComponent<AudioSource>().PlayOneShot(RotationSound);
                }
                return new Vector3(wallDistance,2,transform.position.z);
			}
			break;
		}
		isMoving = false;
		return Vector3.zero;
	}

	/// <summary>
	/// Rewrites SimpleMoveTo to the exact point of the current lane, using the same coordinates as
	/// GetMoveOrRotVector; the returned vector is always zero.
	/// </summary>
	public Vector3 SetCorrectPostion(){
		switch (CurrentPostion) {
		case enumPos.Bottom:
			SimpleMoveTo = new Vector3(0,-wallDistance,transform.position.z); 
			break;
		case enumPos.BottomLeft:
			SimpleMoveTo = new Vector3(-2,-wallDistance,transform.position.z); 
			break;
		case enumPos.BottomRight:
			SimpleMoveTo = new Vector3 (2,-wallDistance,transform.position.z);
			break;
		case enumPos.Left:
			SimpleMoveTo = new Vector3(-wallDistance,0,transform.position.z); 
			break;
		case enumPos.LeftLeft:
			SimpleMoveTo = new Vector3(-wallDistance,2,transform.position.z); 
			break;
		case enumPos.LeftRigt:
			SimpleMoveTo = new Vector3(-wallDistance,-2,transform.position.z); 
			break;
		case enumPos.Top:
			SimpleMoveTo = new Vector3(0,wallDistance,transform.position.z); 
			break;
		case enumPos.TopLeft:
			SimpleMoveTo = new Vector3 (2,wallDistance,transform.position.z);
			break;
		case enumPos.TopRight:
			SimpleMoveTo = new Vector3 (-2,wallDistance,transform.position.z);
			break;
		case enumPos.Right:
			SimpleMoveTo = new Vector3(wallDistance,0,transform.position.z); 
			break;
		case enumPos.RightLeft:
			SimpleMoveTo = new Vector3(wallDistance,-2,transform.position.z); 
			break;
		case enumPos.RigitRight:
			SimpleMoveTo = new Vector3(wallDistance,2,transform.position.z); 
			break;
		}
		return Vector3.zero;
	}
	#region SetUpGreavity

    /// <summary>
    /// Magnitude of gravity; its direction comes from the current wall.
    /// </summary>
    public float Gravity = 12f;
	/// <summary>
	/// Points gravity at the wall under the player: bottom pulls along -y, top along +y, left along
	/// -x and right along +x, each with magnitude Gravity. Physics.gravity is global, so every
	/// rigidbody in the scene feels the change.
	/// </summary>
	public void SetUpGravity(){
		if (currentLanding == enumCurrentLanding.Left) {
			Physics.gravity = new Vector3 (-Gravity, 0, 0);
		}
		if (currentLanding == enumCurrentLanding.Bottom) {
			Physics.gravity = new Vector3 (0, -Gravity, 0);
		}
		if (currentLanding == enumCurrentLanding.Top) {
			Physics.gravity = new Vector3 (0, Gravity, 0);
		}
		if (currentLanding == enumCurrentLanding.Right) {
			Physics.gravity = new Vector3 (Gravity, 0, 0);
		}
	}
	#endregion
	#region Jump
	[HideInInspector]
	public float jumpPower = 20f;
	/// <summary>
	/// Velocity for the second jump; the first jump uses jumpPower.
	/// </summary>
	public float jumpPower2 = 10f;
	int jumpCount = 0;
	/// <summary>
	/// True for 0.05 seconds after a jump; during that window Jump discards any input.
	/// </summary>
	bool jumpJustStarted = false;
	/// <summary>
	/// Applies a jump away from the current wall. While a wall change is more than 4 degrees from
	/// finished, jump input is left in place and handled later. The counter allows two jumps per
	/// landing: the first sets velocity to jumpPower (20), the second to jumpPower2 (10), and a
	/// third press is consumed with no effect. Example on the left wall: the first jump sets
	/// velocity to (20, 0, 0).
	/// </summary>
	public void Jump(){


		if (jumpJustStarted) {
			inputs.CurrentInput = enumInputAction.none;
			return;
		}
		if (!isGameOver) {
			
			float JPower = 0;
			if (isRotateStart) {
				if(Quaternion.Angle(transform.rotation,Quaternion.Euler(RotateTO)) > 4f){
					return;
				}
			}
			if(inputs.GetInputType() == enumInputAction.jump){

				inputs.CurrentInput = enumInputAction.none;
				jumpCount ++;
				JPower = jumpPower;
				switch (jumpCount) {
				case 1:
					JPower = jumpPower;
					break;
				case 2:
					JPower = jumpPower2;
					break;
				default:
					return;
				}
				// Velocity is replaced, not added, so any earlier speed along other axes is
				// dropped.
				switch (currentLanding) {
				case enumCurrentLanding.Bottom:
					GetComponent<Rigidbody> ().velocity = Vector3.up * JPower;
					break;
				case enumCurrentLanding.Left:
					GetComponent<Rigidbody> ().velocity = Vector3.right * JPower;
					break;
				case enumCurrentLanding.Top:
					GetComponent<Rigidbody> ().velocity = Vector3.down * JPower;
					break;
				case enumCurrentLanding.Right:
					GetComponent<Rigidbody> ().velocity = Vector3.left * JPower;
					break;
				}
				if (isDoubleJumpStarted) {
					animator.SetTrigger("IsJumpTriger");
				} else {
					animator.SetTrigger("IsJumpTriger");
				}
				isGrounded = false;
				// Starts the short lock that drops input pressed right after this jump.
				StartCoroutine(EnableJump());
			}
		}
	}
	IEnumerator EnableJump(){
		jumpJustStarted = true;
		yield return new WaitForSeconds (0.05f);
		jumpJustStarted = false;
	}


	#endregion
	#region OtherColliders

	/// <summary>
	/// Reports the item's CoinsGain through EventDelegateS.ItemCollected, stops particle systems on
	/// the item and its children, plays its clip when sounds are on and destroys the item.
	/// </summary>
	public void HandelCoinCollistion(Items its){
		EventDelegateS.ItemCollected (its.CoinsGain);
		ParticleSystem[] parts = its.GetComponentsInChildren<ParticleSystem> ();
		if (its.GetComponent<ParticleSystem> ()) {
			its.GetComponent<ParticleSystem> ().Stop ();
		}
		foreach (ParticleSystem item in parts) {
			item.Stop ();
		}
		if (its.Clip && PlayerPrefs.GetInt("SoundsActive", 1) == 1) {
			GetComponent<AudioSource> ().PlayOneShot (its.Clip);
		}
		Destroy (its.gameObject);
	}
	#endregion

	#region On Particular Label
	#region
	bool telHit = false;
	#endregion
	/// <summary>
	/// Sets telHit, which ends the MoveToTeleporter loop. It then hides the player, records success
	/// and spawns the Win reference object.
	/// </summary>
	public void FinishWin(){
		StopCoroutine("MoveToTeleporter");
		telHit = true;
		gameObject.SetActive(false);
        DraraDor.LevelCompleted.success = true;
        Instantiate (ReferenceObject.Instance._refObjets.Find (m => m.RefName == "Win").Obj);
	}
	/// <summary>
	/// Runs on the game-loss event. It plays the death sound, hides the shadow, waits 1.2 seconds,
	/// then records a failed level and spawns the same Win reference object.
	/// </summary>
	public IEnumerator GameLoss(){
        if (PlayerPrefs.GetInt("SoundsActive", 1) == 1 && DieSound) {
            GetComponent<AudioSource>().PlayOneShot(DieSound);
        }
        Shadow.SetActive(false);
        yield return new WaitForSeconds (1.2f);
        
        DraraDor.LevelCompleted.success = false;
        
        Instantiate (ReferenceObject.Instance._refObjets.Find (m => m.RefName == "Win").Obj);
	}
	/// <summary>
	/// After 0.5 seconds, adds a bonus for collected Damon items to GUIEvents.instance.totalPoints:
	/// 10000 for one, 20000 for two, 25000 for three or more. Example: 5000 points with two items
	/// gives a score of 25000; stars receives DamonCount itself.
	/// </summary>
	public IEnumerator WinWithDelay(){
        yield return new WaitForSeconds (0.5f);
		int totalScore = GUIEvents.instance.totalPoints;
		int star = 0;

		if (DamonCount == 1) {
			totalScore += 10000;
			star = 1;
		}else if (DamonCount == 2) {
			totalScore += 20000;
			star = 2;
		}else if (DamonCount >= 3) {
			totalScore += 25000;
			star = 3;
		}
        DraraDor.LevelCompleted.score = totalScore;
        DraraDor.LevelCompleted.stars = DamonCount;
		Instantiate (ReferenceObject.Instance._refObjets.Find (m => m.RefName == "Win").Obj);
	}
	#endregion
	/// <summary>
	/// Wraps the coroutine so it can be subscribed to the onGameLoss event as a plain method.
	/// </summary>
	public void GamelossHandeler(){
		StartCoroutine (GameLoss ());
	}
    /// <summary>
    /// Puts the player back on x = 0 and subscribes to onGameLoss. OnDisable unsubscribes, so a
    /// hidden player, such as after FinishWin, no longer reacts.
    /// </summary>
    void OnEnable() {
		transform.position = new Vector3 (0, transform.position.y, transform.position.z);
        EventDelegateS.onGameLoss += GamelossHandeler;
    }
    void OnDisable() {
        EventDelegateS.onGameLoss -= GamelossHandeler;
    }


	/// <summary>
	/// Teleporter is checked before the isGameOver guard because it is reached after the Win
	/// trigger has already set isGameOver.
	/// </summary>
	void OnTriggerEnter(Collider other){
		if(other.tag == "Teleporter") {
			dragDall.SetActive(false);
			mainObject.SetActive(false);
			StartCoroutine(WinWithDelay());
		}
		if(isGameOver)
			return;
		// Win stops stage movement, disables stage colliders, turns off rigidbody gravity and
		// starts gliding toward the object tagged Teleporter. DamonCount is capped at 3 before
		// scoring.
		if(other.tag == "Win")
		{
            MoveStage.Instance.isStopMove = true;
            isGameOver = true;
            StageSpawner.Instance.DeActiveAllTheCollider ();
            GameObject tel = GameObject.FindGameObjectWithTag ("Teleporter");
			telPorterPos = tel.transform.position;
			GetComponent<Rigidbody> ().useGravity = false;
			animator.SetBool("IsWin",true);
			StartCoroutine (MoveToTeleporter ());
            DraraDor.LevelCompleted.success = true;
            if (DamonCount > 3) {
				DamonCount = 3;
			}
            return;
		}
		// A death zone ends the game at once with success false and spawns the Win reference
		// object without a delay.
		if(other.tag == "DeathZone")
		{
            MoveStage.Instance.isStopMove = true;
            isGameOver = true;
            StageSpawner.Instance.DeActiveAllTheCollider();
            animationType = enumAnimationType.Falling;
			MoveStage.Instance.isStopMove = true;
			instance.isGameOver = true;
            DraraDor.LevelCompleted.success = false;
            if (PlayerPrefs.GetInt("SoundsActive", 1) == 1 && FallinHole) {
                GetComponent<AudioSource>().PlayOneShot(FallinHole);
            }
            Instantiate (ReferenceObject.Instance._refObjets.Find (m => m.RefName == "Win").Obj);
		}
		if(other.tag == "Item")
		{
			Items item = other.gameObject.GetComponent<Items>();
			if(item)
			{
				switch (item.ItemType) {
				case enumItemType.Coin:
					HandelCoinCollistion(item);
					break;
				case enumItemType.Enemies:
					break;
				case enumItemType.SpacailItems:
					break;
				// A Damon item counts toward the bonus and is then collected like a coin.
				case enumItemType.Damon:
					DamonCount ++;
					HandelCoinCollistion(item);
					break;
				}
			}
		}
		if (other.tag == "Instruction") {
			// Instruction triggers run that object's isStart coroutine on this component, so it
			// stops if the player is disabled.
			StartCoroutine(other.GetComponent<Instruction>().isStart());
		}
	}
	#region CameraOffe
	float camDistance;
	#endregion
	#region
	[HideInInspector]
	public bool isGamePause = false;
	#endregion
	#region Movement
	#region
	bool isFlying = false;
	bool isMoving = false;
	public bool isSimpleMoveStarted = false;
	public bool isDoubleJumpStarted = false;
	enumAnimationType animationType;
	public Animator animator;
	enumAnimationType PrivsAnimationType;
	#endregion
	#endregion
	public int state = 0;
	Vector3 telPorterPos = new Vector3(0,0,0);
	/// <summary>
	/// Lerps toward telPorterPos with fraction deltaTime * 5 about once per frame until telHit is
	/// set in FinishWin.
	/// </summary>
	IEnumerator MoveToTeleporter(){
		yield return new WaitForSeconds (0f);
		while(!telHit){
			transform.position = Vector3.Lerp(transform.position,telPorterPos,Time.deltaTime * 5f);
			yield return new WaitForSeconds (Time.deltaTime);
		}
	}
	bool checkForCam = false;
	/// <summary>
	/// After 0.5 seconds, stores the player's x minus the main camera's z in camDistance and raises
	/// checkForCam.
	/// </summary>
	public IEnumerator CheckCamDistance(){
		yield return new WaitForSeconds (0.5f);
		camDistance = transform.position.x - mainCam.transform.position.z;
		checkForCam = true;
	}
	float vel;
	/// <summary>
	/// Playback speed is the stage speed divided by SpeedFactor. Example: running speed 20 with
	/// SpeedFactor 10 gives speed 2.
	/// </summary>
	public void UpdateSpeed(){
		animator.speed = 1/SpeedFactor * MoveStage.Instance.CurrentRunningSpeed;
	}
}
