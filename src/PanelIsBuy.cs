/*
 * Confirms a paid purchase of a playable character. SetBuy picks the character by index, reads its
 * item id and price, fills in the portrait and text, and builds the success action. BuyRole sends
 * the request through Payment and, on success, runs that action and opens PanelGetNew. Buy, the
 * two cancel buttons and the background all route through one click handler, and every cancel path
 * closes the panel. The public SetBuy can also skip the dialog and buy at once.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class PanelIsBuy : MonoBehaviour
{
    public Button btnBuy;
    public Button btnCancel;
    public Button btnCancel2;  //点击屏幕其他地方消失
    public Button btnBg;
    public Text textTip;
    public Text textBuy;
    public Text btnPrice;
    public Image imgHead;
    public Sprite[] spAoteman;
    public Sprite[] spPet;

    public Transform diamondIma;
    public Transform diamondBuy;
    public Text diamondBuyText;

    public ItemIdEnum forItemId;

    System.Action action;
    int kind;
    /// <summary>
    /// Index into DataManager's saved player list; it also selects the item id and the portrait.
    /// </summary>
    int index;
    private PanelType panelType;

    void Start()
    {
        EventTriggerListener.Get(btnBuy.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnCancel.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnCancel2.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnBg.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
    }
    void OnEnable()
    {
        UIManager.mInstance.PanelAction.Add(delegate { OnclickCancel(); });
    }
    void OnDisable()
    {
        if (UIManager.mInstance.PanelAction.Count >= 1)
        {
            UIManager.mInstance.PanelAction.RemoveAt(UIManager.mInstance.PanelAction.Count - 1);
        }
    }
    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        if (go == btnBuy.gameObject)
        {
            OnclickBuy();
        }
        else if (go == btnCancel.gameObject)
        {
            OnclickCancel();
        }
        else if (go == btnCancel2.gameObject)
        {
            OnclickCancel();
        }
        else if (go == btnBg.gameObject)
        {
            OnclickCancel();
        }
    }

    /// <summary>
    /// Ons the clickbuy.
    /// </summary>
    public void OnclickBuy()
    {
        BuyRole();
        if (panelType == PanelType.PanelSelectAoteman)
        {
            // Logs a page event labelled by the panel type that opened this one; other panel types
            // log nothing.
            Logment.Instance.SetPageLog(false, "角色界面", "角色立即购买", UIManager.mInstance.beforePanelName);
        }
        else if (panelType == PanelType.PanelWeapon)
        {
            Logment.Instance.SetPageLog(false, "武器界面", "角色立即购买", UIManager.mInstance.beforePanelName);
        }
        else if(panelType == PanelType.PanelSkill)
        {
            Logment.Instance.SetPageLog(false, "技能界面", "角色立即购买", UIManager.mInstance.beforePanelName);
        }
    }

    /// <summary>
    /// Ons the clickcancel.
    /// </summary>
    public void OnclickCancel()
    {
        UIManager.mInstance.CloseUI(EnumUIType.PanelIsBuy);
    }

    /// <summary>
    /// 设置购买项目
    /// </summary>
    /// <param name="kind">Kind.</param>
    /// <param name="index">Index.</param>
    void SetBuy(int kind, int index, System.Action action, PanelType pType)
    {
        this.kind = kind;
        this.index = index;
        forItemId = DataManager.Instance.GetPlayerItemId(index);

        // The int cast truncates the configured price to whole units, so 6.5 becomes 6.
        int price = (int)(Payment.Instance.GetPayConfig(forItemId).price);
        textTip.text = string.Format("是否花费{0}元", price);

        diamondBuy.gameObject.SetActive(false);
        diamondIma.gameObject.SetActive(false);
        btnPrice.gameObject.SetActive(true);

        // Index 1 logs a message and returns before the portrait, action, price text and panelType
        // are set, so their earlier values remain.
        if (index == 1)
        {
            Debug.Log("参数错误");
            return;
        }
        else if (index == 2)
        {
            // Indices 2 to 4 map to spAoteman entries 0 to 2.
            imgHead.sprite = spAoteman[index - 2];
            textBuy.text = "购买艾克斯.超越？";
        }
        else if (index == 3)
        {
            imgHead.sprite = spAoteman[index - 2];
            textBuy.text = "购买欧布.闪电？";
        }
        else if (index == 4)
        {
            imgHead.sprite = spAoteman[index - 2];
            textBuy.text = "购买迪迦.闪耀？";
                     
        }

        // Delegate combination runs the ownership update first and the caller's action second; a
        // null caller action leaves only the first part.
        this.action = new System.Action(delegate
        {
            // Marks the character as owned at level 1, closes the panel and saves.
            DataManager.Instance._savePlayers[index].isHave = true;
            DataManager.Instance._savePlayers[index].level = 1;
            UIManager.mInstance.CloseUI(EnumUIType.PanelIsBuy);
            DataManager.Instance.SetSaveData();
        }) + action;
        btnPrice.text = string.Format("{0}元", price);
        panelType = pType;
    }

    public void SetBuy(int kind, int index, System.Action action, bool isDisplay, PanelType pType)
    {
        SetBuy(kind, index, action, pType);
        if (!isDisplay)
        {
            // With isDisplay false, the purchase starts at once and the panel closes without
            // waiting for the payment result; the callback still reads this component's kind and
            // action fields.
            BuyRole();
            OnclickCancel();
        }
    }

    private void BuyRole()
    {
        Payment.Instance.StartBuyItem(forItemId, forItemId, (int)panelType, delegate (bool payResult) {
            // Cleared on every result, whether the payment succeeded or not.
            DataManager.Instance.isPaying = false;   //如果支付成功 已经执行了判断flag作用 也是为了防止 flag没有设置为false,就已经支付完成
            if (payResult)
            {
                //关闭界面,生成新的东西
                this.action();
                UIManager.mInstance.OpenUI(EnumUIType.PanelGetNew);
                // Opens the reward popup with tip index 1 and the bought character's index.
                UIManager.mInstance.GetUIObject(EnumUIType.PanelGetNew).GetComponent<PanelGetNew>().Init(this.kind, null, 1, index);
            }
        });
    }
}
