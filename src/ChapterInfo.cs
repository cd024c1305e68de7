/*
 * Fills a chapter preview panel for the selected chapter and difficulty: the recommended power, a
 * localized description of the first level goal, and up to four reward item slots read from the
 * level produce config. SetInit must run after DataManager's selectChapterI and curChapterDiff are
 * set, because every lookup is indexed by them.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ChapterInfo : MonoBehaviour {

    public Text chapterGoal;
    public Text power;
    /// <summary>
    /// Reward slots are filled in order from index 0, so the array needs at least as many slots as
    /// the config yields entries, up to four.
    /// </summary>
    public Item[] items;

    void Start()
    {

    }



    public void SetInit()
    {
        power.text = LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].RecommendPower[DataManager.Instance.curChapterDiff].ToString();

        // Only levelGoals[0] is described. A goal type not listed here leaves chapterGoal with its
        // previous text.
        switch (LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].levelGoals[0].chapterGoalType)
        {
            case ChapterGoalType.BossMutiple:
                chapterGoal.text = LocalizationManager.GetInstance.GetValue("Kill");
                for (int i = 0; i < LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].levelGoals[0].enemyGoal.Length; i++)
                {
                    // Each enemy name comes from column 1 of the enemy config row for the goal's
                    // enemy type and is appended after a space, so two bosses give the Kill text
                    // followed by " A B".
                    chapterGoal.text += " " + ConfigData.Instance().enemyConfigdata[(int)LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].levelGoals[0].enemyGoal[i].enmeyType][1].name;
                }
                break;
            case ChapterGoalType.EnemyMutiple:
                chapterGoal.text = LocalizationManager.GetInstance.GetValue("Kill");
                for (int i = 0; i < LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].levelGoals[0].enemyGoal.Length; i++)
                {
                    chapterGoal.text += " " + LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].levelGoals[0].enemyGoal[i].enemyMount + " " + ConfigData.Instance().enemyConfigdata[(int)LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].levelGoals[0].enemyGoal[i].enmeyType][1].name;
                }
                break;
            case ChapterGoalType.EnemyWaveMutiple:
                chapterGoal.text = string.Format("{0} {1} {2} {3}", LocalizationManager.GetInstance.GetValue("Kill"), LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].levelGoals[0].waveMutiple, LocalizationManager.GetInstance.GetValue("Wave"), LocalizationManager.GetInstance.GetValue("Enemy"));
                break;
            case ChapterGoalType.HpHave:

                // hpSurplus is a fraction that is truncated rather than rounded: 0.3 shows 30% and
                // 0.999 shows 99%.
                chapterGoal.text = string.Format("{0} {1}%", LocalizationManager.GetInstance.GetValue("HpLast"), (int)(LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].levelGoals[0].hpSurplus * 100));
                break;
            case ChapterGoalType.NoDead:
                chapterGoal.text = LocalizationManager.GetInstance.GetValue("NoDead");
                break;
            case ChapterGoalType.Revive:
                chapterGoal.text = string.Format("{0} {1}", LocalizationManager.GetInstance.GetValue("ReviveCnt"), LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].levelGoals[0].reviveCount);
                break;
            case ChapterGoalType.TimeLimit:
                chapterGoal.text = string.Format("{0} {1} {2}", (int)LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].levelGoals[0].limitTm, LocalizationManager.GetInstance.GetValue("TimeSecond"), LocalizationManager.GetInstance.GetValue("Pass"));
                break;
            case ChapterGoalType.Combo:
                chapterGoal.text = string.Format("{0} {1}", LocalizationManager.GetInstance.GetValue("ComboNum"), LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].levelGoals[0].comboCount);
                break;
            case ChapterGoalType.Rechive:
                chapterGoal.text = LocalizationManager.GetInstance.GetValue("RechiveGoal");
                break;
            case ChapterGoalType.EnemyKillCnt:
                chapterGoal.text = string.Format("{0} {1} {2}", LocalizationManager.GetInstance.GetValue("Kill"), LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].levelGoals[0].enemyKillCnt, LocalizationManager.GetInstance.GetValue("Enemy"));
                break;
        }

        StageProduce_Data stdata = ConfigData.Instance().levelProduceConfigData[DataManager.Instance.selectChapterI][DataManager.Instance.curChapterDiff];
        string[] items_cfg;
        // A chapter already passed (savePassChapterI greater than the selected one) uses the
        // produces2 list instead of produces.
        if (DataManager.Instance.savePassChapterI > DataManager.Instance.selectChapterI)
        {
            items_cfg = stdata.produces2.Split(';');
        }
        else
        {
            items_cfg = stdata.produces.Split(';');
        }

        // All slots are hidden first, so any slot with no matching entry stays hidden.
        foreach (Item i in items)
        {
            i.gameObject.SetActive(false);
        }

        for (int i = 0; i < Mathf.Min(items_cfg.Length, 4); i++)
        {
            string[] items_cfg_add = items_cfg[i].Split(',');
            // An entry without exactly five comma fields is skipped and its slot stays hidden,
            // which leaves a gap. For "101,1,0,0,0;x;205,1,0,0,0", slots 0 and 2 show and slot 1
            // does not.
            if (items_cfg_add.Length != 5)
            {
                continue;
            }
            // Only the first field, the item id, is used. int.Parse throws on a non-numeric id,
            // and the count passed to SetInit is always -1.
            ItemIdEnum id = (ItemIdEnum)(int.Parse(items_cfg_add[0]));
            int cnt = -1;
            items[i].gameObject.SetActive(true);
            items[i].SetInit(id, cnt);
        }
    }

}
