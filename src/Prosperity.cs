/*
 * Fills a stat panel for the current character, a pet or a hallow, chosen by kind in Start. Each
 * Updata method reads three config rows: the one at the saved level, the next one as the upgrade
 * preview, and the one at the level cap as the scale. It then writes the value text, the gain text
 * and two fill bars for each stat. The character and pet versions also light stars by stage, and
 * when the caller has set isInLevelUp they play a highlight on the newest star and clear the flag.
 * MaxStar and MaxPetStar are coroutines that light the remaining stars one at a time, half a
 * second apart, and then call a callback. IfMax hides the effect lines once the cap is reached.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class Prosperity : MonoBehaviour
{
    public Text[] textProsperity;
    public Text[] textProsperityAfter;
    public Image[] picFill;
    public Image[] picFillAfter;
    public Transform[] star;

    ///<summary> 0人物/1寵物/2聖物 </summary>
    public int kind;

    public GameObject[] enlargeStar;

    public GameObject[] effectLine;

    [NonSerialized]
    public bool isInLevelUp;

    void Start()
    {
        isInLevelUp = false;
        switch (kind)
        {
            case 0: UpdataProsperity(); break;
            case 1: UpdataPetProsperity(DataManager.Instance.curPetI); break;
            // Start passes hallow index 4 here rather than a saved selection.
            case 2: UpdataHolyProsperity(4); break;
            default: break;
        }
    }
    void OnEnable()
    {
        // Hides every enlarged star whenever the panel is enabled, so a highlight from an earlier
        // level-up does not linger.
        for (int i = 0; i < enlargeStar.Length; i++)
        {
            enlargeStar[i].gameObject.SetActive(false);
        }
    }

    #region 主人物
    /// <summary>
    /// 升級的數值
    /// </summary>
    public void UpdataProsperity()
    {
        // Holds five stats in order: life, attack, crit rate, crit damage and dodge rate.
        // textProsperity, textProsperityAfter, picFill, picFillAfter and star therefore need at
        // least five entries each.
        float[] before = new float[5];
        float[] after = new float[5];
        float[] max = new float[5];

        // Every read uses the current player's saved level, cast to int, as the row index in that
        // player's config list.
        before[0] = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].life;
        before[1] = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].atk;
        before[2] = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].critRate;
        before[3] = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].critDamage;
        before[4] = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].dodgeRate;

        // At the cap, the preview row is the current row, so every gain is 0 and its text is
        // cleared below; otherwise the next level's row is read. E.g. at level 3 with levelLimit
        // 10, rows 3 and 4 are read and max comes from row 10.
        if ((int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level == ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].levelLimit)
        {
            after[0] = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].life;
            after[1] = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].atk;
            after[2] = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].critRate;
            after[3] = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].critDamage;
            after[4] = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].dodgeRate;
        }
        else
        {
            after[0] = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level + 1].life;
            after[1] = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level + 1].atk;
            after[2] = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level + 1].critRate;
            after[3] = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level + 1].critDamage;
            after[4] = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level + 1].dodgeRate;
        }

        // The fill bars are scaled by the row found at the current row's levelLimit.
        max[0] = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].levelLimit].life;
        max[1] = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].levelLimit].atk;
        max[2] = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].levelLimit].critRate;
        max[3] = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].levelLimit].critDamage;
        max[4] = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].levelLimit].dodgeRate;



        for (int i = 0; i < 5; i++)
        {
            // Life and attack are shown as whole numbers; the three rates are fractions shown as
            // truncated percentages.
            if (i == 0 || i == 1)
            {
                textProsperity[i].text = ((int)before[i]).ToString();
                textProsperityAfter[i].text = string.Format("+{0}", (int)after[i] - (int)before[i]);
            }
            else if (i == 2 || i == 3 || i == 4)
            {
                textProsperity[i].text = string.Format("{0}%", (int)(before[i] * 100));
                // Each side is truncated before subtracting, e.g. before 0.25 and after 0.3 show
                // as 25% and +5%.
                textProsperityAfter[i].text = string.Format("+{0}%", (int)(after[i] * 100) - ((int)(before[i] * 100)));
            }

            // The gain text clears when the shown values match.
            if (i >= 2 ? (int)(after[i] * 100) - (int)(before[i] * 100) == 0 : (int)after[i] - (int)before[i] == 0)
            {
                // Because both values are truncated first, a real rise can still clear the text:
                // 0.25 to 0.255 gives 25 and 25, so no gain is shown.
                textProsperityAfter[i].text = string.Empty;
            }

            // Both bars are relative to the cap row: the first shows the current value and the
            // second shows the previewed value.
            picFill[i].fillAmount = before[i] / max[i];
            picFillAfter[i].fillAmount = after[i] / max[i];

            // Every star is first reset to its unlit state (child 1 on, child 0 off); the loop
            // below then lights the first stageI stars.
            star[i].GetChild(0).gameObject.SetActive(false);
            star[i].GetChild(1).gameObject.SetActive(true);
        }

        for (int i = 0; i < (int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].stageI; i++)
        {
            // The cap at 5 keeps the index within the five stars that the loop above touches.
            if (i == 5) break;
            star[i].GetChild(0).gameObject.SetActive(true);
            star[i].GetChild(1).gameObject.SetActive(false);
        }

        // The highlight plays only when the previous level's row has a crystal cost above 0. It
        // shows enlargeStar at stageI - 2 and turns the star at stageI - 1 off and on before
        // playing Light, so stageI must be at least 2 here.
        if (isInLevelUp && ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level - 1].costCrystal > 0)
        {
            enlargeStar[(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].stageI - 2].SetActive(true);
            star[(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].stageI - 1].gameObject.SetActive(false);
            star[(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].stageI - 1].gameObject.SetActive(true);
            star[(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].stageI - 1].GetComponent<Animator>().Play("Light");
        }
        // The cap test uses the same levelLimit comparison as the preview choice above.
        IfMax((int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level == ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].levelLimit);
        isInLevelUp = false;
    }

    /// <summary>
    /// The effect lines show while more levels remain and hide at the cap.
    /// </summary>
    void IfMax(bool isMax)
    {
        if (isMax)
        {
            foreach (var item in effectLine)
            {
                item.SetActive(false);
            }
        }
        else
        {
            foreach (var item in effectLine)
            {
                item.SetActive(true);
            }
        }
    }

    #endregion

    #region 寵物
    /// <summary>
    /// 更新寵物的成長值
    /// </summary>
    public void UpdataPetProsperity(int curSlectI)
    {
        float[] before = new float[5];
        float[] after = new float[5];
        float[] max = new float[5];

        before[0] = ConfigData.Instance().petConfigData[curSlectI][(int)DataManager.Instance._savePets[curSlectI].petLevel].life;
        before[1] = ConfigData.Instance().petConfigData[curSlectI][(int)DataManager.Instance._savePets[curSlectI].petLevel].atk;
        before[2] = ConfigData.Instance().petConfigData[curSlectI][(int)DataManager.Instance._savePets[curSlectI].petLevel].critRate;
        before[3] = ConfigData.Instance().petConfigData[curSlectI][(int)DataManager.Instance._savePets[curSlectI].petLevel].critDamage;
        before[4] = ConfigData.Instance().petConfigData[curSlectI][(int)DataManager.Instance._savePets[curSlectI].petLevel].petBasic;

        // Pets use a fixed cap of level 20 instead of a configured levelLimit. The max row is also
        // row 20, so each pet's config list needs at least 21 rows.
        if ((int)DataManager.Instance._savePets[curSlectI].petLevel == 20)
        {
            after[0] = ConfigData.Instance().petConfigData[curSlectI][(int)DataManager.Instance._savePets[curSlectI].petLevel].life;
            after[1] = ConfigData.Instance().petConfigData[curSlectI][(int)DataManager.Instance._savePets[curSlectI].petLevel].atk;
            after[2] = ConfigData.Instance().petConfigData[curSlectI][(int)DataManager.Instance._savePets[curSlectI].petLevel].critRate;
            after[3] = ConfigData.Instance().petConfigData[curSlectI][(int)DataManager.Instance._savePets[curSlectI].petLevel].critDamage;
            after[4] = ConfigData.Instance().petConfigData[curSlectI][(int)DataManager.Instance._savePets[curSlectI].petLevel].petBasic;
        }
        else
        {
            after[0] = ConfigData.Instance().petConfigData[curSlectI][(int)DataManager.Instance._savePets[curSlectI].petLevel + 1].life;
            after[1] = ConfigData.Instance().petConfigData[curSlectI][(int)DataManager.Instance._savePets[curSlectI].petLevel + 1].atk;
            after[2] = ConfigData.Instance().petConfigData[curSlectI][(int)DataManager.Instance._savePets[curSlectI].petLevel + 1].critRate;
            after[3] = ConfigData.Instance().petConfigData[curSlectI][(int)DataManager.Instance._savePets[curSlectI].petLevel + 1].critDamage;
            after[4] = ConfigData.Instance().petConfigData[curSlectI][(int)DataManager.Instance._savePets[curSlectI].petLevel + 1].petBasic;
        }

        max[0] = ConfigData.Instance().petConfigData[curSlectI][20].life;
        max[1] = ConfigData.Instance().petConfigData[curSlectI][20].atk;
        max[2] = ConfigData.Instance().petConfigData[curSlectI][20].critRate;
        max[3] = ConfigData.Instance().petConfigData[curSlectI][20].critDamage;
        max[4] = ConfigData.Instance().petConfigData[curSlectI][20].petBasic;

        for (int i = 0; i < 5; i++)
        {
            // Index 4 here is petBasic, shown as a whole number; only stats 2 and 3 are
            // percentages, whereas on the character panel index 4 is a rate.
            if (i == 0 || i == 1 || i == 4)
            {
                textProsperity[i].text = ((int)before[i]).ToString();
                textProsperityAfter[i].text = string.Format("+{0}", (int)after[i] - (int)before[i]);
            }
            else if (i == 2 || i == 3)
            {
                textProsperity[i].text = string.Format("{0}%", (int)(before[i] * 100));
                textProsperityAfter[i].text = string.Format("+{0}%", (int)(after[i] * 100) - (int)(before[i] * 100));
            }

            // The zero-gain test has to use the same scaling as the text above, which is why its
            // condition differs from the character version.
            if ((i == 2 || i == 3) ? (int)(after[i] * 100) - (int)(before[i] * 100) == 0 : (int)after[i] - (int)before[i] == 0)
            {
                textProsperityAfter[i].text = string.Empty;
            }

            picFill[i].fillAmount = before[i] / max[i];
            picFillAfter[i].fillAmount = after[i] / max[i];

            star[i].GetChild(0).gameObject.SetActive(false);
            star[i].GetChild(1).gameObject.SetActive(true);
        }

        for (int i = 0; i < (int)DataManager.Instance._savePets[curSlectI].petStageI; i++)
        {
            if (i == 5) break;
            star[i].GetChild(0).gameObject.SetActive(true);
            star[i].GetChild(1).gameObject.SetActive(false);
        }

        // The highlight plays when the level is divisible by 5, e.g. right after reaching level
        // 10. As with characters, petStageI must be at least 2 for the enlargeStar index.
        if (isInLevelUp && (int)DataManager.Instance._savePets[curSlectI].petLevel % 5 == 0)
        {
            enlargeStar[(int)DataManager.Instance._savePets[curSlectI].petStageI - 2].SetActive(true);
            star[(int)DataManager.Instance._savePets[curSlectI].petStageI - 1].gameObject.SetActive(false);
            star[(int)DataManager.Instance._savePets[curSlectI].petStageI - 1].gameObject.SetActive(true);
            star[(int)DataManager.Instance._savePets[curSlectI].petStageI - 1].GetComponent<Animator>().Play("Light");
        }

        // The effect lines hide once the pet reaches level 20.
        IfMax((int)DataManager.Instance._savePets[curSlectI].petLevel == 20);
        isInLevelUp = false;
    }
    #endregion

    /// <summary>
    /// Lights stars from beforeStageI up to, but not including, the current row's levelLimit
    /// divided by 10 with integer division; e.g. a limit of 50 with beforeStageI 3 animates stars 3
    /// and 4. beforeStageI must be at least 1 because enlargeStar[i - 1] is used. Each star is
    /// followed by a half-second wait on unscaled time, so the coroutine still advances when
    /// timeScale is 0. act is invoked after the last star.
    /// </summary>
    public IEnumerator MaxStar(int beforeStageI, Action act)
    {
        for (int i = beforeStageI; i < (ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].levelLimit / 10); i++)
        {
            star[i].GetChild(0).gameObject.SetActive(true);
            star[i].GetChild(1).gameObject.SetActive(false);
            enlargeStar[i - 1].SetActive(false);
            enlargeStar[i - 1].SetActive(true);
            star[i].gameObject.SetActive(false);
            star[i].gameObject.SetActive(true);
            star[i].GetComponent<Animator>().Play("Light");

            float endTime = Time.unscaledTime + 0.5f;
            while (Time.unscaledTime < endTime)
            {
                // If the shown character changes, this break ends only the current wait. The outer
                // loop keeps going, so the remaining stars light at once without waiting, and act
                // still runs.
                if (PanelAotemanUpdate.beforeAtmI != DataManager.Instance.curPlayerI) break;
                yield return null;
            }

        }

        act();
    }

    /// <summary>
    /// Always runs up to star 4, e.g. beforeStageI 2 animates stars 2, 3 and 4. Unlike MaxStar, it
    /// only switches enlargeStar on, and its waits cannot end early.
    /// </summary>
    public IEnumerator MaxPetStar(int beforeStageI, Action act)
    {
        for (int i = beforeStageI; i < (5); i++)
        {
            star[i].GetChild(0).gameObject.SetActive(true);
            star[i].GetChild(1).gameObject.SetActive(false);
            enlargeStar[i - 1].SetActive(true);
            star[i].gameObject.SetActive(false);
            star[i].gameObject.SetActive(true);
            star[i].GetComponent<Animator>().Play("Light");

            float endTime = Time.unscaledTime + 0.5f;
            while (Time.unscaledTime < endTime)
            {
                yield return null;
            }

        }

        act();
    }

    #region 聖物大廳力量增加
    public void UpdataHolyProsperity(int currentHolyIndex)
    {
        // Hallows have four stats, all fractional bonuses shown as percentages, and no stars are
        // touched.
        float[] before = new float[4];
        float[] after = new float[4];
        float[] max = new float[4];

        int curLv = (int)DataManager.Instance._saveHallows[currentHolyIndex].hallowLevel;
        HallowData curData = ConfigData.Instance().hallowConfigData[currentHolyIndex][curLv];
        before[0] = curData.lifeAddPercent;
        before[1] = curData.atkAddPercent;
        before[2] = curData.critRateAddPercent;
        before[3] = curData.critDamageAddPercent;

        // At levelLimit the preview equals the current values, so every gain text is cleared and
        // both bars match.
        if (curLv == curData.levelLimit)
        {
            after[0] = before[0];
            after[1] = before[1];
            after[2] = before[2];
            after[3] = before[3];
        }
        else
        {
            after[0] = ConfigData.Instance().hallowConfigData[currentHolyIndex][curLv + 1].lifeAddPercent;
            after[1] = ConfigData.Instance().hallowConfigData[currentHolyIndex][curLv + 1].atkAddPercent;
            after[2] = ConfigData.Instance().hallowConfigData[currentHolyIndex][curLv + 1].critRateAddPercent;
            after[3] = ConfigData.Instance().hallowConfigData[currentHolyIndex][curLv + 1].critDamageAddPercent;
        }

      
        // Both bars are scaled by the bonuses in the cap row, whose index is the levelLimit read
        // from the current level's row.
        max[0] = ConfigData.Instance().hallowConfigData[currentHolyIndex][curData.levelLimit].lifeAddPercent;
        max[1] = ConfigData.Instance().hallowConfigData[currentHolyIndex][curData.levelLimit].atkAddPercent;
        max[2] = ConfigData.Instance().hallowConfigData[currentHolyIndex][curData.levelLimit].critRateAddPercent;
        max[3] = ConfigData.Instance().hallowConfigData[currentHolyIndex][curData.levelLimit].critDamageAddPercent;

        for (int i = 0; i < 4; i++)
        {
            textProsperity[i].text = string.Format("{0}%", (int)(before[i] * 100));
            textProsperityAfter[i].text = string.Format("+{0}%", (int)(after[i] * 100) - (int)(before[i] * 100));

            // Uses the same truncated comparison as the other panels: two values that truncate to
            // the same whole percent show no gain text.
            if ((int)(after[i] * 100) - (int)(before[i] * 100) == 0)
            {
                textProsperityAfter[i].text = string.Empty;
            }

            picFill[i].fillAmount = before[i] / max[i];
            picFillAfter[i].fillAmount = after[i] / max[i];

        }

        // Unlike the character and pet versions, this method leaves isInLevelUp unchanged.
        IfMax(curLv == curData.levelLimit);

    }
    #endregion
}
