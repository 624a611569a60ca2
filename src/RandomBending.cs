/*
 * Moves a material's _QOffset X and Y toward random targets, choosing a new target after each
 * random wait and easing toward it every frame.
 */
using UnityEngine;

public class RandomBending : MonoBehaviour {
	
	public	Material BendMeterial;
	
	
	public float MaxYBending = 100f;
	public float MinYBending = -100f;
	public float MaxXBending = 100f;
	public float MinXBendimg = -100f;
	
	public float nextChangeTime;
	
	public float TransistionSpeed= 5f;
	Vector4 nextV4;
	Vector4 currentV4;
	
	
	void Start()
	{
		currentV4= BendMeterial.GetVector("_QOffset");	
		
	}
	
	void Update () {
		
		if(nextChangeTime < Time.time)
		{
			
			// The int overload excludes the maximum, so the wait is 5, 6, 7, 8 or 9 seconds.
			nextChangeTime = Time.time + Random.Range(5,10);
			
			float RandomXValue = Random.Range(MinXBendimg,MaxXBending);
			float RandomYValue = Random.Range(MinYBending,MaxYBending);
			
			nextV4 = new Vector4(RandomXValue,RandomYValue,currentV4.z,currentV4.w);
		
		}
		
		
		// Each frame closes a fraction of the remaining gap, e.g. 5 × 0.02 = 10% at 50 fps.
		currentV4 = Vector4.Lerp(currentV4,nextV4,TransistionSpeed *  Time.deltaTime);
		
		BendMeterial.SetVector("_QOffset",currentV4);
	}
}
