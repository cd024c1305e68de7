/*
 * Draws a boss health bar split into stacked bars of about 1000 HP. imgTop holds the current bar's
 * fill, imgMiddle shows the part being lost or gained and slides toward the target in a coroutine,
 * and imgButtom shows the next bar's color underneath. Init splits the HP into bars and must run
 * before GetHurt or AddBlood. GetHurt sends negative damage to AddBlood, and both compare bar
 * counts before and after the change to detect a crossed boundary. The digit images show the bar
 * count, and GetBlood exposes the whole state.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MonsterBloodBar : MonoBehaviour
{
    public GamePanel gamePanel;
    public QteMonsterBloodBar qmbb;

    public Image imgButtom;
    public Image imgMiddle;
    public Image imgTop;

    public Image[] imgBloodNum;
    public Sprite[] spBlood;

    float monsterHp; //怪物的HP
    int barNum;      //血条条数
    int lastBarNum;  //最后的一条血条条数
    float firstBarHp;//第一条血条的血量
    float lastBarHp; //最后一条血量
    bool isOutBlood; //掉血处于动画状态
    EnemyType enemyType; //怪物类型

    private void Start()
    {
        isOutBlood = false;
    }

    /// <summary>
    /// 初始血条的信息
    /// </summary>
    /// <param name="monsterHp"></param>
    public void Init(float monsterHp,EnemyType enemyType)
    {
        imgButtom.gameObject.SetActive(true);
        imgMiddle.gameObject.SetActive(true);
        imgTop.gameObject.SetActive(true);

        this.monsterHp = monsterHp; //怪兽的血量
        this.enemyType = enemyType;
        // Bar 1 (firstBarHp) empties last and the top bar (lastBarHp) empties first. A remainder
        // over 333 becomes its own top bar, and a smaller one is folded into bar 1: 2500 HP gives
        // 3 bars of 1000, 1000 and 500, while 2200 gives 2 bars of 1200 and 1000.
        barNum = (int)monsterHp / 1000;  //一共的血条
                                         //看还剩余的血量是多少
        if (monsterHp%1000 >333)
        {
            firstBarHp = 1000;
            lastBarHp = monsterHp % 1000f;
            barNum++;
        }
        else
        {
            firstBarHp = (monsterHp % 1000f) + 1000;
            lastBarHp = 1000f;
        }

        // Enemy types not listed keep the current portrait sprite.
        switch(enemyType)
        {
            case EnemyType.QiJieLa:
                gamePanel.imgMonst.sprite = gamePanel.spMonst[0];
                break;
            case EnemyType.GeErZanBoss:
                gamePanel.imgMonst.sprite = gamePanel.spMonst[1];
                break;
            case EnemyType.BeiLiYa:
                gamePanel.imgMonst.sprite = gamePanel.spMonst[2];
                break;
            case EnemyType.BaErTang:
                gamePanel.imgMonst.sprite = gamePanel.spMonst[3];
                break;
            case EnemyType.DiSiMeng:
                gamePanel.imgMonst.sprite = gamePanel.spMonst[4];
                break;
            case EnemyType.GuiLianGui:
                gamePanel.imgMonst.sprite = gamePanel.spMonst[5];
                break;
            case EnemyType.LandCloseEnemyBoss:
                gamePanel.imgMonst.sprite = gamePanel.spMonst[6];
                break;

        }

        // lastBarNum keeps the starting count so only the topmost bar uses lastBarHp as its
        // capacity; GetHurt(0) then draws the initial fills without changing HP.
        lastBarNum = barNum;
        DisplayBar();
        GetHurt(0);
    }

    /// <summary>
    /// 掉血
    /// </summary>
    /// <param name="hurt"></param>
    public void GetHurt(float hurt)
    {
        // The QTE bar receives every value, heals included, whenever it is active.
        if (qmbb.gameObject.activeInHierarchy)
        {
            qmbb.GetHurt(hurt);
        }

        if (hurt < 0)
        {
            //加血
            AddBlood(hurt);
            return;
        }
        float barNumHp = 1000f;   //每条血条默认的总血量

        // The ceiling of (HP above bar 1)/1000 counts the bars above bar 1 that still hold HP, and
        // a change means a boundary was crossed. With 2500 HP and firstBarHp 1000, that is 1500,
        // ceiling 2, so barNum is 3. A hit of 600 leaves 900, ceiling 1, so barNum becomes 2 and
        // imgTop is 900 % 1000 / 1000 = 0.9.
        if (barNum>1 && System.Math.Ceiling((monsterHp - firstBarHp) / 1000f) != System.Math.Ceiling((monsterHp - firstBarHp-hurt) / 1000f))
        {
            isOutBlood = true;
            barNum = (int)(System.Math.Ceiling((monsterHp - firstBarHp-hurt) / 1000f))+1;
            // Damage that reaches into bar 1 clamps the count to 1.
            if((int)(monsterHp - firstBarHp - hurt)<0)
            {
                barNum = 1;
            }
            DisplayBar();
            imgButtom.fillAmount = 1f;
            imgMiddle.fillAmount = 1f;

            barNumHp = barNum == lastBarNum ? lastBarHp : 1000f;

            if (gameObject.activeInHierarchy)
                StartCoroutine(SlowReduceBlood(barNum == 1 ? ((float)(monsterHp - hurt)) / firstBarHp : (monsterHp - firstBarHp - hurt) % 1000f / barNumHp));
            
            if ((monsterHp - firstBarHp - hurt) % 1000f==0)
                print(0);
            imgTop.fillAmount = barNum == 1 ? ((float)(monsterHp - hurt)) / firstBarHp : (monsterHp - firstBarHp - hurt) % 1000f / barNumHp;
        }
        else if(barNum == 1)
        {
            // Within bar 1, the old top fill moves to imgMiddle, which then drains to the new
            // fraction so the lost chunk stays visible briefly.
            imgMiddle.fillAmount = imgTop.fillAmount;
            imgTop.fillAmount = ((float)(monsterHp - hurt)) / firstBarHp; 
            if (gameObject.activeInHierarchy)
                StartCoroutine(SlowReduceBlood(((float)(monsterHp - hurt)) / firstBarHp));
            DisplayBar();
        }
        else
        {
            imgButtom.fillAmount = 1f;
            imgMiddle.fillAmount = imgTop.fillAmount;

            barNumHp = barNum == lastBarNum ? lastBarHp : 1000f;

            if (gameObject.activeInHierarchy)
            StartCoroutine(SlowReduceBlood((monsterHp - hurt - firstBarHp) % 1000f / barNumHp));

            imgTop.fillAmount = (monsterHp - hurt - firstBarHp) % 1000f / barNumHp;
            // An exact multiple of 1000 leaves remainder 0 although that bar is full, so the fill
            // is forced to 1.
            if((monsterHp - hurt - firstBarHp) % 1000f == 0)
            {
                imgTop.fillAmount = 1;
            }
        }
        // HP is lowered only after the fills are drawn, because each fraction above is computed
        // from the old value minus hurt.
        monsterHp -= hurt;

        // The digits show the number of bars left, not the HP.
        UpdateBloodNum(barNum);
    }

    /// <summary>
    /// 加血
    /// </summary>
    /// <param name="hurt"></param>
    public void AddBlood(float hurt)
    {
        float barNumHp = 1000f;   //每条血条默认的总血量

        // Heals arrive with hurt negative, so monsterHp - hurt grows. The roles swap from GetHurt:
        // imgMiddle jumps to the new fraction and imgTop rises to it through SlowAddBlood. A
        // higher ceiling count means a new bar was reached, so imgTop restarts from 0.
        if (System.Math.Ceiling((monsterHp - firstBarHp) / 1000f) < System.Math.Ceiling((monsterHp - firstBarHp - hurt) / 1000f))
        {
            isOutBlood = true;
            barNum = (int)(System.Math.Ceiling((monsterHp - firstBarHp - hurt) / 1000f))+1;
            DisplayBar();
            imgButtom.fillAmount = 1f;
            imgTop.fillAmount = 0f;
            barNumHp = barNum == lastBarNum ? lastBarHp : 1000f;

            if (gameObject.activeInHierarchy)
                StartCoroutine(SlowAddBlood(barNum == 1 ? ((float)(monsterHp - hurt)) / firstBarHp : (monsterHp - firstBarHp - hurt) % 1000f / barNumHp));

            if ((monsterHp - firstBarHp - hurt) % 1000f == 0)
                print(0);
            imgMiddle.fillAmount = (monsterHp - firstBarHp - hurt) % 1000f / barNumHp;
        }
        else if (barNum == 1)
        {
            imgTop.fillAmount = imgTop.fillAmount;
            imgMiddle.fillAmount = ((float)(monsterHp - hurt)) / firstBarHp;
            if (gameObject.activeInHierarchy)
                StartCoroutine(SlowAddBlood(((float)(monsterHp - hurt)) / firstBarHp));
            DisplayBar();
        }
        else
        {
            imgButtom.fillAmount = 1f;
            imgTop.fillAmount = imgMiddle.fillAmount;

            barNumHp = barNum == lastBarNum ? lastBarHp : 1000f;

            if (gameObject.activeInHierarchy)
                StartCoroutine(SlowAddBlood((monsterHp - hurt - firstBarHp) % 1000f / barNumHp));

            imgMiddle.fillAmount = (monsterHp - hurt - firstBarHp) % 1000f / barNumHp;
            if ((monsterHp - hurt - firstBarHp) % 1000f == 0)
            {
                imgMiddle.fillAmount = 1;
            }
        }

        monsterHp -= hurt;

        UpdateBloodNum(barNum);
    }


    


    /// <summary>
    /// 血块的显示
    /// </summary>
    public void DisplayBar()
    {
        // Colors cycle with period 4 through gamePanel.color[1..4], and imgButtom takes the color
        // of the bar below: barNum 5 gives a top of color[1] over a bottom of color[4], the color
        // bar 4 uses.
        if (barNum <= 1)
        {
            imgButtom.gameObject.SetActive(false);
            imgTop.color = gamePanel.color[1];
            imgMiddle.color = gamePanel.color[1];
        }
        else
        {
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
    }

    //慢慢减少血量
    IEnumerator SlowReduceBlood(float end)
    {
        imgMiddle.gameObject.SetActive(true);
        // Drains a third of the full width per second, then snaps to end to remove the last
        // frame's overshoot.
        while (imgMiddle.fillAmount > end)
        {
            imgMiddle.fillAmount -= Time.deltaTime / 3;
            yield return null;
        }
        imgMiddle.fillAmount = end;
    }

    //慢慢加血
    IEnumerator SlowAddBlood(float end)
    {
        imgTop.gameObject.SetActive(true);
        while (imgTop.fillAmount < end)
        {
            imgTop.fillAmount += Time.deltaTime / 3;
            yield return null;
        }
        imgTop.fillAmount = end;
    }


    /// <summary>
    /// 血量的数字显示
    /// </summary>
    /// <param name="bloodNum"></param>
    void UpdateBloodNum(int bloodNum)
    {
        // Clamped to three digits with leading zeros hidden, and 0 hides all three: 12 shows only
        // the tens digit 1 and the units digit 2.
        if(bloodNum > 999)
        {
            bloodNum = 999;
        }
        else if(bloodNum < 0)
        {
            bloodNum = 0;
        }
        int hundreds = bloodNum / 100;
        int Ten = bloodNum % 100 / 10;
        int primary = bloodNum % 100 % 10;

        imgBloodNum[0].gameObject.SetActive((hundreds>0)); //百位数
        imgBloodNum[0].overrideSprite = spBlood[hundreds];

        imgBloodNum[1].gameObject.SetActive(hundreds>0||Ten>0);//十位数
        imgBloodNum[1].overrideSprite = spBlood[Ten];

        imgBloodNum[2].gameObject.SetActive(hundreds > 0 || Ten > 0 || primary>0);//个位数
        imgBloodNum[2].overrideSprite = spBlood[primary];
    }

    /// <summary>
    /// 获得当前：怪物的HP ，血条条数 ，最后的血条条数，
    /// </summary>
    /// <param name="monsterHp"></param>
    public void GetBlood(out float monsterHp,out int barNum, out int lastBarNum, out float firstBarHp,out float lastBarHp,out bool isOutBlood,out EnemyType enemyType)
    {
        // Returns a snapshot of every field that Init and the hurt methods maintain.
        monsterHp = this.monsterHp;
        barNum = this.barNum;
        lastBarNum = this.lastBarNum;
        firstBarHp = this.firstBarHp;
        lastBarHp = this.lastBarHp;
        isOutBlood = this.isOutBlood;
        enemyType = this.enemyType;
    }
}
