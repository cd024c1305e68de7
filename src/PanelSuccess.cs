/*
 * Shows the level-clear screen, grades the chapter's three star goals, grants the drop rewards and
 * leads back to the selection screen. OnEnable records progress and the player's in-use state,
 * picks the drop table (first-clear or repeat), then calls InitDisplay, which hides every element
 * and starts the Init coroutine. Init checks the goals, animates stars, frames and effects, rolls
 * and grants the drops, and only then sets isCanClick. Continue is ignored until that flag is set,
 * then loads the "Clear" scene through the loading panel. Double award re-grants every visible
 * item once a rewarded video finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Globalization;
///
///过关界面
///
public class PanelSuccess : MonoBehaviour
{    
    public Button btnContinue;
    /// <summary>
    /// One star image per earned goal; Init lights the first starAchieve of them in order.
    /// </summary>
    public Image[] imgStar;//星星图片
    /// <summary>
    /// Goal frames, revealed one at a time during the effect sweep in Init.
    /// </summary>
    public GameObject[] target;//目标图框
    public Image[] imgLightStar;//目标达成图
    public Text[] textTarget;
    public Text[] textStatisticss;
    public Sprite[] spNum;
    public GameObject gObjGet;//开始结算这个对象之后的对象     
    /// <summary>
    /// Reward slots matched by index to the entries of produce; only the first five entries are
    /// read.
    /// </summary>
    public Item[] Item;
    /// <summary>
    /// Entries of the chapter's drop table, split on ';' in OnEnable and read in Init.
    /// </summary>
    string[] produce;
    /// <summary>
    /// True when the chapter being cleared was the next unpassed one; selects produces rather than
    /// produces2.
    /// </summary>
    bool isFirstTime;
    Action action;
    Action action2;
    public GameObject[] gObjEffectLeft;
    public GameObject[] gObjEffectRight;
    public Button btnDoubleAward;
    public Button PromotionBtn;
    /// <summary>
    /// Blocks OnClickContinue until Init has finished granting rewards; reset on every enable.
    /// </summary>
    bool isCanClick=false;
    bool isShowGift=false;

    void OnEnable()
    {
        isShowGift = false;
        isCanClick = false;
        //如果没通过过
        if (DataManager.Instance.savePassChapterI == DataManager.Instance.selectChapterI - 1)
        {
            if (DataManager.Instance.savePassChapterI == 0)
            {
                DataManager.Instance._savePets[0].petLevel = 1;
            }
        }
        // A player the save marks as owned but not yet used is switched to used and saved right
        // away.
        if(DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].isHave && !DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].isUse)
        {           
            DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].isUse = true;
            DataManager.Instance.SetSaveData();
        }
        //如果是第一次通关
        if (DataManager.Instance.savePassChapterI == DataManager.Instance.selectChapterI - 1)
        {           
            isFirstTime = true;
        }
        else
        {
            isFirstTime = false;
        }      
        //玩家通过关卡数++
        if(DataManager.Instance.savePassChapterI+1== DataManager.Instance.selectChapterI&& DataManager.Instance.savePassChapterI<29)
        {
            DataManager.Instance.savePassChapterI++;
        }        
        // Both buttons route to OnButtonClick, which tells them apart by their GameObject.
        EventTriggerListener.Get(btnContinue.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnDoubleAward.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        // The config is indexed by chapter first, then by current difficulty.
        StageProduce_Data stageProduceData = ConfigData.Instance().levelProduceConfigData[DataManager.Instance.selectChapterI][DataManager.Instance.curChapterDiff];
        produce = isFirstTime ? stageProduceData.produces.Split(';') : stageProduceData.produces2.Split(';');       
        //数据埋点 
        DataManager.Instance.passGameUseTime = (Time.time - DataManager.Instance.gameStartTm);
        DataManager.Instance.SetSaveData();
        // Hides everything and starts Init, so the reward sequence restarts on every enable.
        InitDisplay();//清空
        Player.Instance.SetAnimation(PlayerStateType.Win);
        SoundManager.self.SetEffectAC(SoundManager.self.ef_win);
        PromotionBtn.gameObject.SetActive(true);
    }
    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        if (go == btnContinue.gameObject)
        {
            OnClickContinue();
        }
        else if (go == btnDoubleAward.gameObject)
        {
            OnClickGetDoubleAward();
        }
    }

    /// <summary>
    /// Ends the level and returns to the selection panel; does nothing until Init has set
    /// isCanClick.
    /// </summary>
    public void OnClickContinue()
    {
        if (!isCanClick)
        {
            return;
        }
        LevelManger.Instance.isGameOver = true;

        SoundManager.self.SetEffectAC(SoundManager.self.exit);

        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.GamePanel);

        StartCoroutine(StartGoBackCapter());
        Player.Instance.SetWinCameraHide();
    }
    /// <summary>
    /// Opens the loading panel, hides pooled objects, and waits on
    /// PanelLoading.StartLoadScene("Clear") as a nested coroutine before closing the game and
    /// success panels. The selection panel opens only after the load finishes.
    /// </summary>
    IEnumerator StartGoBackCapter()  //协程进入
    {
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelLoading);

        ResourcePool.Instance.SetHideAll();
        DataManager.Instance.UIPool.SetHideAll();
        var LoadCoroutine = StartCoroutine(Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelLoading).GetComponent<PanelLoading>().StartLoadScene("Clear"));
        yield return LoadCoroutine;
        // Closes the loading panel only if UIManager still returns an object for it after the
        // load.
        if (Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelLoading))
        {
            Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelLoading);
        }
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.GamePanel);
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelSuccess);
        SoundManager.self.SetPlayBgAC(SoundManager.self.bg_miracal);
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelSelectAoteman);
    }

    /// <summary>
    /// Puts stars, frames, buttons, reward slots and effects into their hidden state before Init
    /// reveals them step by step.
    /// </summary>
    void InitDisplay()
    {
        for (int i = 0; i < 3; i++)
        {
            imgStar[i].gameObject.SetActive(false);
            target[i].gameObject.SetActive(false);
        }
        gObjGet.SetActive(false);
        btnContinue.gameObject.SetActive(false);
        btnDoubleAward.gameObject.SetActive(false);
        for (int i = 0; i < Item.Length; i++)
        {
            Item[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < 3; i++)
        {
            gObjEffectLeft[i].SetActive(false);
            gObjEffectRight[i].SetActive(false);
        }
        StartCoroutine(Init());

    }
    /// <summary>
    /// 目标检测显示
    /// </summary>
    /// <returns></returns>
    IEnumerator Init()
    {
        int starAchieve = 0;
        for (int i = 0; i < 3; i++)
        {
            switch (LevelManger.Instance.levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[i].chapterGoalType)
            {
                

                // Boss and enemy kill goals defer the pass check to CheckEnemyTypeKill and list
                // the required kills through CountKill.
                case ChapterGoalType.BossMutiple:

                    if (LevelManger.Instance.CheckEnemyTypeKill(LevelManger.Instance.levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[i]))
                    {
                        imgLightStar[i].gameObject.SetActive(true);
                        textStatisticss[i].text = LocalizationManager.GetInstance.GetValue("Success");
                        textStatisticss[i].color = Color.white;
                        starAchieve++;
                    }
                    else
                    {
                        imgLightStar[i].gameObject.SetActive(false);
                        textStatisticss[i].text = LocalizationManager.GetInstance.GetValue("Failed");
                    }
                    textTarget[i].text =
                    LocalizationManager.GetInstance.GetValue("Kill") + " " +
                    LocalizationManager.GetInstance.GetValue("Boss") + " " + CountKill(LevelManger.Instance.levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[i]);
                    break;
                case ChapterGoalType.EnemyMutiple:

                    if (LevelManger.Instance.CheckEnemyTypeKill(LevelManger.Instance.levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[i]))
                    {
                        imgLightStar[i].gameObject.SetActive(true);
                        textStatisticss[i].text = LocalizationManager.GetInstance.GetValue("Success");
                        textStatisticss[i].color = Color.white;
                        starAchieve++;
                    }
                    else
                    {
                        imgLightStar[i].gameObject.SetActive(false);
                        textStatisticss[i].text =LocalizationManager.GetInstance.GetValue("Failed");
                    }
                    textTarget[i].text = LocalizationManager.GetInstance.GetValue("Kill") + " " + LocalizationManager.GetInstance.GetValue("Enemy") + " " + CountKill(LevelManger.Instance.levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[i]);

                    break;
                    
                case ChapterGoalType.EnemyWaveMutiple:
                    // Passes when the waves cleared reach waveMutiple, e.g. 5 cleared against a
                    // goal of 4.
                    if (LevelManger.Instance.curKillEnemyWaveNum >= LevelManger.Instance.levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[i].waveMutiple)
                    {
                        imgLightStar[i].gameObject.SetActive(true);
                        textStatisticss[i].text = string.Format("{0} {1}", LevelManger.Instance.curKillEnemyWaveNum, LocalizationManager.GetInstance.GetValue("Wave"));
                        textStatisticss[i].color = Color.white;
                        starAchieve++;
                    }
                    else
                    {
                        imgLightStar[i].gameObject.SetActive(false);
                        textStatisticss[i].text = string.Format("{0} {1}", LevelManger.Instance.curKillEnemyWaveNum, LocalizationManager.GetInstance.GetValue("Wave"));
                    }
                    textTarget[i].text = string.Format("{0} {1} {2} {3}", LocalizationManager.GetInstance.GetValue("Kill"), LevelManger.Instance.levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[i].waveMutiple, LocalizationManager.GetInstance.GetValue("Wave"), LocalizationManager.GetInstance.GetValue("Enemy"));
                    break;
               
                case ChapterGoalType.HpHave:
                    // The HP check reads the pet's player object when a pet is in use, otherwise
                    // the main Player instance.
                    Player player;
                    if (LevelManger.Instance.CurIsUsePet)
                    {
                        player = SceneManager.Instance.nowPlayer;
                    }
                    else
                    {
                        player = Player.Instance;
                    }
                    // Compares remaining HP as a fraction of HpBase with hpSurplus, and shows both
                    // as whole percentages by multiplying by 100 and truncating.
                    if (player.curHp / player.HpBase >= LevelManger.Instance.levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[i].hpSurplus)
                    {
                        imgLightStar[i].gameObject.SetActive(true);
                        textStatisticss[i].text = string.Format("{0}%", (int)((player.curHp / player.HpBase) * 100));
                        textStatisticss[i].color = Color.white;
                        starAchieve++;
                    }
                    else
                    {
                        imgLightStar[i].gameObject.SetActive(false);
                        textStatisticss[i].text = string.Format("{0}%", (int)((player.curHp / player.HpBase) * 100));
                    }
                    textTarget[i].text = string.Format("{0} {1}%", LocalizationManager.GetInstance.GetValue("HpLast"), (int)(LevelManger.Instance.levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[i].hpSurplus * 100));
                    break;

                case ChapterGoalType.NoDead:
                    // Passes only with zero revives.
                    if (LevelManger.Instance.curReviveNum <= 0)
                    {
                        imgLightStar[i].gameObject.SetActive(true);
                        textStatisticss[i].text = LocalizationManager.GetInstance.GetValue("Success");
                        textStatisticss[i].color = Color.white;
                        starAchieve++;
                    }
                    else
                    {
                        imgLightStar[i].gameObject.SetActive(false);
                        textStatisticss[i].text = LocalizationManager.GetInstance.GetValue("Failed");
                    }
                    textTarget[i].text = LocalizationManager.GetInstance.GetValue("NoDead");
                    break;


                case ChapterGoalType.Revive:
                    // Strictly fewer revives than reviveCount: with reviveCount 2, zero or one
                    // revive earns the star.
                    if (LevelManger.Instance.curReviveNum < LevelManger.Instance.levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[i].reviveCount)
                    {
                        imgLightStar[i].gameObject.SetActive(true);
                        textStatisticss[i].text = string.Format("{0} {1}", LevelManger.Instance.curReviveNum, LocalizationManager.GetInstance.GetValue("Cnt"));
                        textStatisticss[i].color = Color.white;
                        starAchieve++;
                    }
                    else
                    {
                        imgLightStar[i].gameObject.SetActive(false);
                        textStatisticss[i].text = string.Format("{0} {1}", LevelManger.Instance.curReviveNum, LocalizationManager.GetInstance.GetValue("Cnt"));
                    }
                    textTarget[i].text = string.Format("{0} {1}", LocalizationManager.GetInstance.GetValue("ReviveCnt"), LevelManger.Instance.levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[i].reviveCount);
                    break;

                case ChapterGoalType.TimeLimit:
                    // Passes when the level time is at most limitTm. The shown time is rounded up
                    // (42.3 s shows 43) while the limit is truncated to int.
                    if (LevelManger.Instance.curLevelUsedTm <= LevelManger.Instance.levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[i].limitTm)
                    {
                        imgLightStar[i].gameObject.SetActive(true);
                        textStatisticss[i].text = string.Format("{0} {1}", System.Math.Ceiling(LevelManger.Instance.curLevelUsedTm), LocalizationManager.GetInstance.GetValue("TimeSecond"));  
                        textStatisticss[i].color = Color.white;
                        starAchieve++;
                    }
                    else
                    {
                        imgLightStar[i].gameObject.SetActive(false);
                        textStatisticss[i].text = string.Format("{0} {1}", System.Math.Ceiling(LevelManger.Instance.curLevelUsedTm), LocalizationManager.GetInstance.GetValue("TimeSecond"));
                    }
                    textTarget[i].text = string.Format("{0} {1} {2}", (int)(LevelManger.Instance.levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[i].limitTm), LocalizationManager.GetInstance.GetValue("TimeSecond"), LocalizationManager.GetInstance.GetValue("Pass"));
                    break;

                case ChapterGoalType.Combo:
                    if (LevelManger.Instance.curPlayerMaxComboNum >= LevelManger.Instance.levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[i].comboCount)
                    {
                        imgLightStar[i].gameObject.SetActive(true);
                        textStatisticss[i].text = string.Format("{0} {1}", LocalizationManager.GetInstance.GetValue("Combo"), LevelManger.Instance.curPlayerMaxComboNum);
                        textStatisticss[i].color = Color.white;
                        starAchieve++;
                    }
                    else
                    {
                        imgLightStar[i].gameObject.SetActive(false);
                        textStatisticss[i].text = string.Format("{0} {1}", LocalizationManager.GetInstance.GetValue("Combo"), LevelManger.Instance.curPlayerMaxComboNum);
                    }
                    textTarget[i].text = string.Format("{0} {1}", LocalizationManager.GetInstance.GetValue("ComboNum"),  LevelManger.Instance.levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[i].comboCount);
                    break;

                case ChapterGoalType.EnemyKillCnt:
                    if (LevelManger.Instance.curLevelEnemyKillCnt >= LevelManger.Instance.levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[i].enemyKillCnt)
                    {
                        imgLightStar[i].gameObject.SetActive(true);
                        textStatisticss[i].text = LocalizationManager.GetInstance.GetValue("Success");
                        textStatisticss[i].color = Color.white;
                        starAchieve++;
                    }
                    else
                    {
                        imgLightStar[i].gameObject.SetActive(false);
                        textStatisticss[i].text = LocalizationManager.GetInstance.GetValue("Failed");
                    }
                    textTarget[i].text = string.Format("{0} {1} {2}", LocalizationManager.GetInstance.GetValue("Kill"), LevelManger.Instance.levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[i].enemyKillCnt, LocalizationManager.GetInstance.GetValue("Enemy"));
                    break;
                    
                // This goal type always counts as achieved.
                case ChapterGoalType.Rechive:
                    {
                        imgLightStar[i].gameObject.SetActive(true);
                        textStatisticss[i].text = LocalizationManager.GetInstance.GetValue("Success");
                        textStatisticss[i].color = Color.white;
                        textTarget[i].text = LocalizationManager.GetInstance.GetValue("RechiveGoal");
                        starAchieve++;
                    }
                    break;
                default:
                    break;
            }
        }
        yield return new WaitForSeconds(0.1f);

        // Shows exactly starAchieve stars: with 2 achieved, i = 0 and 1 are lit and the loop
        // breaks at i = 2.
        for (int i = 0; i < 3; i++)
        {
            if (starAchieve == i) break;
            imgStar[i].gameObject.SetActive(true);
            SoundManager.self.SetEffectAC(SoundManager.self.ef_star);
            yield return new WaitForSeconds(0.2f);
        }

        // The effect sweep runs left to right across the three frames. Each step lights the left
        // effect, waits 0.25 s, then swaps it for the right effect, lights the next left effect
        // and reveals frame i. At i = 2 the right effect of frame 1 is turned off first.
        for (int i = 0; i < 3; i++)
        {
            gObjEffectLeft[i].SetActive(true);
            if (i > 1)
            {
                gObjEffectRight[i - 1].SetActive(false);
            }
            yield return new WaitForSeconds(0.25f);
            gObjEffectLeft[i].SetActive(false);
            gObjEffectRight[i].SetActive(true);
            if (i < 2)
            {
                gObjEffectLeft[i + 1].SetActive(true);
            }
            target[i].SetActive(true);
        }
        yield return new WaitForSeconds(0.1f);
        gObjGet.SetActive(true);

        // Each entry must have exactly five comma-separated fields, or it is skipped. Field 0 is
        // the item id, 2 and 3 the count range, and 4 the drop chance parsed with invariant
        // culture. For example, id 3, range 2..5 and chance 0.5 gives a drop whenever the roll is
        // at most 0.5.
        for (int i = 0; i < Mathf.Min(produce.Length, 5); i++)
        {
            string[] produceData =produce[i].Split(',');
            if (produceData.Length != 5)
            {
                continue;
            }
            ItemIdEnum itemId =(ItemIdEnum)( int.Parse(produceData[0]));
            int minNum = int.Parse(produceData[2]);
            int maxNum = int.Parse(produceData[3]);
            float persent = float.Parse(produceData[4], CultureInfo.InvariantCulture);
            float p = UnityEngine.Random.Range(0f, 1f);
            if (p <= persent)
            {
                yield return new WaitForSeconds(0.15f);
                Item[i].gameObject.SetActive(true);
                // Unity's integer Random.Range excludes the upper bound, so a range of 2 and 5
                // grants 2, 3 or 4.
                int num = UnityEngine.Random.Range(minNum, maxNum);
                Item[i].SetInit(itemId, num);
                // Items are granted and saved as each one is revealed, not in a batch at the end.
                Payment.Instance.AddItem(itemId, num);
                DataManager.Instance.SetSaveData();
            }

        }

        Logment.Instance.SetDeathLog(true, DataManager.Instance.coinsGetInGame);
        yield return new WaitForSeconds(0.2f);
        btnContinue.gameObject.SetActive(true);
        btnDoubleAward.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        // Both callbacks run only if assigned; they follow the button reveal with short delays.
        if (action != null)
        {
            action();
        }
        yield return new WaitForSeconds(0.1f);
        if (action2 != null)
        {
            action2();
        }
        isCanClick = true;
        // The screen-advert id is 101 plus the chapter index, e.g. 106 for chapter 5.
        DataManager.Instance.OpenScreenAdvertisement(101 + DataManager.Instance.selectChapterI);    
    }
    /// <summary>
    /// Builds the required-kill list for a goal. An enemy needed once is written as its name alone,
    /// a larger count as name and count with no space; each part ends in a space. Names come from
    /// row [1] of the enemy config for that type.
    /// </summary>
    string CountKill(LevelGoal levelGoal)
    {
        string str = string.Empty;
        for (int i = 0; i < levelGoal.enemyGoal.Length; i++)
        {
            if (levelGoal.enemyGoal[i].enemyMount == 1)
            {
                str += string.Format("{0} ", ConfigData.Instance().enemyConfigdata[(int)levelGoal.enemyGoal[i].enmeyType][1].name);
            }
            else
            {
                str += string.Format("{0}{1} ", ConfigData.Instance().enemyConfigdata[(int)levelGoal.enemyGoal[i].enmeyType][1].name, levelGoal.enemyGoal[i].enemyMount);
            }
        }
        return str;
    }
    /// <summary>
    /// Adds each visible reward item's type and count to the player a second time and shows its
    /// double marker. It also counts and persists the daily video use in PlayerPrefs, then hides
    /// the button so the award is claimed at most once per enable.
    /// </summary>
    void GetDoubleAward()
    {
        DataManager.Instance.curDoubleAwardVideoCnt++;
        PlayerPrefs.SetInt("curDoubleAwardVideoCnt", DataManager.Instance.curDoubleAwardVideoCnt);
        for (int i=0;i<Item.Length;i++)
        {
            if (Item[i].gameObject.activeSelf)
            {
                Payment.Instance.AddItem(Item[i].curitemType, Item[i].num);
                if (Item[i].doubleIma!= null)
                    Item[i].doubleIma.gameObject.SetActive(true);
            }
            DataManager.Instance.SetSaveData();
        }
        btnDoubleAward.gameObject.SetActive(false);
    }

    /// <summary>
    /// While the day's video count is below the configured cap, a rewarded video is requested with
    /// id -201 and GetDoubleAward as its completion callback. Otherwise a tip is shown instead.
    /// </summary>
    public void OnClickGetDoubleAward()
    {
        if (DataManager.Instance.curDoubleAwardVideoCnt < DataManager.Instance.doubleAwardVideoShowCntConfig)
        {
            DataManager.Instance.OnVideoGiftPackgeClick(-201, transform, () =>
            {
                GetDoubleAward();
            });
        }
        else
        {
            DataManager.Instance.ShowVideoTip(LocalizationManager.GetInstance.GetValue("DayCntNotEnough"), transform);
        }
    }
}
