/*
 * Drives a stacked boss health bar for a QTE view: OnEnable copies the monster's health state from
 * mbb, and GetHurt or AddBlood then move it. Health above firstBarHp is split into 1000-point
 * layers, except that the layer whose number equals lastBarNum holds lastBarHp, and barNum counts
 * layers including the first. imgTop shows the current layer at once. On damage imgMiddle trails
 * it down through SlowReduceBlood; on a heal imgMiddle jumps ahead while SlowAddBlood raises
 * imgTop, and imgButtom takes the color of the layer beneath. Each call also redraws the layer
 * count, and positive hits add to a hit counter and show a scaled damage number.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class QteMonsterBloodBar : MonoBehaviour
{
    public GamePanel gamePanel;
    public MonsterBloodBar mbb;

    public Image imgButtom;
    public Image imgMiddle;
    public Image imgTop;
    public Image[] imgBloodNum;
    public Sprite[] spBlood;

    public Image imgHead;

    /// <summary>
    /// Total remaining health; each call computes its fills from the value before the hit and
    /// subtracts only at the end.
    /// </summary>
    private float monsterHp;
    private int barNum;
    private int lastBarNum;
    private float firstBarHp;
    private float lastBarHp;
    private bool isOutBlood;
    EnemyType enemyType;

    /// <summary>
    /// Hits counted since the last activation, capped at 999 for display.
    /// </summary>
    private int hitTime;
    public GameObject objHitNum;
    public Image[] imgNum;
    public Sprite[] spNum;

    private void OnEnable()
    {
        hitTime = 0;

        // Copies the shared health state, so this bar resumes from where mbb stands instead of a
        // fresh monster.
        mbb.GetBlood(out monsterHp, out barNum, out lastBarNum, out firstBarHp, out lastBarHp, out isOutBlood, out enemyType);
        // Image clamps fillAmount to 0–1, so with several layers this starts full; GetHurt(0)
        // below then sets the real layer fill without counting a hit.
        imgTop.fillAmount = monsterHp / firstBarHp;
        imgMiddle.fillAmount = imgTop.fillAmount;
        GetHurt(0);

        // Enemy types not listed keep whatever head sprite was set before.
        switch (enemyType)
        {
            case EnemyType.QiJieLa:
                imgHead.sprite = gamePanel.spMonst[0];
                break;

            case EnemyType.GeErZanBoss:
                imgHead.sprite = gamePanel.spMonst[1];
                break;

            case EnemyType.BeiLiYa:
                imgHead.sprite = gamePanel.spMonst[2];
                break;

            case EnemyType.BaErTang:
                imgHead.sprite = gamePanel.spMonst[3];
                break;

            case EnemyType.DiSiMeng:
                imgHead.sprite = gamePanel.spMonst[4];
                break;

            case EnemyType.GuiLianGuiBoss:
                imgHead.sprite = gamePanel.spMonst[5];
                break;

            case EnemyType.LandCloseEnemyBoss:
                imgHead.sprite = gamePanel.spMonst[6];
                break;
        }
    }

    /// <summary>
    /// Negative values are forwarded to AddBlood and zero only redraws; positive values count as a
    /// hit, where FixHurt changes only the displayed number and never the health.
    /// </summary>
    public void GetHurt(float hurt)
    {
        // 回血
        if (hurt < 0)
        {
            AddBlood(hurt);
            return;
        }

        // hurt伤害，是否伤血条
        if (hurt > 0)
        {
            hitTime++;
            gamePanel.damage.SetNum(FixHurt(hurt));
            UpdateCritTime();
        }

        float tempLastBarHp;
        tempLastBarHp = 1000;
        // A layer boundary is crossed when the ceiling count of 1000-point layers above firstBarHp
        // drops. Example: firstBarHp 500, monsterHp 2700, hurt 300 gives ceil(2.2)=3 before and
        // ceil(1.9)=2 after, so barNum becomes 3 and imgTop fills to 900/1000 = 0.9.
        if (barNum > 1 && ((int)System.Math.Ceiling((monsterHp - firstBarHp) / 1000)) > ((int)System.Math.Ceiling((monsterHp - firstBarHp - hurt) / 1000)))
        {
            isOutBlood = true;
            barNum = ((int)System.Math.Ceiling((monsterHp - firstBarHp - hurt) / 1000)) + 1;
            // Damage that reaches into the first layer leaves a negative remainder, so the count
            // falls back to 1 and the fill is taken against firstBarHp.
            if (((int)(monsterHp - firstBarHp - hurt)) < 0)
            {
                barNum = 1;
            }
            DisplayBar();
            // The new top layer starts full on both images so SlowReduceBlood can drain imgMiddle
            // from 1 down to the new fill.
            imgButtom.fillAmount = 1;
            imgMiddle.fillAmount = 1;
            // Only the layer numbered lastBarNum has a size other than 1000.
            tempLastBarHp = barNum == lastBarNum ? lastBarHp : 1000;

            // Unity will not start a coroutine on an inactive object, so the trailing animation is
            // skipped while hidden.
            if (gameObject.activeInHierarchy)
            {
                StartCoroutine(SlowReduceBlood(barNum == 1 ? (monsterHp - hurt) / firstBarHp : ((monsterHp - firstBarHp - hurt) % 1000) / tempLastBarHp));
            }

            if (((monsterHp - firstBarHp - hurt) % 1000) == 0)
            {
                print(0);
            }
            imgTop.fillAmount = barNum == 1 ? (monsterHp - hurt) / firstBarHp : ((monsterHp - firstBarHp - hurt) % 1000) / tempLastBarHp;

        }
        else
        {
            // Inside the first layer imgMiddle keeps the old fill and then drains toward the new
            // one.
            if (barNum == 1)
            {
                imgMiddle.fillAmount = imgTop.fillAmount;
                imgTop.fillAmount = (monsterHp - hurt) / firstBarHp;

                if (gameObject.activeInHierarchy)
                {
                    StartCoroutine(SlowReduceBlood((monsterHp - hurt) / firstBarHp));
                }
                DisplayBar();
            }
            else
            {
                imgButtom.fillAmount = 1;
                tempLastBarHp = barNum == lastBarNum ? lastBarHp : 1000;

                if (gameObject.activeInHierarchy)
                {
                    StartCoroutine(SlowReduceBlood(((monsterHp - hurt - firstBarHp) % 1000) / tempLastBarHp));
                }

                imgTop.fillAmount = ((monsterHp - hurt - firstBarHp) % 1000) / tempLastBarHp;
                // An exact multiple of 1000 leaves a remainder of 0 but means the layer is full,
                // e.g. 2000 above firstBarHp shows two full layers.
                if (((monsterHp - hurt - firstBarHp) % 1000) == 0)
                {
                    imgTop.fillAmount = 1;
                }
            }
        }
        DisplayBar();

        monsterHp -= hurt;
        UpdateBloodNum(barNum);

    }

    /// <summary>
    /// Expects a negative hurt, so monsterHp - hurt is the healed health and the final subtraction
    /// raises monsterHp.
    /// </summary>
    public void AddBlood(float hurt)
    {
        float tempLastBarHp;
        tempLastBarHp = 1000;
        // A new layer is reached when the ceiling count grows, e.g. firstBarHp 500, monsterHp
        // 1400, hurt -200: ceil(0.9)=1 becomes ceil(1.1)=2, so barNum is 3 and imgTop restarts
        // from 0 toward 100/1000.
        if (((int)System.Math.Ceiling((monsterHp - firstBarHp) / 1000)) < ((int)System.Math.Ceiling((monsterHp - firstBarHp - hurt) / 1000)))
        {
            isOutBlood = true;
            barNum = ((int)System.Math.Ceiling((monsterHp - firstBarHp - hurt) / 1000)) + 1;
            DisplayBar();
            imgButtom.fillAmount = 1;
            imgTop.fillAmount = 0;
            tempLastBarHp = barNum == lastBarNum ? lastBarHp : 1000;

            if (gameObject.activeInHierarchy)
            {
                StartCoroutine(SlowAddBlood(barNum == 1 ? (monsterHp - hurt) / firstBarHp : ((monsterHp - firstBarHp - hurt) % 1000) / tempLastBarHp));
            }
            if (((monsterHp - firstBarHp - hurt) % 1000) == 0)
            {
                print(0);
            }
            imgMiddle.fillAmount = ((monsterHp - firstBarHp - hurt) % 1000) / tempLastBarHp;

        }
        else
        {
            if (barNum == 1)
            {
                imgTop.fillAmount = imgTop.fillAmount;
                imgMiddle.fillAmount = (monsterHp - hurt) / firstBarHp;

                if (gameObject.activeInHierarchy)
                {
                    StartCoroutine(SlowAddBlood((monsterHp - hurt) / firstBarHp));
                }
            }
            else
            {
                imgButtom.fillAmount = 1;
                // imgTop keeps the previous fill and climbs from there while imgMiddle already
                // shows the target.
                imgTop.fillAmount = imgMiddle.fillAmount;

                tempLastBarHp = barNum == lastBarNum ? lastBarHp : 1000;

                if (gameObject.activeInHierarchy)
                {
                    StartCoroutine(SlowAddBlood(((monsterHp - hurt - firstBarHp) % 1000) / tempLastBarHp));
                }

                imgMiddle.fillAmount = ((monsterHp - hurt - firstBarHp) % 1000) / tempLastBarHp;
                if (((monsterHp - hurt - firstBarHp) % 1000) == 0)
                {
                    imgMiddle.fillAmount = 1;
                }
            }
        }
        DisplayBar();

        monsterHp -= hurt;
        UpdateBloodNum(barNum);
    }

    /// <summary>
    /// Raises imgTop by deltaTime/5 per frame, about 5 seconds for a full layer, then snaps exactly
    /// to end.
    /// </summary>
    IEnumerator SlowAddBlood(float end)
    {
        imgTop.gameObject.SetActive(true);
        while (imgTop.fillAmount < end)
        {
            imgTop.fillAmount += Time.deltaTime / 5;
            yield return null;
        }
        imgTop.fillAmount = end;
    }

    /// <summary>
    /// Colors repeat every four layers, and the bottom image always takes the top color of the
    /// layer below, e.g. barNum 5 (5 % 4 = 1) shows color[1] over color[4], which is barNum 4's top
    /// color.
    /// </summary>
    public void DisplayBar()
    {
        // With one layer left nothing lies beneath, so the bottom image is hidden.
        if (barNum <= 1)
        {
            imgButtom.gameObject.SetActive(false);
            imgTop.color = gamePanel.color[1];
            imgMiddle.color = gamePanel.color[1];
            return;
        }
        imgButtom.gameObject.SetActive(true);
        switch (barNum % 4)
        {
            case 2:
                imgButtom.color = gamePanel.color[1];
                imgTop.color = gamePanel.color[2];
                imgMiddle.color = gamePanel.color[2];
                break;
            case 3:
                imgButtom.color = gamePanel.color[2];
                imgTop.color = gamePanel.color[3];
                imgMiddle.color = gamePanel.color[3];
                break;
            case 0:
                imgButtom.color = gamePanel.color[3];
                imgTop.color = gamePanel.color[4];
                imgMiddle.color = gamePanel.color[4];
                break;
            case 1:
                imgButtom.color = gamePanel.color[4];
                imgTop.color = gamePanel.color[1];
                imgMiddle.color = gamePanel.color[1];
                break;
        }
    }

    /// <summary>
    /// Lowers imgMiddle by deltaTime/25 per frame, about 25 seconds for a full layer, then snaps
    /// exactly to end.
    /// </summary>
    IEnumerator SlowReduceBlood(float end)
    {
        imgMiddle.gameObject.SetActive(true);
        while (imgMiddle.fillAmount > end)
        {
            imgMiddle.fillAmount -= Time.deltaTime / 25;
            yield return null;
        }
        imgMiddle.fillAmount = end;
    }

    /// <summary>
    /// Shows the clamped layer count as up to two digits, ones digit in imgBloodNum[0]; e.g. 23
    /// gives floor(log10 23)+1 = 2 digits, 3 then 2.
    /// </summary>
    private void UpdateBloodNum(int bloodNum)
    {
        if (bloodNum > 99)
        {
            bloodNum = 99;
        }
        else if (bloodNum < 0)
        {
            bloodNum = 0;
        }
        for (int i = 0; i < 2; i++)
        {
            imgBloodNum[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < (int)Mathf.Log10(bloodNum) + 1; i++)
        {
            imgBloodNum[i].gameObject.SetActive(true);
            imgBloodNum[i].overrideSprite = spBlood[bloodNum / (int)Mathf.Pow(10, i) % 10];
        }
    }

    private void UpdateCritTime()
    {
        if (hitTime > 999)
        {
            hitTime = 999;
        }
        for (int i = 0; i < imgNum.Length; i++)
        {
            imgNum[i].gameObject.SetActive(false);
        }
        if (hitTime > 0)
        {
            // Turning objHitNum off and on again makes its components receive OnDisable and
            // OnEnable on every hit.
            objHitNum.gameObject.SetActive(false);
            objHitNum.gameObject.SetActive(true);
        }
        // Digits are written from the right: for 125 there are three, the 5 goes to imgNum[2] and
        // the 1 to imgNum[0].
        for (int i = 0; i < (int)Mathf.Log10(hitTime) + 1; i++)
        {
            imgNum[(int)Mathf.Log10(hitTime) - i].gameObject.SetActive(true);
            imgNum[(int)Mathf.Log10(hitTime) - i].overrideSprite = spNum[hitTime / (int)Mathf.Pow(10, i) % 10];
        }
    }

    /// <summary>
    /// Maps raw damage to a larger random display number; integer Random.Range excludes 200, so the
    /// base is 100–199. Example: hurt 30 gives 100–199 + 120 + 100 = 320–419.
    /// </summary>
    private int FixHurt(float hurt)
    {
        if (hurt < 10)
        {
            return Random.Range(100, 200) + (int)hurt * 10;
        }
        if (hurt < 50)
        {
            return Random.Range(100, 200) + (int)hurt * 4 + 100;
        }
        if (hurt < 100)
        {
            return Random.Range(100, 200) + (int)hurt * 2 + 200;
        }
        if (hurt < 500)
        {
            return Random.Range(100, 200) + (int)(hurt) + 500;
        }

        // At 500 and above the offset is 400, not the 500 of the tier below.
        return Random.Range(100, 200) + (int)(hurt) + 400;
    }
}
