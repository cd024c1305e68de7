/*
 * Keeps item counts in PlayerPrefs under the key "Item" plus the numeric item id, behind a lazily
 * created shared instance. Adding and using both go through one private method that saves and
 * raises a change event.
 */
using UnityEngine;

public class ItemManager {
	private static ItemManager mInstance;
	public ItemManager(){}
	
	public static ItemManager Instance
	{
		get
		{
			if(mInstance == null)
			{
				mInstance = new ItemManager();
			}
			return mInstance;
		}
	}

	public int GetItem(ItemIdEnum itemId)
	{
		int tag = PlayerPrefs.GetInt("Item" + ((int)itemId), 0);
		return tag;
	}
	public void AddItem(ItemIdEnum itemId, int num )
	{
		DealChangeItem((int)itemId, num);
	}
	public bool UseItem(ItemIdEnum itemId, int num)
	{
		return DealChangeItem((int)itemId, -num);
	}
	
	private bool DealChangeItem(int itemId, int nums)
	{
		bool retValue;
		int tagNum = PlayerPrefs.GetInt("Item" + (itemId), 0);
		// A use of 3 with 2 held fails because nums is -3 and 2 >= 3 is false, so nothing is saved
		// and no event is raised. Adds always pass.
		if (nums >= 0 || tagNum >= -nums)
		{
			tagNum += nums;
			PlayerPrefs.SetInt("Item" + (itemId), tagNum);
			PlayerPrefs.Save();
			DataManager.Instance.ItemChangedEvent(itemId, nums);
			retValue = true;
		}
		else
		{
			retValue = false;
		}
		return retValue;
	}
}
