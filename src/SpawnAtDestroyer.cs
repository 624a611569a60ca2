using UnityEngine;

public class SpawnAtDestroyer : MonoBehaviour
{

    public GameObject G;

    // Use this for initialization
    void Start()
    {
	
    }
	
    // Update is called once per frame
    void Update()
    {
	
    }

    /// <summary>
    /// Unity calls this on destruction, including when the scene unloads.
    /// </summary>
    void OnDestroy()
    {
    }
}
