/*
 * Upgrades the current player's hero. UpdateDisplay loads the config row for the hero's level into
 * heroData, shows that row's cost currency, name and level, and swaps the button for a max marker
 * at the level limit. LevelUp charges coins, diamonds or crystals through Payment. When a balance
 * is short, it opens PanelTanChu with the shortfall and a callback that finishes or retries the
 * upgrade. Crystal-cost rows advance a stage through LevelUp0. Closing returns to the failure,
 * revive or death flow.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using GMGSDK;
using System;

public class PanelOfUpdate : MonoBehaviour {

    public Prosperity prosperity;

    public Button btnBack, btnLevelUp;
    public GameObject objMax;
    public Text textName, textLevel;
    public UpdateRole[] player;

    public GameObject gObjCoin, gObjCrystal, gObjDiamond;
    public Text textCoin, textCryStal, textDiamond, textLevelUp;

    /// <summary>
    /// Config row for the current level, refreshed by UpdateDisplay. LevelUp reads its costs, so
    /// UpdateDisplay must run before the first click, as Start ensures.
    /// </summary>
    Hero_Data heroData;

    public TeachStep upgrade;

    public TipInfo tipInfoMax;

    void Start()
    {
        EventTriggerListener.Get(btnBack.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnLevelUp.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        // The tutorial starts only when a GamePanel exists, its isCanSetDeadTeach is set and the
        // hero is at level 1 or below; OnClickLevelUp ends it under the same test.
        if (Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.GamePanel) && Singleton<UIManager>.mInstance.panelGame.isCanSetDeadTeach)
        {
            if (DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level <= 1)
            {
                DataManager.Instance.SetStartTeach(upgrade);
            }
        }
        UpdateDisplay();
    }
    void OnEnable()
    {
        // Pushes a back action on enable; OnDisable pops the newest entry, which is this panel's
        // entry only while nothing newer was added.
        Singleton<UIManager>.mInstance.PanelAction.Add(() =>
        {
            OnClickBack();
        });
    }
    void OnDisable()
    {
        if (Singleton<UIManager>.mInstance.PanelAction.Count >= 1)
        {
            Singleton<UIManager>.mInstance.PanelAction.RemoveAt(Singleton<UIManager>.mInstance.PanelAction.Count - 1);
        }
    }

    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        if (go == btnBack.gameObject)
        {
            OnClickBack();
        }
        else if (go == btnLevelUp.gameObject)
        {
            OnClickLevelUp();
        }
    }

    public void OnClickLevelUp()
    {
        if (Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.GamePanel) != null)
        {
            if (Singleton<UIManager>.mInstance.panelGame.isCanSetDeadTeach)
            {
                if (DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level <= 1)
                {
                    DataManager.Instance.SetEndTeach();
                }
            }
        }

        SoundManager.self.SetEffectAC(SoundManager.self.upgrade);
        // Passing 1 allows one purchase dialog. A retry through renewition comes with 0, so a
        // second shortfall opens nothing.
        LevelUp(1);
        Logment.Instance.SetPageLog(false, "角色升级界面", "升级按钮", Singleton<UIManager>.mInstance.beforePanelName);
    }

    /// <summary>
    /// i counts the prompts left. renewition lowers it and calls LevelUp again when a top-up dialog
    /// runs it, and with i at 0 no dialog opens. SetSaveData and GetPower run as soon as a branch
    /// is chosen, even when only a dialog opened, and the display is refreshed in every case.
    /// </summary>
    void LevelUp(int i)
    {
        Action renewition = () =>
        {
            i--;
            LevelUp(i);
        };

        ItemIdEnum forItemID = DataManager.Instance.GetPlayerItemId(DataManager.Instance.curPlayerI);
        // At or above levelLimit nothing is charged; only the flag and the display are refreshed
        // below.
        if (DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level < heroData.levelLimit)
        {
            // A positive crystal cost makes this a stage step. Every success in this branch goes
            // through LevelUp0, which raises stage and level together.
            if (heroData.costCrystal > 0)
            {
                if (Payment.Instance.GetItem(ItemIdEnum.AoTeShuiJing) < heroData.costCrystal)
                {
                    if (i != 0)
                    {
                        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelTanChu);
                        PanelTanChu tanChu = Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>();
                        Action action = () =>
                        {
                            // Each missing crystal costs 50 diamonds. With a cost of 5 and 2
                            // crystals held, 3 are missing, so 150 diamonds are spent and the 2
                            // held crystals are used up.
                            if (Payment.Instance.GetItem(ItemIdEnum.ZuanShi) >= (heroData.costCrystal - Payment.Instance.GetItem(ItemIdEnum.AoTeShuiJing)) * 50)
                            {
                                Payment.Instance.UseItem(ItemIdEnum.ZuanShi, (heroData.costCrystal - Payment.Instance.GetItem(ItemIdEnum.AoTeShuiJing)) * 50, forItemID, PanelType.PanelOfUpdate);
                                Payment.Instance.UseItem(ItemIdEnum.AoTeShuiJing, Payment.Instance.GetItem(ItemIdEnum.AoTeShuiJing), forItemID, PanelType.PanelOfUpdate);
                                LevelUp0(heroData, forItemID);
                            }
                            else
                            {

                                // When diamonds are also short, a second dialog asks for the
                                // diamond gap; for example, needing 150 with 40 held opens it with
                                // 110. Its callback checks the balances again before charging.
                                Action actionc = () =>
                                {
                                    if ((heroData.costCrystal - Payment.Instance.GetItem(ItemIdEnum.AoTeShuiJing)) * 50 <= Payment.Instance.GetItem(ItemIdEnum.ZuanShi))
                                    {
                                        Payment.Instance.UseItem(ItemIdEnum.ZuanShi, (heroData.costCrystal - Payment.Instance.GetItem(ItemIdEnum.AoTeShuiJing)) * 50, forItemID, PanelType.PanelOfUpdate);
                                        Payment.Instance.UseItem(ItemIdEnum.AoTeShuiJing, Payment.Instance.GetItem(ItemIdEnum.AoTeShuiJing), forItemID, PanelType.PanelOfUpdate);
                                        LevelUp0(heroData, forItemID);
                                    }
                                };
                                Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelTanChu);
                                PanelTanChu tanChuc = Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>();
                                tanChuc.InitBuy(3, (heroData.costCrystal - Payment.Instance.GetItem(ItemIdEnum.AoTeShuiJing)) * 50 - Payment.Instance.GetItem(ItemIdEnum.ZuanShi), actionc, PanelType.PanelOfUpdate);
                            }
                        };
                        // The dialog gets the crystal gap and the action above. The action reads
                        // the balances again when it runs, not the values from now.
                        tanChu.InitBuy(4, heroData.costCrystal - Payment.Instance.GetItem(ItemIdEnum.AoTeShuiJing), action, PanelType.PanelOfUpdate);
                    }
                }
                else if (Payment.Instance.GetItem(ItemIdEnum.JinBi) < heroData.costCoin)
                {
                    if (i != 0)
                    {
                        // Crystals suffice but coins do not. After the coin top-up, both costs are
                        // charged without a second balance check.
                        Action action = () =>
                        {
                            Payment.Instance.UseItem(ItemIdEnum.AoTeShuiJing, heroData.costCrystal, forItemID, PanelType.PanelOfUpdate);
                            Payment.Instance.UseItem(ItemIdEnum.JinBi, heroData.costCoin, forItemID, PanelType.PanelOfUpdate);
                            LevelUp0(heroData, forItemID);
                        };
                        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelTanChu);
                        PanelTanChu tanChu = Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>();
                        tanChu.InitBuy(2, heroData.costCoin - Payment.Instance.GetItem(ItemIdEnum.JinBi), action, PanelType.PanelOfUpdate);
                    }
                }
                else
                {
                    // Both costs are held here, so both are charged, as in the coin top-up.
                    Payment.Instance.UseItem(ItemIdEnum.AoTeShuiJing, heroData.costCrystal, forItemID, PanelType.PanelOfUpdate);
                    Payment.Instance.UseItem(ItemIdEnum.JinBi, heroData.costCoin, forItemID, PanelType.PanelOfUpdate);
                    LevelUp0(heroData, forItemID);
                }
            }
            else if (Payment.Instance.GetItem(ItemIdEnum.JinBi) < heroData.costCoin)
            {
                if (i != 0)
                {
                    Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelTanChu);
                    PanelTanChu tanChu = Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>();
                    // Coin and diamond top-ups pass renewition, so after a purchase the whole
                    // check repeats with i at 0.
                    tanChu.InitBuy(2, heroData.costCoin - Payment.Instance.GetItem(ItemIdEnum.JinBi), renewition, PanelType.PanelOfUpdate);
                }
            }
            else if (Payment.Instance.GetItem(ItemIdEnum.ZuanShi) < heroData.costDaimond)
            {
                if (i != 0)
                {
                    Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelTanChu);
                    PanelTanChu tanChu = Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>();
                    tanChu.InitBuy(3, heroData.costDaimond - Payment.Instance.GetItem(ItemIdEnum.ZuanShi), renewition, PanelType.PanelOfUpdate);
                }
            }
            else
            {
                // Ordinary level step: the level rises by one, then the coin and diamond costs are
                // charged, plus the crystal cost, which is not positive on this path.
                DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level++;
                Payment.Instance.UseItem(ItemIdEnum.JinBi, heroData.costCoin, forItemID, PanelType.PanelOfUpdate);
                Payment.Instance.UseItem(ItemIdEnum.ZuanShi, heroData.costDaimond, forItemID, PanelType.PanelOfUpdate);
                Payment.Instance.UseItem(ItemIdEnum.AoTeShuiJing, heroData.costCrystal, forItemID, PanelType.PanelOfUpdate);
                UIStart.instance.WaitTips(transform, 0);
            }
            DataManager.Instance.SetSaveData();
            DataManager.Instance.GetPower();
        }
        // Set even when nothing changed, before the display refresh that calls UpdataProsperity.
        prosperity.isInLevelUp = true;
        UpdateDisplay();
    }

    public void OnClickBack()
    {
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        // Unpauses time before returning to the game or the failure screen.
        TimeScale.SetPause(false);
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelAotemanUpdate2);
        // Only one follow-up runs, in this order: refresh the failure panel and restore its scale;
        // else grant a free revive when isCanSetDeadTeach is set; else call Dead when the revive
        // panel is hidden.
        if (Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelFailure))
        {

            Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelFailure).GetComponent<PanelFailure>().UpdateDisplay();
            Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelFailure).transform.localScale = new Vector3(1, 1, 1);
        }
        else if (Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.GamePanel) != null && Singleton<UIManager>.mInstance.panelGame.isCanSetDeadTeach == true)
        {
            Singleton<UIManager>.mInstance.panelGame.SetFreeRevive();
        }
        else if (Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.GamePanel) != null && !Singleton<UIManager>.mInstance.panelGame.tfRevive.gameObject.activeSelf)
        {
            Singleton<UIManager>.mInstance.panelGame.Dead();
        }
    }

    void UpdateDisplay()
    {
        // Rows are indexed by the current level, so the row for level L holds the cost of leaving
        // L. A row must exist for every level up to the limit.
        heroData = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level];
        // Exactly one cost group shows: crystal takes priority over diamond, and diamond over
        // coin. Only the crystal case uses the UpStage label.
        if (heroData.costCrystal > 0)
        {
            gObjCoin.SetActive(false);
            gObjCrystal.SetActive(true);
            gObjDiamond.SetActive(false);
            textLevelUp.text = LocalizationManager.GetInstance.GetValue("UpStage");
        }
        else if (heroData.costDaimond > 0)
        {
            gObjCoin.SetActive(false);
            gObjCrystal.SetActive(false);
            gObjDiamond.SetActive(true);
            textLevelUp.text = LocalizationManager.GetInstance.GetValue("UpLevel");
        }
        else
        {
            gObjCoin.SetActive(true);
            gObjCrystal.SetActive(false);
            gObjDiamond.SetActive(false);
            textLevelUp.text = LocalizationManager.GetInstance.GetValue("UpLevel");
        }
        textCryStal.text = heroData.costCrystal.ToString();
        // A coin cost of zero or less shows the localized free text instead of a number.
        if (heroData.costCoin <= 0)
            textCoin.text = LocalizationManager.GetInstance.GetValue("UpFree");
        else
            textCoin.text = heroData.costCoin.ToString();
        textDiamond.text = heroData.costDaimond.ToString();
        textName.text = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].name;
        textLevel.text = string.Format("{0}:{1}", LocalizationManager.GetInstance.GetValue("Level"), DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level);
        prosperity.UpdataProsperity();
        // At the row's levelLimit, the button hides and the max marker shows.
        if (DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level == ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].levelLimit)
        {
            btnLevelUp.gameObject.SetActive(false);
            objMax.SetActive(true);
        }
        // Keeps an open skill panel in step with the new level.
        if (Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelSkill) != null)
        {
            Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelSkill).GetComponent<PanelSkill>().UpdateShow();
        }
    }

    void LevelUp0(Hero_Data hero_Data, ItemIdEnum forItemID)
    {
        // Stage and level rise together. The display refresh is left to the PanelGetNew callback.
        DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].stageI++;
        DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level++;
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelGetNew);
        // Progress is saved right away, not after the reward panel's callback.
        DataManager.Instance.SetSaveData();
        Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelGetNew).GetComponent<PanelGetNew>().Init(1, () =>
        {
            UpdateDisplay();
        });
    }
}
