/*
 * Moves the world toward the character instead of moving the character. Each frame after
 * isGameStarted, it shifts every block in the spawner's list along -z and adds the distance to
 * totalMetersTraveld. The speed ramps with progress, and an active boost or slow from
 * CharacterState replaces it. When the first block passes z = -20, it asks StageSpawner to add
 * blocks.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class MoveStage : MonoBehaviour {

    public static MoveStage Instance;

	[HideInInspector]
    public bool isStopMove;
    [HideInInspector]
    public float Speed;
    [HideInInspector]
    public float maxSpeed;

    public float totalMetersTraveld;
	CharacterState CS;

	[HideInInspector]
    public float TotalMeterCanBeTraveled;

	[HideInInspector]public List<GameObject> Blockes = new List<GameObject>();

	[HideInInspector]public StageSpawner _StageSpaner=new StageSpawner();
	public bool isGameStarted;
	[HideInInspector]
	public float CurrentRunningSpeed;
    void Awake()
    {
        Instance = this;
    }
    void Start()
    {

		// This shares the spawner's list object, so the null removals in Update also change
		// StageSpawner.Blocks.
		Blockes = StageSpawner.Instance.Blocks;
		_StageSpaner = StageSpawner.Instance;
		CS = CharacterState.Instance;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

    }

    void Update()
    {
		if(!isGameStarted)
		{
			return;
		}
		if(Blockes.Count == 0)
		{
			Blockes = _StageSpaner.Blocks;
		}
		// Blocks destroyed elsewhere leave null entries; pruning them first keeps the move loop
		// and the Blockes[0] check on live objects.
		Blockes.RemoveAll(delegate(GameObject m)
		{	
			return m==null;
		});
    	if(Input.GetKeyDown(KeyCode.Z))
		{
			totalMetersTraveld+=1000;
		}
		// The Z debug key above still adds distance while movement is stopped.
		if(isStopMove)
		{
			return;
		}

		float tempSpeed = Speed;

		// Base speed rises linearly with progress toward maxSpeed, e.g. Speed 10, maxSpeed 20 at
		// half distance gives 15. Endless mode has no total distance and keeps its base speed.
		float offSet = maxSpeed - Speed;
		float currentPercent = Instance.TotalMeterCanBeTraveled > 0 ? Instance.totalMetersTraveld/Instance.TotalMeterCanBeTraveled*100f : 0f;
		tempSpeed = tempSpeed + offSet*currentPercent/100;

		if(CS.currentSpeedType != enumSpeedType.normal)
		{
			// A boost or slow replaces the ramped speed with an offset from the base Speed. For
			// example, Speed 10 with speedPercentage 50 gives 15 for Fast, VeryFast and
			// Undestructable, and 5 for Slow.
			float speedPercent = Speed * CS.currentSpeedStatus.speedPercentage/100f;
			switch (CS.currentSpeedType) 
			{
				case enumSpeedType.Fast:
					tempSpeed = Speed +speedPercent;
					break;
				case enumSpeedType.VeryFast:
					tempSpeed = Speed +speedPercent;
					break;
				case enumSpeedType.Undestructable:
					tempSpeed = Speed +speedPercent;
					break;
				case enumSpeedType.Slow:
					tempSpeed = Speed -speedPercent;
					break;
			}
		}

		CurrentRunningSpeed = tempSpeed;
		Vector3 Direction  = Vector3.back * (tempSpeed * Time.deltaTime);
		// Distance counts the absolute step, so a negative slowed speed still adds distance.
		totalMetersTraveld += Mathf.Abs(Direction.z);

        foreach (GameObject G in Blockes)
        {
            G.transform.position += Direction;
        }
        UpdateFirst();
    }

    void UpdateFirst()
    {
        if (Blockes.Count() != 0)
        {
            // Only the first list entry is tested, so the order of the list decides when new
            // blocks are requested.
            if (Blockes[0].transform.position.z < -20)
            {
                _StageSpaner.AddBlocks(false);
            }
        }
    }

}
