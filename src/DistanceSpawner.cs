/*
 * Placeholder that, once it is more than Distance ahead of the character on z, replaces itself
 * with an instance of Item under the same parent and then destroys itself.
 */
using UnityEngine;

public class DistanceSpawner : MonoBehaviour {

    public GameObject Item;
    public float Distance;
    CharacterController CC;
	// Use this for initialization
	void Start () {
        CC = CharacterController.instance;
	}
	
	// Update is called once per frame
	void Update () {
        // CC stays null if no CharacterController instance existed at Start, and in that case
        // nothing ever spawns.
        if(CC != null)
        {
            if (CC.transform.position.z + Distance < transform.position.z)
            {
                var temp = Instantiate(Item, transform.position, Quaternion.identity);
                if (transform.parent != null)
                {
                    temp.transform.parent = transform.parent;
                }
                Destroy(gameObject);
            }
        }
	}
}
