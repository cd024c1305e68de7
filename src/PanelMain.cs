/*
 * Runs the main menu. On wake it shows the player ID and the mail badge. Each time it is enabled
 * it plays an intro animation, waits, shows the rest of the menu, and asks the SDK for an ad page
 * on the first enable only. While enabled it pushes a back action that quits the game and pops the
 * newest entry when disabled. GiveUserReward reads the JSON returned for a redeemed code, and
 * ParseReward turns each entry into an itemGet and hands the batch to PanelGetNew.
 */
using DG.Tweening;
using GMGSDK;
using Spine.Unity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PanelMain : MonoBehaviour {

    public Button btnShowButton;
    public SkeletonAnimation wolfMan;
    public GameObject otherThings;
    public float waitTm;
    public Text  mainmenu_ID;
    /// <summary>
    /// Awake resets this flag, so Init requests the ad page once per instance, not once per enable.
    /// </summary>
    bool isShowAdPage = false;
    public Transform panelOnline;   //在线礼包界面
    public Transform panelCode;
    public Transform mailTips;
    public Text activityText;
    public RectTransform activityRect;
    List<itemGet> itemGetNews = new List<itemGet>();
    void Awake()
    {
        mainmenu_ID.text = string.Format("{0}:{1}", LocalizationManager.GetInstance.GetValue("MainMenuID"), GMGSDK.user.getUid());
        // The badge shows only when the SDK reports at least one unread mail, and it is checked
        // here only, not on later enables.
        if (GMGSDK.user.getNeverReadMailNum() > 0)
        {
            mailTips.gameObject.SetActive(true);
        }
        else {
            mailTips.gameObject.SetActive(false);
        }
        isShowAdPage = false;
        DataManager.Instance.OpenScreenAdvertisement(1);
    }
    void OnEnable()
    {
        otherThings.SetActive(false);
        StartCoroutine(Init());
        // While this is the newest entry in PanelAction, a back press quits the game. OnDisable
        // removes the last entry, which is this panel's entry only while nothing newer was added
        // after it.
        Singleton<UIManager>.mInstance.PanelAction.Add(() =>
        {
            OnClickExit();
        });
    }
    void Start()
    {
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelLoading);
    }
    IEnumerator Init()
    {
        wolfMan.AnimationName = "jiemian";
        // The other menu parts stay hidden until the intro animation has run for waitTm seconds.
        yield return new WaitForSeconds(waitTm);
        wolfMan.AnimationName = "xunhuan";
        otherThings.SetActive(true);
        if (!isShowAdPage)
        {
            isShowAdPage = true;
            user.getAdPage();
        }
    }

    public void OnClickStart()
    {
        Logment.Instance.SetPageLog(false, "开始界面", "开始游戏", Singleton<UIManager>.mInstance.beforePanelName);
        SoundManager.self.SetEffectAC(SoundManager.self.start);
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelMain);
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelSelectAoteman);
    }
    public void OnClickShowButton(bool isShow)
    {
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        btnShowButton.gameObject.SetActive(isShow);
    }
    public void OnClickSetting()
    {
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelGameSetting);
    }
    public void OnClickExit()
    {
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        Payment.Instance.ExitGame();
    }
    void OnDisable()
    {
        if (Singleton<UIManager>.mInstance.PanelAction.Count >= 1)
        {
            Singleton<UIManager>.mInstance.PanelAction.RemoveAt(Singleton<UIManager>.mInstance.PanelAction.Count - 1);
        }
    }

    public void OnClickService()
    {
    }
    public void OnClickConvert()
    {
        panelCode.gameObject.SetActive(true);
    }
    public void OnClickEmail()
    {
        GMGSDK.user.showMailDialog();
    }

    public void OnClickActivity()
    {
    }
    public void GiveUserReward(string data)
    {
        // An empty response grants nothing and shows the localized CodeError text in the activity
        // box.
        if (string.IsNullOrEmpty(data))
        {
            activityRect.gameObject.SetActive(true);
            activityText.text = LocalizationManager.GetInstance.GetValue("CodeError");
            return;
        }
        if (!string.IsNullOrEmpty(data))
        {
            var jd = GMGSDK.__Json.Deserialize(data) as Dictionary<string, object>;

            if (jd == null)
            {
                UnityEngine.Debug.LogError("解析出来的数据 = " + jd);
                return;
            }
            // Adding an empty string turns the status into text, so a numeric 0 and the string "0"
            // both end the call here without any message.
            if (jd["status"] + "" == "0")
            {
                return;
            }
            if (jd.ContainsKey("data"))
            {
                // A data value that is not a list becomes null and ends the call; a reply with no
                // data key grants nothing.
                List<object> parmList = jd["data"] as List<object>;//把值转化成List<Object>类型
                if (parmList == null)
                {
                    UnityEngine.Debug.Log("data value null?");
                    return;
                }
                ParseReward(data, parmList.ToArray());
            }
        }
    }
    /// <summary>
    /// 解析领取激活码成功返回的礼包值
    /// </summary>
    /// <param name="serverData"></param>
    /// <param name="datas"></param>
    private void ParseReward(string serverData, object[] datas)
    {
        if (datas != null)
        {
            itemGetNews.Clear();
            int num = -1;
            for (int i = 0; i < datas.Length; i++)
            {
                string temp = datas[i].ToString();
                // Each entry is text split on underscores into kind, id and count, e.g. "3_0_2"
                // gives kind 3, id 0, count 2. A part that fails to parse stays 0, because
                // TryParse writes 0 on failure.
                string[] itemType = temp.Split('_');
                int itemIDKind = -1;
                int itemID = -1;
                int.TryParse(itemType[0], out itemIDKind);
                int.TryParse(itemType[1], out itemID);
                int.TryParse(itemType[2], out num);
                itemGet itemGet = new itemGet();
                // Kinds 1 and 2 cast the id straight to ItemIdEnum, and kind 3 grants levels. Any
                // other kind still adds an itemGet with default fields.
                switch (itemIDKind)
                {
                    case 1://货币
                    case 2:
                        itemGet.itemEnum = (ItemIdEnum)itemID;
                        itemGet.cnt = num;
                        break;
                    case 3://关卡
                        itemGet.itemEnum = ItemIdEnum.GuanKa;
                        if(itemID == 1)
                        {
                            // Uses the entry's count as this reward's count.
                            itemGet.cnt = num;
                        }
                        else if(itemID == 0)
                        {
                            //获取玩家通关了多少关
                            int chapterI = DataManager.Instance.savePassChapterI;
                            int chapterNum = 0;
                            // Grants levels relative to saved progress, capped at ChapterMaxNum:
                            // savePassChapterI 4 and count 3 give 9, or 8 if the maximum is 8.
                            chapterNum = chapterI + num + 2;
                            itemGet.cnt = chapterNum >= DataManager.Instance.ChapterMaxNum ? DataManager.Instance.ChapterMaxNum : chapterNum;
                        }
                        else if(itemID == -1)
                        {
                            itemGet.cnt = DataManager.Instance.ChapterMaxNum;
                        }
                        break;
                }
                itemGetNews.Add(itemGet);
            }
            // The panel is opened before it is looked up, so GetUIObject finds an instance to
            // fill.
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelGetNew);
            Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelGetNew).GetComponent<PanelGetNew>().InitGetNewObj(itemGetNews.ToArray());
        }


    }
}
