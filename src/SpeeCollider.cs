/*
 * Acts as a one-use speed pickup. When an object tagged Player collides with it or enters it, the
 * character's speed changes to speedType. If sounds are on, an optional clip plays through the
 * character's AudioSource, and an optional effect spawns at this position. Finally the object
 * destroys itself. The collision and trigger paths do the same work.
 */
using UnityEngine;

public class SpeeCollider : MonoBehaviour {

	public enumSpeedType speedType;
	

	public GameObject effectPrefab;
	public AudioClip Clip;
	

	void OnCollisionEnter(Collision collision)
	{
		if(collision.collider.tag =="Player")
		{
			CharacterState.Instance.ChangeSpeed(speedType);
			
			if (PlayerPrefs.GetInt ("SoundsActive", 1) == 1 && Clip) {
				
				CharacterController.instance.GetComponent<AudioSource>().PlayOneShot(Clip);
				
			}

			if (effectPrefab) {
				
				GameObject effect = Instantiate(effectPrefab, transform.position, Quaternion.identity);
				// Parenting the effect to this object's parent keeps it in that hierarchy after
				// this object is destroyed.
				if(transform.parent)
				{
					effect.transform.parent = transform.parent;
				}
				
			}
			
			Destroy(this.gameObject);
		}
		
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.tag =="Player")
		{
			CharacterState.Instance.ChangeSpeed(speedType);
			
			if (PlayerPrefs.GetInt ("SoundsActive", 1) == 1 && Clip) {
				
				CharacterController.instance.GetComponent<AudioSource>().PlayOneShot(Clip);
				
			}
			
			
			
			if (effectPrefab) {
				
				GameObject effect = Instantiate(effectPrefab, transform.position, Quaternion.identity);
				
				if(transform.parent)
				{
					effect.transform.parent = transform.parent;
				}
				
			}
			
			Destroy(this.gameObject);
		}
		
	}
}
