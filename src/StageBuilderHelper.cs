/*
 * Fills a stage piece with one randomly chosen group of objects per slot index. Each choice is
 * recorded in PreviosSpawnItems, so a restarted run can rebuild the same layout. LoadData picks or
 * recalls the group, then instantiates its objects as children at their stored local poses.
 */
using UnityEngine;
using System.Collections.Generic;

public class StageBuilderHelper : MonoBehaviour {

	public bool IsNew;
	
	public int selectedID;
	public Sets _Sets = new Sets();
	public List<clsSeletedItemsHeader> items = new List<clsSeletedItemsHeader>();

	void Start () {
	
	}

	
	
	public void LoadData(int index)
	{
		// -1 means no group; it stays -1 when items is empty, and that value is still recorded.
		int Selected=-1;
		if(PreviosSpawnItems.Instance.isReload)
		{
			
			// On reload, an existing record for this index replays its choice; if several match,
			// Find uses the first.
			if(PreviosSpawnItems.PreviousItems.Exists(m=>m.ArryIndex == index))
			{
				
				Selected = PreviosSpawnItems.PreviousItems.Find(m=>m.ArryIndex == index).ItemIndex;
				
				
			}else{
				
				if(items.Count!=0)
				{
					// The int overload excludes the maximum, e.g. Count 3 gives 0, 1 or 2.
					Selected = Random.Range(0,items.Count);
				}
				clsPreviosItem obj = new clsPreviosItem();
				obj.ArryIndex = index;
				obj.ItemIndex = Selected;
				PreviosSpawnItems.PreviousItems.Add(obj);
				
			}
		}else
		{
			if(items.Count!=0)
			{
				Selected = Random.Range(0,items.Count);
			}
			clsPreviosItem obj = new clsPreviosItem();
			obj.ArryIndex = index;
			obj.ItemIndex = Selected;
			PreviosSpawnItems.PreviousItems.Add(obj);
		}

		if (Selected != -1) {
			
			clsSeletedItemsHeader Header = items [Selected];
			
			
			foreach (clsSelectedItems item in Header.items) {

				// Entries with no prefab assigned are skipped.
				if (item.obj) {
					GameObject obj = GameObject.Instantiate (item.obj);

					obj.transform.parent = this.transform;
					obj.transform.localPosition = item.Position;
					obj.transform.localRotation = item.Rotation;
							
						}
					}
				}
				
			}
}



[System.Serializable]
public class clsSeletedItemsHeader
{
	public int No;
	
	public List<clsSelectedItems> items  = new List<clsSelectedItems>();
}



[System.Serializable]
public class clsSelectedItems
{
	public GameObject obj;
	public Vector3 Position;
	public Quaternion Rotation;
	
}
