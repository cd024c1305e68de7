/*
 * Drives the hero upgrade panel: it shows the selected hero's name, level, upgrade cost and
 * level-up button, and animates a six-digit power readout built from digit sprites. OnEnable
 * resets the readout to the stored power, delays the detail refresh by 0.7 s, and pushes a back
 * action that OnDisable pops again. Changing hero or level goes through SwitchPower, which reads
 * the new power from DataManager and starts ChangingPower to count the shown value toward it frame
 * by frame. UpdateDisplay reads the config row indexed by hero and saved level, so it has to run
 * after either of those changes.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;

public class PanelAotemanUpdate : MonoBehaviour
{
    public PanelSelectAoteman panelSelectAoteman;
    public Prosperity prosperity;
    public Button btnLevelUp;
    public Text textName;
    public Text textLevel;
    public Transform tfAotemanUpdateCost;//等级提升消耗
    public GameObject updateContent;

    public GameObject gObjFight;
    public GameObject objUpPower;
    public GameObject objDownPower;
    public Image[] imgFightNum;
    bool isDisplayGrade = false;//等级

    int powerNum = 0;//当前战斗力
    int powerNumNow = 0;//改变中战斗力
    int powerBefore = 0;//切换前战斗力
    [NonSerialized]
    public static int beforeAtmI = 0;

    /// <summary>
    /// Unscaled time of the last accepted level-up click, used to throttle further clicks.
    /// </summary>
    float saveTime = 0;
    Coroutine powerRoutine;
    public GameObject gObjCoin;
    public GameObject gObjCrystal;
    public GameObject gObjDiamond;
    public Text textCoin;
    public Text textCryStal;
    public Text textDiamond;
    public Text textLevelUp;
    public GameObject objRedPoint;
    void OnEnable()
    {
        StartCoroutine(DisplayProsperity());

        DataManager.Instance.GetPower();
        // The readout starts at the stored value with no animation, so the target, shown and
        // previous values all match.
        powerNum = DataManager.fighterPower[DataManager.Instance.curPlayerI];
        powerNumNow = powerNum;
        powerBefore = powerNum;
        gObjFight.SetActive(true);
        Tool.SetCoroutine(this, () => { gObjFight.SetActive(false); }, 1.7f);
        UpdatePower();

        // Pushes a back handler; OnDisable removes the last entry, and its count check keeps
        // RemoveAt from running on an empty list.
        UIManager.Instance.PanelAction.Add(() =>
        {
            panelSelectAoteman.OnClickBack();
        });
    }

    void OnDisable()
    {
        if (UIManager.Instance.PanelAction.Count >= 1)
        {
            UIManager.Instance.PanelAction.RemoveAt(UIManager.Instance.PanelAction.Count - 1);
        }
    }
    IEnumerator DisplayProsperity()
    {
        // Hides the details for 0.7 s, then shows them and fills them in through UpdateDisplay.
        updateContent.SetActive(false);
        yield return new WaitForSeconds(0.7f);
        updateContent.SetActive(true);

        UpdateDisplay();
    }

    void Start()
    {
        DataManager.Instance.GetPower();
    }

    public void OnClickBefore()
    {
        SwitchPower();
        UpdateDisplay();
    }

    public void OnClickNext()
    {
        SwitchPower();
        UpdateDisplay();
    }
    
    public void OnClickLevelUp()
    {
        // Ignores clicks within 0.7 s of the last accepted one; saveTime changes only when a click
        // passes, so rejected taps do not extend the wait.
        if (Time.unscaledTime - saveTime < 0.7f) return;
        SoundManager.self.SetPlaySpeakAC(SoundManager.self.upgrade);
        saveTime = Time.unscaledTime;
        prosperity.isInLevelUp = true;
        LevelUp(1);
    }

    void LevelUp(int i)
    {
        panelSelectAoteman.RoleLevelUp(i);
    }

    public void UpdateDisplay()
    {
        // Costs and labels come from the config row for the selected hero at its saved level.
        Hero_Data heroData = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI]
            [(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level];

        // Crystal cost takes priority over diamond, with coin as the fallback: a row with
        // costCrystal 5 and costDaimond 10 shows only the crystal cost and the UpStage label.
        if(heroData.costCrystal>0)
        {
            gObjCoin.SetActive(false);
            gObjCrystal.SetActive(true);
            gObjDiamond.SetActive(false);
            textLevelUp.text = LocalizationManager.GetInstance.GetValue("UpStage");
        }
        else if(heroData.costDaimond>0)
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

        // The red point shows only when every held amount covers its matching cost; a zero cost is
        // always covered.
        objRedPoint.SetActive(Payment.Instance.GetItem(ItemIdEnum.AoTeShuiJing) >= heroData.costCrystal
            && Payment.Instance.GetItem(ItemIdEnum.ZuanShi) >= heroData.costDaimond
            && Payment.Instance.GetItem(ItemIdEnum.JinBi) >= heroData.costCoin);

        textCryStal.text = heroData.costCrystal.ToString();
        if (heroData.costCoin<=0)
        {
            textCoin.text = LocalizationManager.GetInstance.GetValue("UpFree");

        }
        else
        {
            textCoin.text = heroData.costCoin.ToString();
        }

        textDiamond.text = heroData.costDaimond.ToString();
        DataManager.Instance.GetPower();
        textName.text = string.Format("{0}",
            ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].name);
        textLevel.text = string.Format("{0}:{1}", LocalizationManager.GetInstance.GetValue("Level"), (int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level);

        prosperity.UpdataProsperity();
        //等级达到上限  隐藏按钮
        btnLevelUp.gameObject.SetActive(!(DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level
            == ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].levelLimit));
        SelectManager.self.UpdateWeapon();
    }

    public void SwitchPower()
    {
        // Stops any running count so two animations never change powerNumNow at once; the shown
        // value then jumps to the old target before counting toward the new one.
        if (powerRoutine != null)
            StopCoroutine(powerRoutine);
        powerNumNow = powerNum;

        powerBefore = powerNum;
        DataManager.Instance.GetPower();
        powerNum = DataManager.fighterPower[DataManager.Instance.curPlayerI];

        // The animation starts only when the power actually changed.
        if (powerNum != powerNumNow)
            powerRoutine = StartCoroutine(ChangingPower());
    }

    IEnumerator ChangingPower()
    {
        if (powerNum > powerNumNow)
        {
            objUpPower.SetActive(true);
            objDownPower.SetActive(false);
        }
        else if (powerNum < powerNumNow)
        {
            objUpPower.SetActive(false);
            objDownPower.SetActive(true);
        }
        gObjFight.SetActive(true);
        Tool.SetCoroutine(this, () => { gObjFight.SetActive(false); }, 1.7f);
        // The step spreads the gap over about 0.7 s at the current frame time: a gap of 700 with
        // deltaTime 0.02 gives 700 / 35 = 20 per frame.
        int add = (int)((powerNum - powerNumNow) / (0.7f / Time.deltaTime));
        // Steps of magnitude 2 or less become 3 in the gap's direction, so a gap of 50 (step 1)
        // still counts quickly.
        if (add <= 2 && add >= -2)
        {
            add = powerNum - powerNumNow > 0 ? 3 : -3;
        }

        while (powerNumNow != powerNum)
        {
            // A negative product means the next step would pass the target; the step is then cut
            // to the exact remainder, e.g. target 1000, shown 998, step 3 becomes 2 and the loop
            // ends.
            if ((powerNum - powerNumNow) * (powerNum - (add + powerNumNow)) < 0)
            {
                add = powerNum - powerNumNow;
            }
            powerNumNow += add;
            UpdatePower();
            yield return null;
        }
    }

    void UpdatePower()
    {
        // Clamps to 0..999999 so the value never needs more than the six digit images.
        if (powerNumNow > 999999)
        {
            powerNumNow = 999999;
        }
        else if (powerNumNow < 0)
        {
            powerNumNow = 0;
        }
        
        for (int i = 0; i < 6; i++)
        {
            imgFightNum[i].gameObject.SetActive(false);
        }
        // The digit count is floor(log10) + 1 and image i shows the i-th digit from the right:
        // 4071 gives four images showing 1, 7, 0, 4.
        for (int i = 0; i < (int)Mathf.Log10(powerNumNow) + 1; i++)
        {
            imgFightNum[i].gameObject.SetActive(true);
            imgFightNum[i].overrideSprite = panelSelectAoteman.spriteNum[powerNumNow / (int)Mathf.Pow(10, i) % 10];
        }

    }
}
