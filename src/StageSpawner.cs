/*
 * Lays out the track as block objects spaced 20 units apart along z under Coantiner, keeping them
 * in Blocks in placement order. In endless mode Start fills the track with random startup blocks
 * and then Depth difficulty blocks, and each SpawnStage call appends one block and removes the
 * oldest. In level mode LoadLevelBase pools the level's prefabs as inactive copies and places them
 * in order after a starting block, and AddLevelBaseBlock continues that order until the end block
 * is placed. Each setup pushes speed, jump power and the block list to MoveStage and
 * CharacterController.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class StageSpawner : MonoBehaviour
{

    public static StageSpawner Instance;
    public int StartUpBlockNumbers = 5;
    /// <summary>
    /// AddBlocks picks the first entry whose Points exceeds the meters traveled, so list order
    /// matters; level mode indexes it by level number minus one.
    /// </summary>
    public List<LevelDefuclity> _LevelDifficulty = new List<LevelDefuclity>();
    public List<GameObject> StartUpStages = new List<GameObject>();
    public int Depth = 5;
    public List<GameObject> Blocks = new List<GameObject>();
    public int currentScore;
    public int StartupDepth;
    public GameObject Coantiner;
    /// <summary>
    /// Inactive copies of the current level's block prefabs, found again by name.
    /// </summary>
    public List<GameObject> PreSpawn = new List<GameObject>();
    public bool isLevelBase;
    public ReferenceObject RefObjects;
    /// <summary>
    /// Index in the level's BlockPreFabs of the next block AddLevelBaseBlock places.
    /// </summary>
    public int LastIndex;
    public int currentLevelNo;
    public bool isLastBlockSpawn;

    // Use this for initialization
    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        RefObjects = ReferenceObject.Instance;
        if (!isLevelBase)
        {
            StartUpBlock();
            MoveStage.Instance.isGameStarted = true;
        }
    }
	
    // Update is called once per frame
    void Update()
    {
	   
    }

    void StartUpBlock()
    {
        // Destroyed objects compare equal to null in Unity, so stale entries are dropped before
        // Last() is read.
        Blocks.RemoveAll(m => m == null);
        LevelDefuclity LD = _LevelDifficulty[0];
        MoveStage.Instance.Speed = LD.Speed;
        CharacterController.instance.jumpPower = LD.jumpPower;
        for (int i = 0; i < StartupDepth; i++)
        {
            GameObject Obj = Instantiate(StartUpStages[UnityEngine.Random.Range(0, StartUpStages.Count)]);
            Vector3 pos = new Vector3(0, 0, -5);
            // The first block goes at z = -5 and each next one 20 past the last, giving -5, 15, 35
            // and so on.
            if (Blocks.Count != 0)
            {
                pos = Blocks.Last().transform.position + new Vector3(0, 0, 20);
            }
            Obj.transform.position = pos;
            Obj.transform.parent = Coantiner.transform;
            Blocks.Add(Obj);
        }
        // isStart true stops AddBlocks from deleting the oldest block while the track is still
        // being filled.
        for (int i = 0; i < Depth; i++)
        {
            AddBlocks(true);
        }

    }

    public IEnumerator SpawnNext()
    {
        yield return null;
    }

    /// <summary>
    /// Everything before the yield runs inside the StartCoroutine call, so the oldest block is gone
    /// as soon as that call returns.
    /// </summary>
    public IEnumerator RemoveFirstBlock()
    {
        GameObject obj = (Blocks.First());
        Blocks.RemoveAt(0);
        Destroy(obj);
        yield return null;
    }

    public void SpawnStage()
    {
        AddBlocks(false);
    }

    public void AddBlocks(bool isStart)
    {
        if (isLevelBase)
        {
            AddLevelBaseBlock();
            return;
        }
        LevelDefuclity LD;
        // With Points 100, 300, 600 and 350 meters traveled, the 600 entry is used; beyond every
        // threshold the last entry is used.
        if (_LevelDifficulty[0].Points > MoveStage.Instance.totalMetersTraveld)
        {
            LD = _LevelDifficulty[0];
        }
        else
        {
            LD = _LevelDifficulty.FirstOrDefault(m => m.Points > MoveStage.Instance.totalMetersTraveld);
            if (LD == null)
            {
                LD = _LevelDifficulty[_LevelDifficulty.Count - 1];
            }
        }
        CharacterController.instance.jumpPower = LD.jumpPower;
        GameObject Obj = Instantiate(LD.BlockPreFabs[UnityEngine.Random.Range(0, LD.BlockPreFabs.Count)]);
        Vector3 pos = Blocks.Last().transform.position + new Vector3(0, 0, 20);
        Obj.transform.parent = Coantiner.transform;
        Obj.transform.position = pos;
        Blocks.Add(Obj);


        List<SpawnPoints> arr = Obj.GetComponentsInChildren<SpawnPoints>().OfType<SpawnPoints>().ToList();
        // Outside the startup fill each new block replaces the oldest, keeping the block count
        // constant.
        if (!isStart)
        {
            StartCoroutine(RemoveFirstBlock());
        }
    }

    

  
    public void DeActiveAllTheCollider()
    {
        foreach (GameObject Go in Blocks)
        {
            foreach (Transform t in Go.transform)
            {
                if (t.GetComponent<Collider>())
                {
                    t.GetComponent<Collider>().enabled = false;
                }
            }
        }
    }

    /// <summary>
    /// LevelNo is 1-based. Every level prefab is instantiated inactive first, then up to Depth - 1
    /// of them are activated and placed in prefab order after the starting block.
    /// </summary>
    public void LoadLevelBase(int LevelNo)
    {
        Vector3 Pos = new Vector3(0, 0, -5);
        LevelDefuclity LD = _LevelDifficulty[LevelNo - 1];
        currentLevelNo = LevelNo - 1;
        GameObject Obj = Instantiate(LD.StartingBlock);
        Obj.transform.position = Pos;
        Obj.transform.parent = Coantiner.transform;
        Blocks.Add(Obj);

        foreach (GameObject obj in LD.BlockPreFabs)
        {
            GameObject Go = Instantiate(obj);
            // Copying the prefab name drops Unity's "(Clone)" suffix so the Find calls below can
            // match by prefab name.
            Go.name = obj.name;
            Go.SetActive(false);
            PreSpawn.Add(Go);
        }

        for (int i = 0; i < Depth - 1; i++)
        {

            // A level with fewer prefabs ends early with its end block: 2 prefabs and Depth 5 give
            // start, block 0, block 1, end.
            if (LD.BlockPreFabs.Count < (i + 1))
            {
                GameObject Go = Instantiate(LD.EndBlock);
                Vector3 pos = Blocks.Last().transform.position + new Vector3(0, 0, 20);
                Go.transform.position = pos;
                Blocks.Add(Go);
                isLastBlockSpawn = true;

                MoveStage.Instance.Speed = LD.Speed;
                MoveStage.Instance.maxSpeed = LD.MaxSpeed;
                CharacterController.instance.jumpPower = LD.jumpPower;
                MoveStage.Instance.isGameStarted = true;
                MoveStage.Instance.Blockes = Blocks;
                break;
            }

            GameObject obj = PreSpawn.Find(m => m.name == LD.BlockPreFabs[i].name);
            PreSpawn.Remove(obj);
            obj.SetActive(true);
            obj.GetComponent<StageBuilderHelper>().LoadData(i);

            Vector3 pos1 = Blocks.Last().transform.position + new Vector3(0, 0, 20);
            obj.transform.position = pos1;
            obj.transform.parent = Coantiner.transform;
            Blocks.Add(obj);
            LastIndex = i + 1;
        }
        MoveStage.Instance.Speed = LD.Speed;
        MoveStage.Instance.maxSpeed = LD.MaxSpeed;
        CharacterController.instance.jumpPower = LD.jumpPower;
        MoveStage.Instance.isGameStarted = true;
        MoveStage.Instance.Blockes = Blocks;
        // Length counts every prefab block plus the start and end blocks at 20 units each, so 3
        // prefabs give 100.
        MoveStage.Instance.TotalMeterCanBeTraveled = (LD.BlockPreFabs.Count + 2) * 20;
    }

    public void AddLevelBaseBlock()
    {
        if (isLastBlockSpawn)
            return;
        LevelDefuclity LD = _LevelDifficulty[currentLevelNo];
        // After the last prefab index the end block is placed, and isLastBlockSpawn stops any
        // further calls.
        if (LD.BlockPreFabs.Count - 1 < LastIndex)
        {
            GameObject Go = Instantiate(LD.EndBlock);
            Vector3 pos = Blocks.Last().transform.position + new Vector3(0, 0, 20);
            Go.transform.position = pos;
            Blocks.Add(Go);
            isLastBlockSpawn = true;
            StartCoroutine(RemoveFirstBlock());
            return;
        }
        
        PreSpawn.RemoveAll(m => m == null);
        GameObject gameObj = PreSpawn.Find(m => m.name == LD.BlockPreFabs[LastIndex].name);
        // A pool copy that was destroyed is replaced by a fresh instance.
        if (gameObj == null)
        {
            gameObj = Instantiate(LD.BlockPreFabs[LastIndex]);            
        }
        PreSpawn.Remove(gameObj);
        gameObj.SetActive(true);
        gameObj.GetComponent<StageBuilderHelper>().LoadData(LastIndex);
        
        Vector3 pos1 = Blocks.Last().transform.position + new Vector3(0, 0, 20);
        gameObj.transform.position = pos1;
        gameObj.transform.parent = Coantiner.transform;
        Blocks.Add(gameObj);
        // Advancing LastIndex and dropping the oldest block keeps the track length steady.
        LastIndex++;
        StartCoroutine(RemoveFirstBlock());
    }
}
