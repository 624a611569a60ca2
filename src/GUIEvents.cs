/*
 * Drives the in-game HUD. It adds each collected item's points to the coin label. Every frame it
 * copies distance, weapon type, ammo and level progress from MoveStage, CharacterController and
 * WeaponSystem into NGUI widgets. Weapon icons and the G1 to G3 objects change only when their
 * source value differs from the cached WT or previousJcount. The item handler subscribed in Start
 * is removed in OnDestroy.
 */
using UnityEngine;
using System.Collections;

public class GUIEvents : MonoBehaviour {

	[HideInInspector]public int totalPoints;
	[HideInInspector]public int totalMeters;

	public UILabel LableCoin;
	public UILabel Meters;
	public UILabel WpCount;
	public UILabel Level;
	public UIProgressBar ProgressBar;
	public GameObject Sprickle;
	public GameObject FireThrow;
	public GameObject Gun;

	public GameObject G1;
	public GameObject G2;
	public GameObject G3;

	enumWeaponType WT;
	/// <summary>
	/// It starts at -1 so that a first count of 0 or more differs from it and gets processed.
	/// </summary>
	int previousJcount = -1;
	MoveStage Ms;
	public static GUIEvents instance;


	void Start () 
	{
		EventDelegateS.OnItemCollected += ItemColected;
		LableCoin.text = "0";
		Ms = MoveStage.Instance;
		instance = this;
		StartCoroutine(LoadProgressBar());
		Level.text = "Level " + JalbeNor.LevelManager.GetCurrentGroup().ToString() + " . " + JalbeNor.LevelManager.GetCurrentLevelInCurrentGroup().ToString();
	}

	void OnDestroy ()
	{
		EventDelegateS.OnItemCollected -= ItemColected;
	}

	void ItemColected(int points)
	{
		totalPoints+=points;
		LableCoin.text = totalPoints.ToString();
		// The sparkle effect is optional; without it only the label updates.
		if(Sprickle)
		{
			Sprickle.SetActive(true);
			Sprickle.GetComponent<ParticleSystem>().Play();
		}
	}

	// Update is called once per frame
	void Update () {

		totalMeters = (int) Ms.totalMetersTraveld;
		Meters.text = totalMeters.ToString();

		if(previousJcount != CharacterController.instance.DamonCount)
		{
			previousJcount = CharacterController.instance.DamonCount;
			// Only counts 1, 2 and 3 turn an object on, and nothing here turns them off again.
			switch (previousJcount)
			{
				case 1:
					G1.SetActive(true);
					break;
				case 2:
					G2.SetActive(true);
					break;
				case 3:
					G3.SetActive(true);
					break;
			}
		}

		if(WeaponSystem.instance.Wepon.WeponType != WT)
		{
			WT = WeaponSystem.instance.Wepon.WeponType;
			switch (WeaponSystem.instance.Wepon.WeponType)
			{
				case enumWeaponType.Gun:
					Gun.SetActive(true);
					FireThrow.SetActive(false);
					WpCount.gameObject.SetActive(true);
					break;
				case enumWeaponType.FlameThrow:
					FireThrow.SetActive(true);
					Gun.SetActive(false);
					WpCount.gameObject.SetActive(true);
					break;
				case enumWeaponType.Sword:
					Gun.SetActive(false);
					FireThrow.SetActive(false);
					WpCount.gameObject.SetActive(false);
					break;
			}
		}
		
		// Only ranged weapons show an ammo count; the Sword case hid the label above.
		if(WT == enumWeaponType.Gun || WT == enumWeaponType.FlameThrow)
		{
			WpCount.text = WeaponSystem.instance.bullets.ToString();
		}
		ProgressBar.value = MoveStage.Instance.totalMetersTraveld/MoveStage.Instance.TotalMeterCanBeTraveled;
	}

	void UpdateInput()
	{
	
	}
	IEnumerator LoadProgressBar()
	{

		yield return new WaitForSeconds(0.4f);

		// After 0.4 seconds the bar is set from the level number, for example level 5 gives (5 -
		// 1) / 100 = 0.04.
		ProgressBar.value =(LevelEditor.instance.CurrentLevel-1f)/100f;
	}
}
