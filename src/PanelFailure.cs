/*
 * Runs the level-failure screen. Start records the time spent in the level, plays the fail sound
 * and logs the death; InitDisplay hides the goal rows and buttons, and the Init coroutine fills
 * the three goal rows from the selected chapter's goals and reveals them one by one. The retry
 * button restores the hero's level, loads the "Clear" scene behind a loading panel and returns to
 * hero selection, while the other button hands off to LevelManger's dead panel.
 */
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

public class PanelFailure : MonoBehaviour
{
    public GameObject goStrong;
    public Button btnRepeat;
    public Button btnStregth;
    public GameObject[] target;
    public Text[] textTarget;
    public Text[] textStatistics;

    public Text textName;
    public Transform[] tfStar;

    public GameObject objRedCoin;
    
    void Start()
    {
        EventTriggerListener.Get(btnRepeat.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnStregth.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        InitDisplay();
        // Elapsed play time is measured on the scaled clock, starting from gameStartTm.
        DataManager.Instance.passGameUseTime = Time.time - DataManager.Instance.gameStartTm;
        SoundManager.self.SetEffectAC(SoundManager.self.ef_fail);

        Logment.Instance.SetDeathLog(false, DataManager.Instance.coinsGetInGame);
    }

    void OnEnable ()
    {
    }

    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        if (go == btnRepeat.gameObject)
        {
            OnClickRepeat();
        }
        else if (go == btnStregth.gameObject)
        {
            OnClickStrength();
        }
    }


    public void OnClickRepeat()
    {
        LevelManger.Instance.isGameOver = true;
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        // A hero not owned is set back to level 1; an owned hero with SceneManager.isShiYongX set
        // gets OriOuBuLevel back; otherwise the level stays.
        if (DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].isHave==false)
        {
            DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level = (ObscuredInt)1;
        }
        else if(SceneManager.Instance.isShiYongX)
        {
            DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level = (ObscuredInt)SceneManager.Instance.OriOuBuLevel;
        }
        UIManager.Instance.CloseUI(EnumUIType.GamePanel);
        // The scene change runs as a coroutine on this component so it can wait for the load.
        StartCoroutine(StartGoBackCapter());
    }

    IEnumerator StartGoBackCapter()
    {
        UIManager.Instance.OpenUI(EnumUIType.PanelLoading);
        ResourcePool.Instance.SetHideAll();
        DataManager.Instance.UIPool.SetHideAll();
        // Yielding on the returned Coroutine waits until the loading coroutine finishes before any
        // panels change.
        Coroutine LoadCoroutine = StartCoroutine(UIManager.Instance.GetUIObject(EnumUIType.PanelLoading).GetComponent<PanelLoading>().StartLoadScene("Clear"));
        yield return LoadCoroutine;
		// The loading panel is closed only if it still exists.
		if(UIManager.Instance.GetUIObject (EnumUIType.PanelLoading)) {
			UIManager.Instance.CloseUI (EnumUIType.PanelLoading);
		}

		// Closing this panel comes after the awaited load: Unity stops a component's coroutines
		// when its object is deactivated or destroyed, and this coroutine runs on this component.
		UIManager.Instance.CloseUI(EnumUIType.PanelFailure);
        UIManager.Instance.CloseUI(EnumUIType.GamePanel);
        UIManager.Instance.OpenUI(EnumUIType.PanelSelectAoteman);
        SoundManager.self.SetPlayBgAC(SoundManager.self.bg_miracal);
    }

    public void OnClickStrength()
    {
        Logment.Instance.SetPageLog(false, "失败界面", "我要变强", UIManager.Instance.beforePanelName);
        SoundManager.self.SetEffectAC(SoundManager.self.level);
        // Scaling to zero hides the panel without disabling it, so its object stays active while
        // the dead panel opens.
        transform.localScale = new Vector3(0, 0, 0);
        LevelManger.Instance.DeadPanelOpen();
    }

    void InitDisplay()
    {
        // The shown name is the config name for the hero at its saved level with a fixed substring
        // removed.
        textName.text = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI]
            [(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].name.Replace("奥特曼", string.Empty);
        // The first stageI of the five stars show child 0 and the rest child 1: stageI 3 lights
        // stars 0 to 2 and leaves 3 and 4 on child 1. UpdateDisplay repeats the same pass.
        for (int i = 0; i < 5; i++)
        {
            if (i <(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].stageI)
            {
                tfStar[i].GetChild(0).gameObject.SetActive(true);
                tfStar[i].GetChild(1).gameObject.SetActive(false);
            }
            else
            {
                tfStar[i].GetChild(0).gameObject.SetActive(false);
                tfStar[i].GetChild(1).gameObject.SetActive(true);
            }
        }
        // The goal rows and both buttons start hidden; Init reveals them in sequence.
        for (int i = 0; i < 3; i++)
        {
            target[i].SetActive(false);
        }
        btnRepeat.gameObject.SetActive(false);
        goStrong.SetActive(false);
        StartCoroutine(Init());
        UpdateDisplay();
    }

    IEnumerator Init()
    {
        for (int i = 0; i < 3; i++)
        {
            // Each of the three rows gets a goal text and a result text for its goal type; a type
            // not listed here leaves that row's texts unchanged.
            switch (LevelManger.Instance.levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[i].chapterGoalType)
            {
                case ChapterGoalType.BossMutiple:
                    textTarget[i].text = LocalizationManager.GetInstance.GetValue("Kill") + " " + CountKill(LevelManger.Instance.levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[i]);
                    textStatistics[i].text = LocalizationManager.GetInstance.GetValue("Failed");
                    break;

                case ChapterGoalType.EnemyMutiple:
                    textTarget[i].text = LocalizationManager.GetInstance.GetValue("Kill") + " " + CountKill(LevelManger.Instance.levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[i]);
                    textStatistics[i].text = LocalizationManager.GetInstance.GetValue("Failed");
                    break;

                case ChapterGoalType.EnemyWaveMutiple:
                    textTarget[i].text = LocalizationManager.GetInstance.GetValue("Kill") + "  " + LevelManger.Instance.levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[i].waveMutiple
                         + " " + LocalizationManager.GetInstance.GetValue("Wave") + " " + LocalizationManager.GetInstance.GetValue("Enemy");
                    textStatistics[i].text = LevelManger.Instance.curKillEnemyWaveNum + " " + LocalizationManager.GetInstance.GetValue("Wave");
                    break;

                case ChapterGoalType.HpHave:
                    Player tmpplayer;
                    // With a pet in use the HP comes from SceneManager.nowPlayer, otherwise from
                    // Player.Instance.
                    if (LevelManger.Instance.CurIsUsePet)
                    {
                        tmpplayer = SceneManager.Instance.nowPlayer;
                    }
                    else
                    {
                        tmpplayer = Player.Instance;
                    }
                    // hpSurplus is shown as a whole percent, so 0.5 reads 50%.
                    textTarget[i].text = LocalizationManager.GetInstance.GetValue("HpLast") + " " + (int)(LevelManger.Instance.levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[i].hpSurplus * 100) + "%";

                    // Negative HP shows as 0%; otherwise the share of HpBase is truncated to a
                    // whole percent.
                    if (tmpplayer.curHp >= 0)
                        textStatistics[i].text = (int)(tmpplayer.curHp / tmpplayer.HpBase * 100) + "%";
                    else
                    {
                        textStatistics[i].text = "0%";
                    }
                    break;

                case ChapterGoalType.NoDead:
                    textTarget[i].text = LocalizationManager.GetInstance.GetValue("NoDead");
                    textStatistics[i].text = LocalizationManager.GetInstance.GetValue("Failed");
                    break;

                case ChapterGoalType.Revive:
                    textTarget[i].text = LocalizationManager.GetInstance.GetValue("ReviveCnt") + " " + LevelManger.Instance.levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[i].reviveCount;
                    textStatistics[i].text = "" + LevelManger.Instance.curReviveNum;
                    break;

                case ChapterGoalType.TimeLimit:
                    textTarget[i].text = (int)LevelManger.Instance.levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[i].limitTm + " " + LocalizationManager.GetInstance.GetValue("TimeSecond") + " " + LocalizationManager.GetInstance.GetValue("Pass");
                    // The time used is rounded up, so 61.2 s shows as 62, while the limit above is
                    // truncated.
                    textStatistics[i].text = System.Math.Ceiling(LevelManger.Instance.curLevelUsedTm) + " " + LocalizationManager.GetInstance.GetValue("TimeSecond");
                    break;

                case ChapterGoalType.Combo:
                    textTarget[i].text = LocalizationManager.GetInstance.GetValue("ComboNum") + " " + LevelManger.Instance.levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[i].comboCount;
                    textStatistics[i].text = LocalizationManager.GetInstance.GetValue("ComboNum") + " " + LevelManger.Instance.curPlayerMaxComboNum;
                    break;

                case ChapterGoalType.EnemyKillCnt:
                    textTarget[i].text = LocalizationManager.GetInstance.GetValue("Kill") + " " + LevelManger.Instance.levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[i].enemyKillCnt + " " + LocalizationManager.GetInstance.GetValue("Enemy");
                    textStatistics[i].text = LocalizationManager.GetInstance.GetValue("Kill") + " " + LevelManger.Instance.curLevelEnemyKillCnt;
                    break;

                case ChapterGoalType.Rechive:
                    textTarget[i].text = LocalizationManager.GetInstance.GetValue("RechiveGoal");
                    textStatistics[i].text = LocalizationManager.GetInstance.GetValue("Failed");
                    break;
            }
        }
        // Rows appear 0.25 s apart, then goStrong after a further 0.1 s and the retry button 0.2 s
        // after that.
        for (int i = 0; i < 3; i++)
        {
            target[i].gameObject.SetActive(true);
            yield return new WaitForSeconds(0.25f);
        }
        yield return new WaitForSeconds(0.1f);


        goStrong.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        btnRepeat.gameObject.SetActive(true);

        // The advertisement id is 201 plus the chapter index, so chapter 2 passes 203.
        DataManager.Instance.OpenScreenAdvertisement(201 + DataManager.Instance.selectChapterI);
    }

    /// <summary>
    /// Builds the kill list from each enemy goal using the name at entry 1 of that enemy type's
    /// config: a count of 1 adds the name and a space, any other count adds the name directly
    /// followed by the count, so goals A×1 and B×5 give "A B5".
    /// </summary>
    string CountKill(LevelGoal levelGoal)
    {
        string tmpString = string.Empty;
        for (int i = 0; i < levelGoal.enemyGoal.Length; i++)
        {
            if (levelGoal.enemyGoal[i].enemyMount == 1)
            {
                tmpString += string.Format("{0} ", ConfigData.Instance().enemyConfigdata[(int)levelGoal.enemyGoal[i].enmeyType][1].name);
            }
            else
            {
                tmpString += string.Format("{0}{1}", ConfigData.Instance().enemyConfigdata[(int)levelGoal.enemyGoal[i].enmeyType][1].name, levelGoal.enemyGoal[i].enemyMount);
            }
        }
        return tmpString;
    }

    public void UpdateDisplay()
    {

        // The red marker shows while the saved level is below the levelLimit of its own config
        // row.
        if ((int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level
           < ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].levelLimit)
        {
            objRedCoin.SetActive(true);
        }
        else
        {
            objRedCoin.SetActive(false);
        }

        for (int i = 0; i < 5; i++)
        {
            if (i < (int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].stageI)
            {
                tfStar[i].GetChild(0).gameObject.SetActive(true);
                tfStar[i].GetChild(1).gameObject.SetActive(false);
            }
            else
            {
                tfStar[i].GetChild(0).gameObject.SetActive(false);
                tfStar[i].GetChild(1).gameObject.SetActive(true);
            }
        }
    }


    void OnDisable()
    {
    }
}
