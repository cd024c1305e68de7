/*
 * Wraps purchases and item counts. A purchase looks up a charge id in DataManager.PayConfigItems
 * by item type, sets DataManager's paying flag and hands the charge to the GMGSDK with the
 * caller's callback. Adding, using and reading items delegate to ItemManager.
 */
using UnityEngine;
using System;

public class Payment {
	private static Payment mInstance;
	public Payment(){}
	
	public static Payment Instance
	{
		get
		{
			if(mInstance == null)
			{
				mInstance = new Payment();
			}
			return mInstance;
		}
	}

	public void StartBuyItem( ItemIdEnum itemId , ItemIdEnum itemFor ,int consumePath, Action<bool> buyBack)
	{
		Debug.Log(GetPayConfigCid(itemId));
		DataManager.Instance.isPaying = true;
		GMGSDK.GMGSDK.DoCharge(GetPayConfigCid(itemId),true,(int)itemFor,consumePath, buyBack);
	}

	public void AddItem(ItemIdEnum itemId, int num)
	{
		ItemManager.Instance.AddItem(itemId, num);
	}

	/// <summary>
	/// The consume log goes out before the count is checked, so it is sent even when the use fails
	/// for lack of items.
	/// </summary>
	public bool UseItem(ItemIdEnum itemId, int num, ItemIdEnum forItemId, PanelType panelType)
	{
		GMGSDK.GMGSDK.SendConsumeLog(true,num,(int)itemId,(int)forItemId,(int)panelType);
		return ItemManager.Instance.UseItem(itemId, num);
	}

	public int GetItem(ItemIdEnum itemId)
	{
		return ItemManager.Instance.GetItem(itemId);
	}

	/// <summary>
	/// Scans linearly and returns the first matching entry's charge id, or 0 when no entry has that
	/// item type.
	/// </summary>
	public int GetPayConfigCid(ItemIdEnum itemId)
	{
		for(int i = 0; i < DataManager.Instance.PayConfigItems.Length; i++)
		{
			if(itemId == DataManager.Instance.PayConfigItems[i].itemType)
			{
				return DataManager.Instance.PayConfigItems[i].chargId;
			}
		}
		return 0;
	}

	public PayConfig GetPayConfig(ItemIdEnum itemId)
	{
		// With no match, the result is this freshly constructed PayConfig.
		PayConfig pay = new PayConfig();
		for(int i = 0; i < DataManager.Instance.PayConfigItems.Length; i++)
		{
			if(itemId == DataManager.Instance.PayConfigItems[i].itemType)
			{
				pay = DataManager.Instance.PayConfigItems[i];
				break;
			}
		}
		return pay;
	}

	public void ExitGame()
	{
		Application.Quit();
	}
}
