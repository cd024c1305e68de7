// Stand-in for the publisher's SDK global types: the callback the game implements, the reward record the server
// would send, the ad answers and the cross-promotion record.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>What the game gives the SDK to call back.</summary>
public interface SDKCallback
{
    void OnGotServerData(string data, List<GRewardItem> items);
    void UseUIMode(int modeId);
    string GetUserData();
    void OnMailCountChanged(int count);
    int GetGameLevel(bool isMax);
    int GetMaxScore();
    void JumpPage(string data);
    void ShowTips(string tip);
    void onGotCDKey(string data);
}

/// <summary>One reward the server sends.</summary>
public class GRewardItem
{
    public GRewardType type;
    public int itemId;
    public int count;
}

/// <summary>Reward kinds. Gift, grade, consume and nomarl take the numbers DataManager.OpenLevel gives its types
/// (1 gift popup, 2 level reached, 3 bought with diamonds, 4 all unlocked); the others come after, so none collide.</summary>
public enum GRewardType
{
    Gift = 1,
    grade = 2,
    consume = 3,
    nomarl = 4,
    Idiomatic,
    ItemForUse,
    Roles,
    Skin
}

public enum PushType
{
    T_Video,
    T_Advert
}

/// <summary>Ad answers, numbered as DataManager's note on OpenScreenAdvertisement gives them.</summary>
public enum AdPlayResultCode
{
    suss = 0,
    viod_vip = 1,
    viod_CD = 2,
    viod_LIMIT = 3,
    T_TYPE = 4,
    viod_isnull = 5,
    viod_skip = 6,
    viod_iserr = 7
}

/// <summary>One promoted game: its id, picture addresses and store link.</summary>
[Serializable]
public class GameShowData
{
    public int id;
    public string icon;
    public string img;
    public string banner;
    public string downloadUrl;

    /// <summary>A click on the promotion at pos; with no store here it is only logged.</summary>
    public void clickEvt(int pos)
    {
        Debug.Log("GMGSDK.GameShowData.clickEvt(" + pos + ", " + id + ", " + downloadUrl + ")");
    }
}
