/*
 * Handles the buy button of one shop entry, chosen by itemId. Paid entries go through
 * Payment.Instance.StartBuyItem, whose callback clears DataManager.Instance.isPaying whatever the
 * result and, only on success, credits the configured numGet of JinBi or ZuanShi, shows the award
 * popup, refreshes this entry and the shop panel, and plays a short effect. Video entries compare
 * a saved count with ShopVideoShowCntConfig, then grant a fixed amount through the video callback
 * and store the new count in PlayerPrefs. Any other itemId does nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopItem : MonoBehaviour
{
    public Image imgItem;
    public ItemIdEnum itemId;
    public Button btnBuy;
    public GameObject objBuyEffect;
    public Text lastCnt;

    /// <summary>
    /// Reused for every grant and cleared first, so the popup lists only the latest reward.
    /// </summary>
    List<itemGet> itemGetNews = new List<itemGet>();
    // Use this for initialization
    void Start()
    {
        // Clicks arrive through EventTriggerListener instead of Button.onClick, with an empty
        // array as the extra arguments.
        EventTriggerListener.Get(btnBuy.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick, new object[0]);
    }

    /// <summary>
    /// Refreshes every time the entry is shown.
    /// </summary>
    void OnEnable()
    {
        UpdateDisplay();
    }

    private void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        // The handler signature is shared by all sources, so the sender is checked before acting.
        if (go == btnBuy.gameObject)
        {
            OnClickBuy();
        }
    }
    public void OnClickBuy()
    {
        switch (itemId)
        {
            case ItemIdEnum.JinBi20000:
                // The granted amount is read from the pay config of the bought id each time; the
                // same pattern repeats for every paid entry below.
                Payment.Instance.StartBuyItem(ItemIdEnum.JinBi20000, ItemIdEnum.JinBi, 8, (bool payResult) =>
                {
                    // Cleared before the result is checked, so a failed payment also resets the
                    // flag.
                    DataManager.Instance.isPaying = false;
                    if (payResult)
                    {
                        Payment.Instance.AddItem(ItemIdEnum.JinBi, Payment.Instance.GetPayConfig(ItemIdEnum.JinBi20000).numGet);
                        itemGetNews.Clear();
                        itemGet item = new itemGet();
                        item.itemEnum = ItemIdEnum.JinBi;
                        item.cnt = Payment.Instance.GetPayConfig(ItemIdEnum.JinBi20000).numGet;
                        itemGetNews.Add(item);
                        DataManager.Instance.AwardGetShow(itemGetNews);
                        End();
                        BuyEffect();
                    }
                });
                break;
            case ItemIdEnum.JinBi65000:
                Payment.Instance.StartBuyItem(ItemIdEnum.JinBi65000, ItemIdEnum.JinBi, 8, (bool payResult) =>
                {
                    DataManager.Instance.isPaying = false;
                    if (payResult)
                    {
                        Payment.Instance.AddItem(ItemIdEnum.JinBi, Payment.Instance.GetPayConfig(ItemIdEnum.JinBi65000).numGet);
                        itemGetNews.Clear();
                        itemGet item = new itemGet();
                        item = new itemGet();
                        item.itemEnum = ItemIdEnum.JinBi;
                        item.cnt = Payment.Instance.GetPayConfig(ItemIdEnum.JinBi65000).numGet;
                        itemGetNews.Add(item);
                        DataManager.Instance.AwardGetShow(itemGetNews);

                        End();
                        BuyEffect();
                    }
                });
                break;
            case ItemIdEnum.JinBi150000:
                Payment.Instance.StartBuyItem(ItemIdEnum.JinBi150000, ItemIdEnum.JinBi, 8, (bool payResult) =>
                {
                    DataManager.Instance.isPaying = false;
                    if (payResult)
                    {
                        Payment.Instance.AddItem(ItemIdEnum.JinBi, Payment.Instance.GetPayConfig(ItemIdEnum.JinBi150000).numGet);
                        itemGetNews.Clear();
                        itemGet item = new itemGet();
                        item = new itemGet();
                        item.itemEnum = ItemIdEnum.JinBi;
                        item.cnt = Payment.Instance.GetPayConfig(ItemIdEnum.JinBi150000).numGet;
                        itemGetNews.Add(item);
                        DataManager.Instance.AwardGetShow(itemGetNews);

                        End();
                        BuyEffect();
                    }
                });
                break;
            case ItemIdEnum.ZuanShi165:
                Payment.Instance.StartBuyItem(ItemIdEnum.ZuanShi165, ItemIdEnum.ZuanShi, 8, (bool payResult) =>
                {
                    DataManager.Instance.isPaying = false;
                    if (payResult)
                    {
                        Payment.Instance.AddItem(ItemIdEnum.ZuanShi, Payment.Instance.GetPayConfig(ItemIdEnum.ZuanShi165).numGet);
                        itemGetNews.Clear();
                        itemGet item = new itemGet();
                        item = new itemGet();
                        item.itemEnum = ItemIdEnum.ZuanShi;
                        item.cnt = Payment.Instance.GetPayConfig(ItemIdEnum.ZuanShi165).numGet;
                        itemGetNews.Add(item);
                        DataManager.Instance.AwardGetShow(itemGetNews);

                        End();
                        BuyEffect();
                    }
                });
                break;
            case ItemIdEnum.ZuanShi715:
                Payment.Instance.StartBuyItem(ItemIdEnum.ZuanShi715, ItemIdEnum.ZuanShi, 8, (bool payResult) =>
                {
                    DataManager.Instance.isPaying = false;
                    if (payResult)
                    {
                        Payment.Instance.AddItem(ItemIdEnum.ZuanShi, Payment.Instance.GetPayConfig(ItemIdEnum.ZuanShi715).numGet);
                        itemGetNews.Clear();
                        itemGet item = new itemGet();
                        item = new itemGet();
                        item.itemEnum = ItemIdEnum.ZuanShi;
                        item.cnt = Payment.Instance.GetPayConfig(ItemIdEnum.ZuanShi715).numGet;
                        itemGetNews.Add(item);
                        DataManager.Instance.AwardGetShow(itemGetNews);

                        End();
                        BuyEffect();
                    }
                });
                break;


            case ItemIdEnum.Zuanshi1500:
                Payment.Instance.StartBuyItem(ItemIdEnum.Zuanshi1500, ItemIdEnum.ZuanShi, 8, (bool payResult) =>
                {
                    DataManager.Instance.isPaying = false;
                    if (payResult)
                    {
                        Payment.Instance.AddItem(ItemIdEnum.ZuanShi, Payment.Instance.GetPayConfig(ItemIdEnum.Zuanshi1500).numGet);
                        itemGetNews.Clear();
                        itemGet item = new itemGet();
                        item = new itemGet();
                        item.itemEnum = ItemIdEnum.ZuanShi;
                        item.cnt = Payment.Instance.GetPayConfig(ItemIdEnum.Zuanshi1500).numGet;
                        itemGetNews.Add(item);
                        DataManager.Instance.AwardGetShow(itemGetNews);

                        End();
                        BuyEffect();
                    }
                });
                break;

            case ItemIdEnum.ShopVideoJinBi:
                // Once the count reaches the configured limit, only the localized DayCntNotEnough
                // tip is shown over the shop panel.
                if (DataManager.Instance.curShopJinBiVideoCnt >= DataManager.Instance.ShopVideoShowCntConfig)
                {
                    DataManager.Instance.ShowVideoTip(LocalizationManager.GetInstance.GetValue("DayCntNotEnough"), Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelShop).transform);
                }
                else
                {
                    // The callback adds a fixed 2000 JinBi, not an amount from pay config, then
                    // raises and saves the count so it survives restarts.
                    DataManager.Instance.OnVideoGiftPackgeClick(-1, Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelShop).GetComponent<Transform>(), () =>
                    {
                       Payment.Instance.AddItem(ItemIdEnum.JinBi, 2000);
                        DataManager.Instance.curShopJinBiVideoCnt++;
                        PlayerPrefs.SetInt("curShopJinBiVideoCnt", DataManager.Instance.curShopJinBiVideoCnt);
                        End();
                        BuyEffect();
                        itemGetNews.Clear();
                        itemGet item = new itemGet();
                        item = new itemGet();
                        item.itemEnum = ItemIdEnum.JinBi;
                        item.cnt = 2000;
                        itemGetNews.Add(item);
                        DataManager.Instance.AwardGetShow(itemGetNews);
                    }, null);
                }
                break;
            case ItemIdEnum.ShopVideoZuanShi:
                if (DataManager.Instance.curShopZuanShiVideoCnt >= DataManager.Instance.ShopVideoShowCntConfig)
                {
                   DataManager.Instance.ShowVideoTip(LocalizationManager.GetInstance.GetValue("DayCntNotEnough"), Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelShop).transform);
                }
                else
                {
                    // Same flow for ZuanShi with a fixed 15.
                    DataManager.Instance.OnVideoGiftPackgeClick(-1, Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelShop).GetComponent<Transform>(), () =>
                    {
                        Payment.Instance.AddItem(ItemIdEnum.ZuanShi, 15);
                        DataManager.Instance.curShopZuanShiVideoCnt++;
                        PlayerPrefs.SetInt("curShopZuanShiVideoCnt", DataManager.Instance.curShopZuanShiVideoCnt);
                        End();
                        BuyEffect();
                        itemGetNews.Clear();
                        itemGet item = new itemGet();
                        item = new itemGet();
                        item.itemEnum = ItemIdEnum.ZuanShi;
                        item.cnt = 15;
                        itemGetNews.Add(item);
                        DataManager.Instance.AwardGetShow(itemGetNews);
                    }, null);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Refreshes this entry first, then the shop panel found through UIManager.
    /// </summary>
    void End()
    {
        UpdateDisplay();
        PanelShop panelShpo = Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelShop).GetComponent<PanelShop>();
        panelShpo.UpdateDisplay();
    }

    /// <summary>
    /// The effect is shown only while the shop panel's currentIndex is at most 1.
    /// </summary>
    void BuyEffect()
    {
        PanelShop panelshop = Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelShop).GetComponent<PanelShop>();
        if (panelshop.currentIndex > 1)
            return;
        objBuyEffect.gameObject.SetActive(true);
        // Tool.SetCoroutine gets a callback and 1f; the callback hides the effect only if this
        // entry is still active in the hierarchy.
        Tool.SetCoroutine(this, () =>
        {
            if (gameObject.activeInHierarchy)
            {
                objBuyEffect.gameObject.SetActive(false);
            }

        }, 1f, false);
    }

    public void UpdateDisplay()
    {

    }
}
