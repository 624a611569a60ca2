/*
 * Holds the current weapon and carries out attacks. Each InPuts.onFire event calls Fire, which
 * spawns the weapon entry's bullets and effects, triggers the attack animation and sound, and
 * spends ammo for guns and flamethrowers, dropping back to the sword at zero. ChangeWeapon toggles
 * the entry's object lists, refills ammo and destroys the picked-up object; Update clears the
 * firing flags once the animator leaves both attack states.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class WeaponSystem : MonoBehaviour {

	public List<clsWeaponSystem>  Wepons = new List<clsWeaponSystem>();
	[HideInInspector]
	public enumWeaponType currentWeaponType = new enumWeaponType();
	[HideInInspector]
	public clsWeaponSystem Wepon;
	[HideInInspector]
	public GameObject Character;
	public GameObject bulletSpawnPoint;
	[HideInInspector]
	public float nextWeponChangeTime;
	[HideInInspector]
	public bool isChangeWeapon;	
	[HideInInspector]
	public float nextFireTime;

	[HideInInspector]
	public int bullets;

	/// <summary>
	/// Assigned in Start, so it is null for callers that run before this Start.
	/// </summary>
	public static WeaponSystem instance;
	
	[HideInInspector]
	public bool isFireStarted =false;
	[HideInInspector]
	public bool startCheckingWepoinFire = false;
	AnimatorStateInfo AS;
	// Use this for initialization
	void Start () {
		Character = CharacterController.instance.transform.gameObject;
		CharacterAnimations = Character.GetComponentsInChildren<Animation>(true).ToList();
		instance = this;
		ChangeWeapon(enumWeaponType.Sword,null);
	}
	
	// Update is called once per frame
	void Update () {
		if(isChangeWeapon)
		{
			if(CharacterController.instance.animator.GetCurrentAnimatorStateInfo(0).nameHash  != CharacterController.Attack_sword)
			{
				if(CharacterController.instance.animator.GetCurrentAnimatorStateInfo(0).nameHash != CharacterController.Attack_Fire)
				{
					isChangeWeapon = false;
					isFireStarted = false;
				}
			}
		}
	}

	void OnEnable()
	{
		InPuts.onFire += this.onFire;
	}
	void OnDisable()
	{
		InPuts.onFire -= this.onFire;
	}

	void onFire()
	{
		isFireStarted = true;
		Fire();
	}

	public float nextFire = 0.0f;
	
	public void Fire()
	{       
		// Time.time stays the same within a frame, so setting nextFire one deltaTime ahead limits
		// Fire to once per frame.
		if (Time.time < nextFire)
		{
		    return;
		}
		
		nextFire = Time.time + Time.deltaTime;
		Wepon = Wepons.Find(m=>m.WeponType == currentWeaponType);
		
		if(Character == null)	
		{
			Character = CharacterController.instance.gameObject;
		}
		// Effects spawn at a FirePoint under the character when one exists, else at the character.
		FirePoint FP = CharacterController.instance.GetComponentInChildren<FirePoint>();
		Vector3 Pos = Character.transform.position;
		if(FP)
		{
			Pos = FP.transform.position;
		}
		
		if(Wepon.bullets)
		{
			// When unset, the point is looked up by name and this whole attack is skipped.
			if(bulletSpawnPoint == null)	
			{
				bulletSpawnPoint = GameObject.Find("FirePoint");
				return;
			}
			if(Wepon.bullets==null)
				return;
			var bullet = Instantiate(Wepon.bullets, bulletSpawnPoint.transform.position, Quaternion.identity);
			Bullet B = bullet.AddComponent<Bullet>();
			B.MoveSpeed = Wepon.bulletSpeed;
			B.stayTime = Time.time+Wepon.bulletTime;
		}

		foreach(GameObject go in Wepon.WeaponFireActivate)
		{
			if(go)
			{
				go.SetActive(true);
			}
		}

		if(Wepon.FireEffect)
		{
			Instantiate(Wepon.FireEffect,Pos,Quaternion.identity);		
		}
		CharacterController.instance.animator.SetTrigger("Attack");
		if(Wepon.WeponType == enumWeaponType.Sword || Wepon.WeponType == enumWeaponType.FlameThrow)
		{
			isFireStarted = true;
			StartCoroutine(StartCheckWeponChage());
		}
		if(Wepon.WeponType == enumWeaponType.FlameThrow)
		{
			CharacterController.instance.animator.SetBool("ThrowFore",true);
		}
		if(PlayerPrefs.GetInt("SoundsActive",1) == 1 && Wepon.FireSound)
		{
		   CharacterController.instance.GetComponent<AudioSource>().PlayOneShot(Wepon.FireSound);
		}

		// Only Gun and FlameThrow spend ammo; at zero the sword is equipped again.
		if(Wepon.WeponType == enumWeaponType.Gun || Wepon.WeponType == enumWeaponType.FlameThrow)
		{
			bullets--;
			if(bullets <= 0)
			{
				ChangeWeapon(enumWeaponType.Sword,null);
			}
		}

		nextFireTime = Time.time+Wepon.nextAttactTime;
		
	}
	
	public List<Animation> CharacterAnimations = new List<Animation>();
	
	public void ChangeWeapon(enumWeaponType _wType,GameObject collider, bool isCharacter=false)
	{
		currentWeaponType = _wType;	
		// Wepons must hold an entry for _wType, since its lists are read at once.
		Wepon = Wepons.Find(m=>m.WeponType == _wType);
		
		foreach(GameObject obj in Wepon.ActivateObjects)
			if(obj)
			{
				obj.SetActive(true);				
			}

		foreach(GameObject obj in Wepon.DeactiveObject)
		{
			if(obj)
			{
				obj.SetActive(false);	
			}
		}

		if(Wepon.WeponCollectEffect && collider)
		{
			var particel = Instantiate(Wepon.WeponCollectEffect,collider.transform.position,Quaternion.identity);
			if(collider.transform.parent)
			{
				// Parenting to the pickup's parent keeps the effect alive after the pickup is
				// destroyed below.
				particel.transform.parent = collider.transform.parent;
			}
		}

		foreach(GameObject obj in Wepon.EnableObjects)
		{
			if(obj)
			{
				obj.SetActive(true);	
			}
		}

		foreach(GameObject obj in Wepon.DisableObjects)
		{
			if(obj)
			{
				obj.SetActive(false);	
			}
		}
		
		if(!isCharacter && collider)
		{
		Destroy(collider);
		}
		
		// Ammo refills to bulletCount on every switch, including back to the sword.
		bullets = Wepon.bulletCount;
	}

	IEnumerator StartCheckWeponChage()
	{
	// The animator applies the Attack trigger on a later update, so checking at once could see the
	// old state and reset early.
	yield return new WaitForSeconds(0.01f);
	isChangeWeapon = true;
	}
}
