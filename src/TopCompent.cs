/*
 * Top bar showing diamonds, coins and energy, with buttons for the shop and energy. showTopData
 * rewrites a text only when the cached count differs, and the -1 starting caches force the first
 * write. While energy is 0 or below, Update writes the EnargyManager countdown into the energy
 * text once per second and clears the energy cache so the count is redrawn once energy returns.
 * All four buttons share one click handler that dispatches by the clicked object; the shop-type
 * buttons log the page, play the shop sound and open PanelShop on a menu tab.
 */
using UnityEngine;
using UnityEngine.UI;

public class TopCompent : MonoBehaviour
{
    public Text     diamondTX;      //钻石数量
    public Text     coinsTX;        //金币数量
    public Text     enargyTX;       //体力数量

    public Transform    Tips;       //体力是否已满的标签

    public Button   btnShop;
    public Button   btnDiamond;
    public Button   btnGold;
    public Button   btnEnergy;

    /// <summary>
    /// Page name passed to the page log; Version sets it when it opens this bar.
    /// </summary>
    public string nowType;

    /// <summary>
    /// -1 never equals a real count, so the first showTopData writes all three texts.
    /// </summary>
    int diamondNum = -1;
    int coinsNum = -1;
    int enargynum = -1;

    /// <summary>
    /// Seconds between countdown writes; updateTm holds the next time one is due.
    /// </summary>
    float updateCD = 1f;
    float updateTm = 0f;

	// Use this for initialization
	void Start ()
    {
        showTopData();
        // showTopData leaves the energy text alone at zero, so the countdown is written here at
        // once instead of after the first second.
        if (EnargyManager.self.CurEnargy <= 0)
        {
            enargyTX.text = EnargyManager.self.getSubTime();
        }

        EventTriggerListener.Get(btnShop.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnDiamond.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnGold.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnEnergy.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);

        updateTm = Time.time + updateCD;
    }

    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        // Compares the sender with each button's object; a click from any other object does
        // nothing.
        if (go == btnShop.gameObject)
        {
            OnClickShop();
        }
        else if (go == btnDiamond.gameObject)
        {
            OnClickDiamond();
        }
        else if (go == btnGold.gameObject)
        {
            OnClickGold();
        }
        else if (go == btnEnergy.gameObject)
        {
            OnClickEnergy();
        }
    }

    void Update()
    {
        // Runs at most once per updateCD seconds and only while energy is not positive.
        if (EnargyManager.self.CurEnargy <= 0 && Time.time >= updateTm)
        {
            updateTm = Time.time + updateCD;
            enargyTX.text = EnargyManager.self.getSubTime();
            // The text now holds the countdown, so the cache is cleared to make showTopData write
            // cur/max once energy is above 0.
            enargynum = -1;
        }
    }

    /// <summary>
    /// 刷新商城界面显示信息
    /// </summary>
    public void showTopData()
    {
        if (diamondNum != Payment.Instance.GetItem(ItemIdEnum.ZuanShi))
        {
            diamondNum = Payment.Instance.GetItem(ItemIdEnum.ZuanShi);
            diamondTX.text = diamondNum.ToString();
        }

        if (coinsNum != Payment.Instance.GetItem(ItemIdEnum.JinBi))
        {
            coinsNum = Payment.Instance.GetItem(ItemIdEnum.JinBi);
            coinsTX.text = coinsNum.ToString();
        }

        // Only positive energy is drawn here; at zero the text belongs to the countdown.
        if (EnargyManager.self.CurEnargy > 0 && enargynum != EnargyManager.self.CurEnargy)
        {
            enargynum = EnargyManager.self.CurEnargy;
            // e.g. 3 current and MAX_NUM 5 shows 3/5.
            enargyTX.text = string.Format("{0}/{1}", EnargyManager.self.CurEnargy, EnargyManager.self.MAX_NUM);
        }
    }

    /// <summary>
    /// 打开钻石商城功能
    /// </summary>
    public void OnClickDiamond()
    {
        Logment.Instance.SetPageLog(false, nowType, "商城按钮", Singleton<UIManager>.mInstance.beforePanelName);
        SoundManager.self.SetEffectAC(SoundManager.self.shop);
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelShop);
        // Tab 1 here, while the gold and shop buttons pick tab 0; the lookup works only after
        // OpenUI has created the panel.
        Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelShop).GetComponent<PanelShop>().OnClickMenu(1);
    }

    /// <summary>
    /// 打开金币商城功能
    /// </summary>
    public void OnClickGold()
    {
        Logment.Instance.SetPageLog(false, nowType, "商城按钮", Singleton<UIManager>.mInstance.beforePanelName);
        SoundManager.self.SetEffectAC(SoundManager.self.shop);
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelShop);
        Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelShop).GetComponent<PanelShop>().OnClickMenu(0);
    }

    /// <summary>
    /// 打开体力不足功能
    /// </summary>
    public void BtnEnargy()
    {
        // Below 999 energy it opens PanelTanChu with Init(3, PanelSelectAoteman); at 999 or more
        // it only shows the Tips label.
        if (EnargyManager.self.CurEnargy < 999)
        {
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelTanChu);
            Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>().Init(3, PanelType.PanelSelectAoteman);
        }
        else
        {
            Tips.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// 打开商城界面
    /// </summary>
    public void OnClickShop()
    {
        Logment.Instance.SetPageLog(false, nowType, "商城按钮", Singleton<UIManager>.mInstance.beforePanelName);
        SoundManager.self.SetEffectAC(SoundManager.self.shop);
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelShop);
        Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelShop).GetComponent<PanelShop>().OnClickMenu(0);
    }

    /// <summary>
    /// 打开体力不足功能
    /// </summary>
    public void OnClickEnergy()
    {
        // Same check as BtnEnargy plus the exit sound; this is the one wired to btnEnergy.
        if (EnargyManager.self.CurEnargy < 999)
        {
            SoundManager.self.SetEffectAC(SoundManager.self.exit);
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelTanChu);
            Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>().Init(3, PanelType.PanelSelectAoteman);
        }
        else
        {
            Tips.gameObject.SetActive(true);
        }
    }
}
