/*
 * Runs the seven-day login reward. GameManager holds the claimed count (saveGetLoginRewardNum),
 * the day of year of the last claim and curRewardDayNum, and UpdateDisplay turns these into
 * greyed, ticked and highlighted day slots plus the receive button state. BtnReceive grants the
 * reward at the claimed count, advances and saves the counters, redraws, and returns to the main
 * panel after 0.5 s; with nothing to claim it hands off to PanelSevenDayBack.self.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;
using HT;

public class PanelSevenLogin : MonoBehaviour {

    /// <summary>
    /// One day's reward, passed to DataManager.AddGameItem; rewardDatas is indexed by the claimed
    /// count.
    /// </summary>
    [Serializable]
    public class RewardDatas {
        public ItemIdEnum itemType;
        public int rewardNums;
    }

    public static PanelSevenLogin self;

    /// <summary>
    /// 领取奖励按钮
    /// </summary>
    public Button btnRecieve;
    /// <summary>
    /// 第几天的底图
    /// </summary>
    public Image[] imgDay;

    /// <summary>
    /// 第几天的底图
    /// </summary>
    public Image[] imgDay2;
    /// <summary>
    /// 第几天num的文字
    /// </summary>
    public Text[] textDayNum;
    /// <summary>
    /// 奖品图片
    /// </summary>
    public Image[] imgItem;

    /// <summary>
    /// 奖品贴图
    /// </summary>
    public Sprite[] spItem;

    /// <summary>
    /// 打钩动画
    /// </summary>
    public Image[] imgTick;

    /// <summary>
    /// 奖品数量文字
    /// </summary>
    public Text[] textItemNum;
    public Image[] imgBlue;
    public Image[] imgYellow;
    /// <summary>
    /// 领取文字
    /// </summary>
    public Text btnReceiveText;

    public Transform btnLight;

    /// <summary>
    /// 领取按钮背景
    /// </summary>
    public Image[] btnReceive;

    /// <summary>
    /// 领取按钮的背景
    /// </summary>
    public Sprite[] btnReceiveSprite;

    /// <summary>
    /// 七天奖励宝箱动画
    /// </summary>
    public Animator[] aniBox;

    /// <summary>
    /// 标题
    /// </summary>
    public Text textSevenName;
    public Transform sevenDayGou;
    public Transform sevenDayLight;

    /// <summary>
    /// 七日登陆闪光
    /// </summary>
    public GameObject[] goGleame;
    /// <summary>
    /// 特效
    /// </summary>
    public GameObject[] goEffectLight;

    public RewardDatas[] rewardDatas;

    /// <summary>
    /// Set by UpdateDisplay when a day is waiting; it selects the receive button sprite, label,
    /// light and box animation state.
    /// </summary>
    bool isNoReceive = false;

    void Awake() {
        EventTriggerListener.Get(btnRecieve.gameObject).SetEventHandle(EnumTouchEventType.OnClick, this.OnButtonClick);

        self = this;
    }

    void OnEnable() {
        UpdateDisplay();
    }

    public void OnButtonClick(GameObject go, object _args, params object[] _params) {
        BtnReceive();
    }

    public void BtnReceive() {
        // Nothing to claim once all seven are taken, or when a claim was already made on today's
        // day of the year; a count of 0 skips the day check.
        if (GameManager.Instance.saveGetLoginRewardNum >= 7 || (GameManager.Instance.saveGetLoginRewardDay == DateTime.Now.DayOfYear && GameManager.Instance.saveGetLoginRewardNum != 0)) {
            PanelSevenDayBack.self.OnClickBack();
            return;
        }

        // The claimed count is the index of the next reward: count 2 grants rewardDatas[2], the
        // third day.
        DataManager.Instance.AddGameItem(rewardDatas[GameManager.Instance.saveGetLoginRewardNum].itemType, rewardDatas[GameManager.Instance.saveGetLoginRewardNum].rewardNums);

        if (GameManager.Instance.saveGetLoginRewardNum == 6) {
            sevenDayLight.gameObject.SetActive(true);
        }
        GameManager.Instance.saveGetLoginRewardNum++;

        //save
        GameManager.Instance.saveGetLoginRewardDay = System.DateTime.Now.DayOfYear;
        // Making curRewardDayNum equal the count, with isNoReceive cleared below, lets the
        // following UpdateDisplay find no pending day and show the claimed state.
        GameManager.Instance.curRewardDayNum = GameManager.Instance.saveGetLoginRewardNum;
        DataManager.Instance.SetSaveData();

        GameManager.Instance.saveSevenLoginData();

        isNoReceive = false;
        UpdateDisplay();
        StartCoroutine(StartCoutine());

        // After claiming days one to six, the slot just claimed gets its gleam on and its effect
        // light off; the seventh is marked by sevenDayLight above.
        if (GameManager.Instance.saveGetLoginRewardNum < 7) {
            Gleame(GameManager.Instance.saveGetLoginRewardNum - 1);

            goEffectLight[GameManager.Instance.saveGetLoginRewardNum - 1].SetActive(false);
        }



    }


    void Gleame(int i) {
        goGleame[i].SetActive(true);
    }



    public void UpdateDisplay() {
        for (int i = 0; i < 6; i++) {
            textDayNum[i].text = string.Format("第{0}天", i + 1);
            if (i < GameManager.Instance.saveGetLoginRewardNum) {
                imgDay[i].color = Color.gray;
                imgDay2[i].color = Color.gray;
            }
        }

        for (int i = 0; i < 7; i++) {
            // The pending slot is curRewardDayNum - 1, only while it differs from the claimed
            // count. Example: count 2 and curRewardDayNum 3 highlight slot 2. Slot 6 only sets
            // isNoReceive and ends the loop, so items and ticks cover slots 0 to 5.
            if (GameManager.Instance.curRewardDayNum != GameManager.Instance.saveGetLoginRewardNum && i == GameManager.Instance.curRewardDayNum - 1) {
                isNoReceive = true;

                if (i == 6) {
                    break;
                }
                imgYellow[i].gameObject.SetActive(true);

                goEffectLight[i].gameObject.SetActive(true);


                textItemNum[i].text = string.Format("x{0}", rewardDatas[i].rewardNums);
            } else {
                if (i == 6) {
                    break;
                }

                textItemNum[i].text = string.Format("x{0}", rewardDatas[i].rewardNums);

                imgYellow[i].gameObject.SetActive(false);
                if (i < GameManager.Instance.saveGetLoginRewardNum) {
                    imgBlue[i].color = Color.gray;
                    imgYellow[i].color = Color.gray;
                }
            }

            imgItem[i].overrideSprite = spItem[i];
            if (i < GameManager.Instance.saveGetLoginRewardNum) {
                imgTick[i].gameObject.SetActive(true);
                imgItem[i].color = Color.gray;
            }
        }

        if (isNoReceive) {
            for (int i = 0; i < aniBox.Length; i++) {
                aniBox[i].enabled = true;
            }
            for (int i = 0; i < btnReceive.Length; i++) {
                btnReceive[i].sprite = btnReceiveSprite[0];
            }
            btnReceiveText.text = "领取";
            btnLight.gameObject.SetActive(true);
        } else {
            for (int i = 0; i < aniBox.Length; i++) {
                aniBox[i].enabled = false;
            }
            for (int i = 0; i < btnReceive.Length; i++) {
                btnReceive[i].sprite = btnReceiveSprite[1];
            }
            btnReceiveText.text = "已领取";
            btnLight.gameObject.SetActive(false);
        }
        // All seven claimed shows the final tick.
        if (GameManager.Instance.saveGetLoginRewardNum == 7) {
            sevenDayGou.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Waits 0.5 s so the refreshed panel is visible before switching to the main panel.
    /// </summary>
    IEnumerator StartCoutine() {
        yield return new WaitForSeconds(0.5f);
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelMain);
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelSevenLogin);
    }
}
