/*
 * Implements the SDK callback interface. Server rewards are routed into DataManager, and a CD-key
 * reward is handed to the main panel when that panel exists. The remaining callbacks log their
 * input at error level or return fixed values.
 */
using UnityEngine;
using System.Collections.Generic;

public class SDKCallbackImpl : SDKCallback
{
    
    public void OnGotServerData(string data, List<GRewardItem> items)
    {
        UnityEngine.Debug.LogError("OnGotServerData:" + data);
    
        for (int i = 0; i < items.Count; ++i)
        {
            // Usable items and the Idiomatic type become item counts. Gift, role and skin rewards
            // go to OpenLevel with their count as the first argument, and other types are ignored.
            if (items[i].type == GRewardType.ItemForUse || items[i].type == GRewardType.Idiomatic)
            {
                DataManager.Instance.AddGameItem((ItemIdEnum)items[i].itemId, items[i].count);
            }
            else if (items[i].type == GRewardType.Gift || items[i].type == GRewardType.Roles || items[i].type == GRewardType.Skin)
            {
                DataManager.Instance.OpenLevel( items[i].count,items[i].type);
            }
        }
    }

    public void UseUIMode(int modeId)
    {
        UnityEngine.Debug.LogError("UseUIMode:" + modeId);
    }

    public string GetUserData()
    {
        // The same fixed user data string is returned on every call.
        string tmuserData = "100_1_5,101_1_3,102_1_1,103_0_0,104_0_0";
        return tmuserData;
    }

    public void OnMailCountChanged(int count)
    {
        UnityEngine.Debug.LogError("onMailCountChanged:" + count);
    }

    public int GetGameLevel(bool isMax)
    {
        // Fixed values: level 1 whatever isMax is, and a max score of 111.
        return 1;
    }

    public int GetMaxScore()
    {
        return 111;
    }

    public void JumpPage(string data) {
        UnityEngine.Debug.LogError("JumpPage(有需求的时候才需要实现该接口):" + data);
    }

    public void ShowTips(string tip) {
        UnityEngine.Debug.LogError("ShowTips:" + tip);
    }

	public void onGotCDKey(string data){

		// When PanelMain is not loaded, the key's data is dropped with no reward.
		if(Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelMain)!= null)
			Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelMain).GetComponent<PanelMain>().GiveUserReward(data);
	}
}
