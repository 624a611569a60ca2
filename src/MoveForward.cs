/*
 * Pushes this object along z at 20 units per second. Once it is more than 20 units past the
 * current terrain end, it asks the WorldFactoryForward on the root WorldFactory object to add
 * terrain.
 */
using UnityEngine;

public class MoveForward : Abstract {
	WorldFactoryForward worldFactoryScript;
	// Use this for initialization
	void Start () {
		if(!worldFactoryScript){
			GameObject g = null;
			g = GameObject.Find("/"+"WorldFactory");
			if(g){
				worldFactoryScript =g.GetComponent<WorldFactoryForward>();
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		singleTransform.position += new Vector3 (0, 0, Time.deltaTime*20);

		if(singleTransform.position.z > (worldFactoryScript.GetCurTerrainEnd().z+20))
		{
			worldFactoryScript.TryAddTerrrain();
		}
	}


}
