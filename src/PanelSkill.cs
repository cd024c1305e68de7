/*
 * Shows and upgrades the two skills of one hero at a time, paying with gold and star dust or,
 * through popup panels, with diamonds. UpdateShow reads the hero's saved skill levels and the
 * config tables, fills the labels and caches each skill's next-level cost in upConsume. LevelUp
 * checks and charges that cost, raises the saved level, saves, and calls UpdateShow again. The
 * browse buttons change curAoteman, and UpdateShow writes it into DataManager.curPlayerI, so
 * OnEnable records the selected hero and OnClickExit restores it. While enabled, the panel pushes
 * its exit action onto UIManager.PanelAction and pops the last entry on disable.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using System.Globalization;

public class PanelSkill : MonoBehaviour
{
    public Button btnExit;
    public Button btnLevelUp1;
    public Button btnLevelUp2;

    public Text textHeroName, textHeroLevel;

    public Text textHeroDescribe;
    /// <summary>
    /// The per-skill arrays below are indexed by skill, 0 or 1, in the order UpdateShow fills them.
    /// </summary>
    public Text[] textSkillName;
    public Text[] textSkillLevel;
    public Image[] imgSkill;
    public Text[] textDescribe;
    public Text[] textHurt;
    public Text[] textDust, textHaveDust, textGold;
    public GameObject[] gObjCost;
    /// <summary>
    /// Holds two objects per skill: index 2i is shown when skill i is at its level limit and 2i+1
    /// otherwise, so skill 1 uses indices 2 and 3.
    /// </summary>
    public GameObject[] gObjTextUpdate;

    public Text textFeature;
    /// <summary>
    /// Both arrays are indexed by hero; stringSkillDescribe holds two entries per hero, at hero*2 +
    /// skill.
    /// </summary>
    public string[] stringFeature;
    public string[] stringSkillDescribe;

    public GameObject objTips;

    /// <summary>
    /// The hero index the panel currently shows. It is set from curPlayerI only in Start and
    /// changed by the browse buttons.
    /// </summary>
    private int curAoteman;
    /// <summary>
    /// Costs of the next level for skills 0 and 1, refreshed by UpdateShow and read by LevelUp and
    /// its popup callbacks.
    /// </summary>
    SkillLevelUp_Data[] upConsume = new SkillLevelUp_Data[2];

    /// <summary>
    /// The value curPlayerI had when the panel was enabled. It is written back on exit because
    /// UpdateShow overwrites curPlayerI while browsing.
    /// </summary>
    private int saveAotemanI;

    /// <summary>
    /// Unscaled time of the last accepted upgrade click.
    /// </summary>
    private float saveTime;

    /// <summary>
    /// Per-skill button effect, replayed on each successful upgrade and hidden again after one
    /// second.
    /// </summary>
    public GameObject[] gObjeBtnEffect;

    public GameObject objLock;
    // Use this for initialization
    void Start()
    {
        // All three buttons share OnButtonClick, which tells them apart by the GameObject passed
        // in.
        EventTriggerListener.Get(btnLevelUp1.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnLevelUp2.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnExit.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);

        curAoteman = DataManager.Instance.curPlayerI;
        UpdateShow();

    }

    private void OnEnable()
    {
        // On the first activation Unity calls OnEnable before Start, so this captures the selected
        // hero before UpdateShow changes curPlayerI.
        saveAotemanI = DataManager.Instance.curPlayerI;
        SoundManager.self.SetStopSpeakAC();
        // OnDisable removes whatever entry is last, which is this one only if nothing was pushed
        // after it.
        UIManager.mInstance.PanelAction.Add(() =>
        {
            OnClickExit();
        });
    }
    private void OnDisable()
    {
        if (UIManager.mInstance.PanelAction.Count >= 1)
        {
            UIManager.mInstance.PanelAction.RemoveAt(UIManager.mInstance.PanelAction.Count - 1);
        }
    }
    private void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        if (go == btnExit.gameObject)
        {
            OnClickExit();
        }
        else if (go == btnLevelUp1.gameObject)
        {
            OnClickLevelUp(0);
        }
        else if (go == btnLevelUp2.gameObject)
        {
            OnClickLevelUp(1);
        }
    }

    public void OnClickExit()
    {
        DataManager.Instance.curPlayerI = saveAotemanI;
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        //关闭界面
        UIManager.mInstance.CloseUI(EnumUIType.PanelSkill);
        // After closing, control returns to the screen that opened the panel. A failure panel is
        // restored to full scale. Otherwise, in a running game the death flow continues unless the
        // revive prompt is showing. With no game panel, the hero selection screen opens.
        if (UIManager.mInstance.GetUIObject(EnumUIType.PanelFailure) != null)
        {
            UIManager.mInstance.GetUIObject(EnumUIType.PanelFailure).transform.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            if (UIManager.mInstance.GetUIObject(EnumUIType.GamePanel))
            {
                if (!UIManager.mInstance.panelGame.tfRevive.gameObject.activeSelf)
                {
                    UIManager.mInstance.panelGame.Dead();
                }
            }
            else
            {
                UIManager.mInstance.OpenUI(EnumUIType.PanelSelectAoteman);
            }
        }
    }

    public void OnClickLevelUp(int i)
    {
        // Clicks within 0.7 seconds of the last accepted one are ignored, and unscaled time keeps
        // this working when the time scale is 0. Example: with a click accepted at 10.0, one at
        // 10.5 is dropped and one at 10.8 passes.
        if (Time.unscaledTime - saveTime < 0.7f)
        {
            return;
        }
        saveTime = Time.unscaledTime;
        LevelUp(i, 1);
        //日志数据上报
        Logment.Instance.SetPageLog(false, "技能界面", "升级按钮", UIManager.mInstance.beforePanelName);
    }
    void LevelUp(int i, int j)
    {
        // A hero the player does not own opens the purchase panel instead of upgrading.
        if (DataManager.Instance._savePlayers[curAoteman].isHave == false)
        {
            UIManager.mInstance.OpenUI(EnumUIType.PanelIsBuy);
            PanelIsBuy panelIsBuy = UIManager.mInstance.GetUIObject(EnumUIType.PanelIsBuy).GetComponent<PanelIsBuy>();
            panelIsBuy.SetBuy(1, curAoteman, null, true, PanelType.PanelSkill);
            return;
        }
        // The second skill stays locked until the hero reaches level 3, the same threshold
        // UpdateShow uses to show the lock.
        if (i == 1 && DataManager.Instance._savePlayers[curAoteman].level < 3)
        {
            objTips.SetActive(true);
            UIManager.mInstance.OpenUI(EnumUIType.PanelAotemanUpdate2);
            return;
        }
        // The limit is read from entry 1 of the skill's damage row. At the limit nothing further
        // happens, not even the sound, while the upgrade sound otherwise plays before any cost
        // check, including when a popup opens instead.
        if (DataManager.Instance._savePlayers[curAoteman].saveSkills[i].skillLevel < ConfigData.Instance().skillDamageConfigData[DataManager.Instance.GetSkillDamageId(curAoteman, i)][1].levelLimit)
        {
            //技能升级
            SoundManager.self.SetEffectAC(SoundManager.self.upgrade);
            // The lambdas below read curAoteman and upConsume[i] when they run, not when they are
            // created, so they use whichever hero is shown when the popup is confirmed.
            if (upConsume[i].costStarDust > Payment.Instance.GetItem(ItemIdEnum.XingZhiChen))
            {
                UIManager.mInstance.OpenUI(EnumUIType.PanelTanChu);
                //钻石兑换
                PanelTanChu panelTanChu = UIManager.mInstance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>();
                // Mode 1 offers the diamond price. On this path only diamonds are charged, not
                // gold or star dust.
                panelTanChu.InitBuy(1, upConsume[i].costDiamond, () =>
                {
                    if (upConsume[i].costDiamond <= Payment.Instance.GetItem(ItemIdEnum.ZuanShi))
                    {
                        Payment.Instance.UseItem(ItemIdEnum.ZuanShi, upConsume[i].costDiamond, ItemIdEnum.XingZhiChen, PanelType.PanelSkill);

                        DataManager.Instance._savePlayers[curAoteman].saveSkills[i].skillLevel++;
                        DataManager.Instance.SetSaveData();
                        UIStart.instance.WaitTips(transform, 0);
                        gObjeBtnEffect[i].SetActive(false);
                        gObjeBtnEffect[i].SetActive(true);
                        Tool.SetCoroutine(this, () =>
                        {
                            if (this.gameObject.activeInHierarchy)
                            {
                                gObjeBtnEffect[i].SetActive(false);
                            }
                        }, 1.0f, false);
                        UpdateShow();
                    }
                    else
                    {
                        // When diamonds are short, a recharge popup (mode 3) opens for the
                        // shortfall, and OKAction repeats the diamond check before charging.
                        // Example: a cost of 50 with 20 held gives a shortfall of 30.
                        Action OKAction = () =>
                        {
                            if (upConsume[i].costDiamond <= Payment.Instance.GetItem(ItemIdEnum.ZuanShi))
                            {
                                Payment.Instance.UseItem(ItemIdEnum.ZuanShi, upConsume[i].costDiamond, ItemIdEnum.XingZhiChen, PanelType.PanelSkill);

                                DataManager.Instance._savePlayers[curAoteman].saveSkills[i].skillLevel++;
                                DataManager.Instance.SetSaveData();
                                UIStart.instance.WaitTips(transform, 0);
                                gObjeBtnEffect[i].SetActive(false);
                                gObjeBtnEffect[i].SetActive(true);
                                Tool.SetCoroutine(this, () =>
                                {
                                    if (this.gameObject.activeInHierarchy)
                                    {
                                        gObjeBtnEffect[i].SetActive(false);
                                    }
                                }, 1.0f, false);
                                UpdateShow();
                            }
                        };
                        UIManager.mInstance.OpenUI(EnumUIType.PanelTanChu);
                        //充值弹窗
                        PanelTanChu panelTanChu1 = UIManager.mInstance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>();
                        panelTanChu1.InitBuy(3, (upConsume[i].costDiamond - Payment.Instance.GetItem(ItemIdEnum.ZuanShi)), OKAction, PanelType.PanelSkill);
                    }
                }, PanelType.PanelSkill);


            }

            else if (upConsume[i].costCoin > Payment.Instance.GetItem(ItemIdEnum.JinBi))
            {
                // Runs when the gold popup (mode 2) invokes its action, and charges both gold and
                // star dust as listed in upConsume.
                Action OKAction = () =>
                {
                    Payment.Instance.UseItem(ItemIdEnum.JinBi, upConsume[i].costCoin, DataManager.Instance.GetPlayerItemId(curAoteman), PanelType.PanelSkill);
                    Payment.Instance.UseItem(ItemIdEnum.XingZhiChen, upConsume[i].costStarDust, DataManager.Instance.GetPlayerItemId(curAoteman), PanelType.PanelSkill);
                    DataManager.Instance._savePlayers[curAoteman].saveSkills[i].skillLevel++;
                    DataManager.Instance.SetSaveData();
                    UIStart.instance.WaitTips(transform, 0);
                    gObjeBtnEffect[i].SetActive(false);
                    gObjeBtnEffect[i].SetActive(true);
                    UpdateShow();

                    Tool.SetCoroutine(this, () =>
                    {
                        if (this.gameObject.activeInHierarchy)
                        {
                            gObjeBtnEffect[i].SetActive(false);
                        }
                    }, 1.0f, false);
                };
                UIManager.mInstance.OpenUI(EnumUIType.PanelTanChu);
                PanelTanChu panelTanChu = UIManager.mInstance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>();
                // The amount passed is the gold shortfall: the cost minus current gold.
                panelTanChu.InitBuy(2, (upConsume[i].costCoin - Payment.Instance.GetItem(ItemIdEnum.JinBi)), OKAction, PanelType.PanelSkill);
            }
            else
            {
                // Both costs are covered, so they are charged at once.
                Payment.Instance.UseItem(ItemIdEnum.JinBi, upConsume[i].costCoin, DataManager.Instance.GetPlayerItemId(curAoteman), PanelType.PanelSkill);
                Payment.Instance.UseItem(ItemIdEnum.XingZhiChen, upConsume[i].costStarDust, DataManager.Instance.GetPlayerItemId(curAoteman), PanelType.PanelSkill);
                DataManager.Instance._savePlayers[curAoteman].saveSkills[i].skillLevel++;
                DataManager.Instance.SetSaveData();
                UIStart.instance.WaitTips(transform, 0);
                // Turning the effect off and then on restarts it, even if a previous run is still
                // active. The delayed call hides it after one second only if the panel is still
                // active in the hierarchy.
                gObjeBtnEffect[i].SetActive(false);
                gObjeBtnEffect[i].SetActive(true);
                UpdateShow();

                Tool.SetCoroutine(this, () =>
                {
                    if (this.gameObject.activeInHierarchy)
                    {
                        gObjeBtnEffect[i].SetActive(false);
                    }
                }, 1.0f, false);
            }
        }
    }

    public void OnClickBefore()
    {
        // Steps back through heroes 0 to 4 with wraparound, skipping index 1. Example: from 2, the
        // result (2+4)%5 = 1 is skipped to 0, and from 0 the step goes to 4.
        curAoteman = (curAoteman + 4) % 5;
        if (curAoteman == 1)
        {
            curAoteman = (curAoteman + 4) % 5;
        }
        UpdateShow();
    }
    public void OnClickAfter()
    {
        // Mirrors OnClickBefore in the other direction, giving the cycle 0, 2, 3, 4.
        curAoteman = (curAoteman + 1) % 5;
        if (curAoteman == 1)
        {
            curAoteman = (curAoteman + 1) % 5;
        }
        UpdateShow();
    }



    public void UpdateShow()
    {
        // This writes the shown hero through to curPlayerI, which OnClickExit undoes.
        DataManager.Instance.curPlayerI = curAoteman;
        SkillDamdge[] skillDamdges = new SkillDamdge[2];
        for (int i = 0; i < 2; i++)
        {
            // Damage and cost rows are both indexed by the skill's current level, so upConsume[i]
            // holds the price of going from that level to the next.
            skillDamdges[i] = ConfigData.Instance().skillDamageConfigData[DataManager.Instance.GetSkillDamageId(curAoteman, i)][DataManager.Instance._savePlayers[curAoteman].saveSkills[i].skillLevel];
            // Cost rows use a stride of three per hero: hero 2, skill 1 reads row 7.
            upConsume[i] = ConfigData.Instance().skillUpConfigData[3 * curAoteman + i][DataManager.Instance._savePlayers[curAoteman].saveSkills[i].skillLevel];
            textDust[i].text = string.Format("/{0}", upConsume[i].costStarDust);
            textGold[i].text = upConsume[i].costCoin.ToString();
            textHaveDust[i].text = Payment.Instance.GetItem(ItemIdEnum.XingZhiChen).ToString();

            // At the level limit, the cost block is hidden and the first of the skill's two status
            // objects is shown.
            if (DataManager.Instance._savePlayers[curAoteman].saveSkills[i].skillLevel == ConfigData.Instance().skillDamageConfigData[DataManager.Instance.GetSkillDamageId(curAoteman, i)][1].levelLimit)
            {
                gObjCost[i].SetActive(false);
                gObjTextUpdate[i * 2].SetActive(true);
                gObjTextUpdate[i * 2 + 1].SetActive(false);
            }
            else
            {
                gObjCost[i].SetActive(true); ;
                gObjTextUpdate[i * 2].SetActive(false);
                gObjTextUpdate[i * 2 + 1].SetActive(true);
            }
        }

        textHeroName.text = string.Format("{0}", ConfigData.Instance().roleConfigData[curAoteman][DataManager.Instance._savePlayers[curAoteman].level].name);//名字
        textHeroLevel.text = string.Format("{0}:{1}", LocalizationManager.GetInstance.GetValue("Level"), DataManager.Instance._savePlayers[curAoteman].level);//等级
        for (int i = 0; i < 2; i++)
        {
            Dictionary<string, float> curDic = AllDamdge(skillDamdges[i].damagePointAmount);

            textDescribe[i].text = string.Format("{0}", stringSkillDescribe[curAoteman * 2 + i]);//描述
            // For ratio 1.5 and damage 60 this gives the localized Damage and Attack words
            // followed by 150%+60. The int casts truncate both numbers toward zero.
            textHurt[i].text = string.Format("{0}:{1}{2}%+{3}", LocalizationManager.GetInstance.GetValue("Damage"), LocalizationManager.GetInstance.GetValue("Attack"), (int)(curDic["ratio"] * 100), (int)curDic["damage"]);
            textSkillName[i].text = ConfigData.Instance().skillUpConfigData[curAoteman * 3 + i][DataManager.Instance._savePlayers[curAoteman].saveSkills[i].skillLevel].name;
            textSkillLevel[i].text = string.Format("{0}:{1}/{2}", LocalizationManager.GetInstance.GetValue("Level"), DataManager.Instance._savePlayers[curAoteman].saveSkills[i].skillLevel, ConfigData.Instance().skillDamageConfigData[DataManager.Instance.GetSkillDamageId(curAoteman, i)][1].levelLimit);
            imgSkill[i].sprite = DataManager.Instance.playerSkillSprite[curAoteman].normalSkillSprites[i];
        }
        textFeature.text = string.Format("{0}", stringFeature[curAoteman]);
        // Below hero level 3, the second skill's level and damage texts are hidden and the lock is
        // shown.
        if (DataManager.Instance._savePlayers[curAoteman].level < 3)
        {
            textSkillLevel[1].gameObject.SetActive(false);
            textHurt[1].gameObject.SetActive(false);
            objLock.SetActive(true);
        }
        else
        {
            textSkillLevel[1].gameObject.SetActive(true);
            textHurt[1].gameObject.SetActive(true);
            objLock.SetActive(false);
        }
    }

    /// <summary>
    /// Sums entries of the form "ratio,damage" separated by ';'. For example, "1.2,50;0.3,10" gives
    /// ratio 1.5 and damage 60. Empty entries and entries with fewer than two fields are skipped.
    /// float.Parse reads the numbers with the invariant culture and throws on text it cannot read.
    /// </summary>
    Dictionary<string, float> AllDamdge(string damagePointAmount)
    {
        Dictionary<string, float> temp = new Dictionary<string, float>();
        temp.Add("ratio", 0);
        temp.Add("damage", 0);
        string[] s = damagePointAmount.Split(new char[] { ';' });
        foreach (string s1 in s)
        {
            if (string.IsNullOrEmpty(s1))
            {
                continue;
            }
            if (s1.Split(new char[] { ',' }).Length < 2)
            {
                continue;
            }
            // Fields past the second are ignored, so "1,2,3" adds 1 to ratio and 2 to damage.
            temp["ratio"] += float.Parse(s1.Split(new char[] { ',' })[0], CultureInfo.InvariantCulture);
            temp["damage"] += float.Parse(s1.Split(new char[] { ',' })[1], CultureInfo.InvariantCulture);
        }
        return temp;
    }

}
