/*
 * Runs the in-battle HUD. Update ticks skill cooldowns, the pet transformation timer, the HP and
 * KO gauges, the low-HP flash, the energy bar, the time-limit watch and the idle "go" prompt each
 * frame, reading state from Player.Instance, LevelManger.Instance and DataManager.Instance. Button
 * handlers pass input to Player and set the cooldown arrays that ReduceCD later counts down. Death
 * runs ChargingBeforeDead, then Dead, then a countdown coroutine that fails the level unless
 * OnClickRevive or ReviveVideo sets isRevive first. A QTE starts with SetQte(true), which pauses
 * and spawns timed buttons, then SetQte() opens a tapping phase in which taps per second set the
 * attack animation speed until QTETime runs out.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Scene-wired HUD component: most public fields are references set in the inspector, and the
/// private fields hold per-run timers and flags that the Update helpers below read and write every
/// frame.
/// </summary>
public class GamePanel : MonoBehaviour {
  public Image imgPortrait;
    public Image imgMonsterPortrait;
    public Text textHeroName;
    public Text textMonsterName;
    public Image imgHp;
    public GameObject goMonstHp;
    public Image imgMonst;
    public Sprite[] spMonst;
    public GameObject gObjKO;
    public Image[] imgHeadAtm;
    public Image[] imgHeadPet;
    public Text textKO;
    public Image imgKO;
    public GameObject[] effectBtnKO;
    public GameObject btnQte;
    public Transform tfPause;
    public Transform tfExit;
    public Transform tfRevive;
    /// <summary>
    /// Every object that HideAllUI hides or shows as one group; null slots are skipped in both
    /// directions.
    /// </summary>
    public GameObject[] AllUI;
    /// <summary>
    /// Revive countdown digits, indexed by the number shown: StartCoutine reads indices 9 down to 1
    /// and Dead hides 0 to 8, so the array needs at least ten entries.
    /// </summary>
    public Image[] countDown;
    public RectTransform qteFalseRect;
    private GameObject MyHPTF;
    private float monsterCurHp;
    private float monsterMaxHp;
    private bool isRevive;
    /// <summary>
    /// Multiplier for the diamond cost of a paid revive (reviveTime * 100). It rises by one after
    /// each paid or video revive and stops at 3, so the cost runs 100, 200, then 300 for every
    /// later revive.
    /// </summary>
    private int reviveTime = 1;
    public bool beQTE;
    /// <summary>
    /// Length in seconds of the tapping phase; UdateQTERun ends the QTE once curQTETm reaches it.
    /// </summary>
    public float QTETime;
    private float curQTETm;
    public float qteStayTime = 3f;
    private float curQteStayTime;
    public GameObject[] otherButton;
    public RectTransform tfQteArea;
    public GameObject combo;
    public Sprite[] comboSpite;
    public Image[] imgComboNum;
    public GameObject normalAlarm;
    public Text textNormalAlarm;
    public GameObject bossAlarm;
    public Text[] textSkillCD;
    public Sprite[] spNum;
    public Button btnBigAoteman;
    public Button btnBigPet;
    public Button btnSmallAoteman;
    public Button btnSmallPet;
    public int switchCD;
    public GameObject[] objSkill;
    public Image[] imgSkill;
    public Image[] imgSkillCD;
    /// <summary>
    /// Remaining cooldown seconds for the hero's two skill slots. Pet slots are kept apart in
    /// skillPetCD so switching form neither resets nor shares a cooldown.
    /// </summary>
    private float[] skillCD = new float[2];
    private float[] skillPetCD = new float[2];
    public Image imgRed;
    /// <summary>
    /// Low-HP threshold as a percentage of max HP. UpdateRedAlert clamps it to 0..100 every frame
    /// before comparing.
    /// </summary>
    public int redPercent;
    /// <summary>
    /// Alpha change per second for the low-HP flash in RedAlert. A value of 2 gives a half-second
    /// fade in and a half-second fade out.
    /// </summary>
    public int flashSpeed;
    private bool isOpenAlert;
    public GameObject[] controlPad;
    public GameObject qteTips;
    public RectTransform qteClickTip;
    public Animator aniSkill2;
    public GameObject objSkill2Around;
    private bool hasWatch;
    public GameObject gObjWatch;
    public GameObject gObjWatchRed;
    public Text textWatch;
    private float totalTime;
    private bool hasSetSkill2True;
    public GameObject[] effectKO;
    public float koWordDelayTime;
    public GameObject objUnLockPetTips;
    public Image[] imgBuff;
    private bool isInClickBuff;
    public RectTransform rtSky;
    public GameObject[] effectClick;
    public Damage damage;

    /// <summary>
    /// 变身灵兽总时间
    /// </summary>
    private float petStayTime;
    /// <summary>
    /// Inspector value copied into petStayTime by InitChangePet each time the panel is enabled.
    /// </summary>
    public float petLevelStarTime;
    /// <summary>
    /// 当前剩余时间
    /// </summary>
    private float petCurStayTime;

    public GameObject xuetiao;
    public GameObject timeBar;
    public Image imgPetTime;
    public Transform tfPetTimeEffect;
    public Text textCountDown;
    private bool isClickExit;
    public Text textRevive;
    [NonSerialized]
    public bool isCanSetDeadTeach;
    public GameObject objDeadUpgrade;
    public Color[] color;
    public MonsterBloodBar mBloodBar;
    public GameObject gObjGameMap;
    private float beforeUnscaleTime;

    public GameObject gObjEnergyBar;
    public Image imgEnergyBar;
    /// <summary>
    /// Seconds the energy bar stays on screen after isEnergyEnough. It counts down in
    /// UpdateEnergyBar and is held at 0 while hidden.
    /// </summary>
    private float energyBarTime;
    /// <summary>
    /// Energy bar fill regained per second, on the 0..1 fillAmount scale.
    /// </summary>
    public float addBarPersent;
    /// <summary>
    /// Fill cost of one energy use, on the same 0..1 scale as the bar.
    /// </summary>
    public float consumePersent;
    /// <summary>
    /// True after a successful spend. While it is set and the bar is still visible, regen is banked
    /// in energyUncountTime instead of filling the bar.
    /// </summary>
    private bool energyReturn;
    /// <summary>
    /// Regen banked while the bar is shown after a spend; it is added to the fill in one step once
    /// the display time runs out.
    /// </summary>
    private float energyUncountTime;

    private float intervialQTETime;

    private float curIntervialQTETm;

    private float delayQTETime;
    /// <summary>
    /// Screen taps counted since the last one-second tick of CheckQteAttack, which turns them into
    /// a speed boost and then zeroes them.
    /// </summary>
    private int clickNum;
    private float lastClickTm;
    [Serializable]
    public class ShouGan
    {
        public int clickNum;
        public float addSpeed;
    }
    public ShouGan[] shouGans;
    /// <summary>
    /// Per-second slow-down applied to the QTE attack animation, so the player has to keep tapping
    /// to hold the speed up.
    /// </summary>
    public float reduce;
    /// <summary>
    /// Delay after SetQte() before the tappable sky area appears and the first QTE tutorial can
    /// start.
    /// </summary>
    public float QTEDelayCountTime;
    public GameObject gObjSpeedLine;
    public QTEButtonTime[] qteButtonTime;
    /// <summary>
    /// Static list of the QTE buttons spawned in the current round, with their positions and click
    /// state. ChangeButton replaces it at the start of each round.
    /// </summary>
    public static List<CurrentButton> currentButton;
    /// <summary>
    /// Set by QTEFail; makes the ChangeButton spawn loop stop on its next frame.
    /// </summary>
    private bool isQteFail;
    
    //最后按界面的时间
    [NonSerialized]
    public float lastClickScreenTm;
    private List<GameObject> gObjHideList;
    public GameObject gObjGo;
    /// <summary>
    /// Seconds spent continuously with no enemies left, used by NoEnemy to delay the "go" prompt.
    /// </summary>
    private float noEnemyTime;
    public GameObject ginsengOn;
    public Image imgBackName;
    public GameObject[] monsterName;
    public GameObject objWinTips;
    public GameObject objStruggleTip;
    public Image imgStruggleRate;
    public Transform winEffectRect;
    /// <summary>
    /// Callback stored by SetOrganActive and invoked by OrganButtonClick; it must be set before
    /// that button can be pressed.
    /// </summary>
    private Action activeOrgan;
    public RectTransform OrganRect;
    /// <summary>
    /// Set by the pet tutorial; makes the next pet transformation last int.MaxValue seconds and
    /// hides its countdown text.
    /// </summary>
    private bool isFirstChangePet;
    /// <summary>
    /// These three flags park a tutorial request until Player.isCanBeInterrupt() allows it, and
    /// Update retries it every frame.
    /// </summary>
    private bool isCheckAttack;
    private bool isCheckSkill0;
    private bool isCheckChangePet;
    public TeachStep tutorialForward;
    public TeachStep tutorialCorss;
    public TeachStep tutorialAttack;
    public TeachStep tutorialSkill0;
    public TeachStep tutorialClimbForward;
    public TeachStep tutorialClimbCorss;
    public TeachStep tutorialChangePet;
    public TeachStep tutorialReviveUpgrade;
    public TeachStep tutorialFreeRevive;
    public TeachStep tutorialQteBtn0;
    public TeachStep tutorialQteBtn1;
    public TeachStep tutorialDogBite;
    public TeachStep tutorialGijielaSwallow;
    public TeachStep tutorialPetTime;
    public TeachStep turorialQteAttack;
    public TipInfo tipInfoFatal;
    public TipInfo tipInfoOrgan;
  

    private void Start() {
        hasWatch = false;
        gObjWatch.SetActive(false);
        // A non-negative chapter index means a real chapter is being played; the stopwatch only
        // appears if that chapter has a TimeLimit goal.
        if (DataManager.Instance.selectChapterI >= 0) {
            if (LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].levelGoals.Where(q => q.chapterGoalType == ChapterGoalType.TimeLimit).Select(q => q.limitTm).Count() > 0) {
                hasWatch = true;
                gObjWatch.SetActive(true);
                gObjWatchRed.SetActive(false);
                // If the chapter has several TimeLimit goals, the first one's limitTm sets the
                // stopwatch.
                totalTime = LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].levelGoals.Where(q => q.chapterGoalType == ChapterGoalType.TimeLimit).Select(q => q.limitTm).FirstOrDefault();
            }
        }

        // A negative chapter index has no pause button on this HUD.
        if (DataManager.Instance.selectChapterI < 0) {
            GetComponent<BtnControlGame>().btnPause.gameObject.SetActive(false);
        }
        // isTalk is true when a chapter-start dialog exists; the HUD then stays hidden while the
        // story panel plays it.
        var isTalk = StoryDialogMgr.self.beShowDialog(DataManager.Instance.selectChapterI,
                DialogPath.Path_ChapterStart) == null
            ? false
            : true;
        HideAllUI(isTalk);
        if (!isTalk) {
            // controlKind 0 means no control scheme has been chosen yet. It defaults to 1 and the
            // mode picker opens, but only when no story dialog is queued.
            if (DataManager.Instance.controlKind == 0) {
                DataManager.Instance.controlKind = 1;
                Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelChangeMode);
            }
        }
        else {
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelJuqing);
            Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelJuqing).GetComponent<PanelJuqing>().Init(
                DataManager.Instance.selectChapterI, DialogPath.Path_ChapterStart);
        }
        goMonstHp.SetActive(false);
        isRevive = false;
        tfPause.gameObject.SetActive(false);
        tfExit.gameObject.SetActive(false);
        UpdatePoint();

        SoundManager.self.PlayBgAudioClip();
        normalAlarm.SetActive(false);
        bossAlarm.SetActive(false);
        StartCoroutine(MoveNormalAlarm());
        isOpenAlert = false;
        // Kinds 0 and 1 use the first control pad and kind 2 uses the second; OnClickSwitchPad
        // toggles between the same two.
        if (DataManager.Instance.controlKind == 0 || DataManager.Instance.controlKind == 1) {
            controlPad[0].SetActive(true);
            controlPad[1].SetActive(false);
        }
        else if (DataManager.Instance.controlKind == 2) {
            controlPad[0].SetActive(false);
            controlPad[1].SetActive(true);
        }
        // Per-run statistics and first-time flags are reset here so each level starts from a clean
        // count.
        DataManager.Instance.curReviveNum = 0;
        DataManager.Instance.gameStartTm = Time.time;
        DataManager.Instance.coinsGetInGame = 0;
        DataManager.Instance.isFirstHurt = true;
        DataManager.Instance.isFirstQte = true;
        noEnemyTime = 0;
        isCanSetDeadTeach = false;
        isCheckChangePet = false;
        isCheckAttack = false;
        isCheckSkill0 = false;
        UpdateDisplay();
        // The second skill slot stays hidden until its reveal animation has played once for this
        // hero; Update handles the reveal.
        if (!DataManager.Instance.isPlaySkill2[DataManager.Instance.curPlayerI]) {
            objSkill[1].SetActive(false);
        }
        // The KO button only appears once a chapter past 1 has been passed; SetChangePetTeach and
        // SetChangePlayerTail can turn it on later.
        if (DataManager.Instance.savePassChapterI <= 1) {
            gObjKO.gameObject.SetActive(false);
        }
    }

    private void OnEnable() {
        InitChangePet();
        // Pushes a pause callback onto the UI manager's PanelAction list. OnDisable removes the
        // last entry, so the pushes and pops have to stay in order.
        Singleton<UIManager>.mInstance.PanelAction.Add(() => {
            OnClickPause();
        });
    }

    private void OnDisable() {
        if (Singleton<UIManager>.mInstance.PanelAction.Count >= 1) {
            // Pops the entry added in OnEnable, provided nothing is still stacked on top of it.
            Singleton<UIManager>.mInstance.PanelAction.RemoveAt(Singleton<UIManager>.mInstance.PanelAction.Count - 1);
        }
        // Depth 2 is the normal UI camera depth. KO, QTE and boss-name sequences raise it to 10 or
        // 20 and must restore it.
        UIStart.instance.UICamera.depth = 2;
    }

    private IEnumerator MoveNormalAlarm() {
        yield return new WaitForSeconds(0.1f);
        // Turning the alarm off and on again restarts its animation even if it is already showing.
        normalAlarm.SetActive(false);
        normalAlarm.SetActive(true);
        textNormalAlarm.text = GetGoal();
        // Slides the goal banner in from 30 units to the left over 0.5 seconds, leaves it for 2.5
        // seconds, then hides it.
        normalAlarm.transform.position += new Vector3(-30, 0, 0);
        normalAlarm.transform.DOMove(normalAlarm.transform.position + new Vector3(30, 0, 0), 0.5f);
        yield return new WaitForSeconds(2.5f);
        normalAlarm.SetActive(false);
    }

    private void Update() {
        // One-time reveal of the second hero skill: it runs only in hero form, at level 3 or
        // higher, while the saved flag for this hero is still false.
        if (!LevelManger.Instance.CurIsUsePet && !DataManager.Instance.isPlaySkill2[DataManager.Instance.curPlayerI] && DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level >= 3) {
            // Once the reveal animation reaches its end, the flag is saved so the reveal never
            // plays again for this hero.
            if (aniSkill2.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1) {
                aniSkill2.enabled = false;
                DataManager.Instance.isPlaySkill2[DataManager.Instance.curPlayerI] = true;
                DataManager.Instance.SetSaveData();
                objSkill2Around.SetActive(false);
            }
            else {
                // hasSetSkill2True makes sure the delayed activation is scheduled only once;
                // without it a new 2.5 second coroutine would start every frame until the
                // animation ends.
                if (!hasSetSkill2True) {
                    objSkill[1].SetActive(false);
                    Tool.SetCoroutine(this, () => {
                        objSkill2Around.SetActive(true);
                        aniSkill2.enabled = true;
                        objSkill[1].SetActive(true);
                    }, 2.5f, false);
                    hasSetSkill2True = true;
                }
            }
        }
        // Timers and gauges update before the QTE checks, so this frame's cooldown and pet time
        // are already current when input is handled.
        ReduceCD();
        UpdatePoint();
        CheckQtePre();
        CheckQteAttack();
        UdateQTERun();
        if (LevelManger.Instance.isPetDead) {
            btnBigPet.GetComponent<Image>().color = Color.gray;
            btnSmallPet.GetComponent<Image>().color = Color.gray;
        }
        // The cooldown overlay fill is remaining / total. For example, 3 seconds left of a 10
        // second cooldown gives 0.3, and a zero-cooldown skill shows 0 instead of dividing by
        // zero.
        for (int i = 0; i < 2; i++) {
            if (!LevelManger.Instance.CurIsUsePet) {
                if (Player.Instance.skills[i] != null)
                    imgSkillCD[i].fillAmount = Player.Instance.skills[i].MidSkill.skillCd == 0 ? 0 : skillCD[i] / Player.Instance.skills[i].MidSkill.skillCd;
            }
            else {
                if (i != 2 && Player.Instance.skills[i] != null)
                    imgSkillCD[i].fillAmount = Player.Instance.skills[i].MidSkill.skillCd == 0 ? 0 : skillPetCD[i] / Player.Instance.skills[i].MidSkill.skillCd;
            }
        }
        UpdateRedAlert();
        UpdateEnergyBar();
        UpdateBuff();
        NoEnemy();
        UpdateWatch();
        UpdateReviveBtn();

        // Deferred tutorials fire on the first frame the player can be interrupted, and each flag
        // is cleared so its tutorial starts only once.
        if (isCheckAttack && Player.Instance.isCanBeInterrupt()) {
            isCheckAttack = false;
            DataManager.Instance.SetStartTeach(tutorialAttack);
        }
        if (isCheckSkill0 && Player.Instance.isCanBeInterrupt()) {
            isCheckSkill0 = false;
            GetComponent<BtnControlGame>().btnSkill[0].gameObject.SetActive(true);
            DataManager.Instance.SetStartTeach(tutorialSkill0);
        }
        if (isCheckChangePet && Player.Instance.isCanBeInterrupt()) {
            SetChangePetTeach();
        }
    }

    public void OnClickAutomatic() {
        
    }

    public void OnClickSkill(int i) {
        // In the earliest tutorial stage, pressing a skill closes the open tutorial panel.
        if (DataManager.Instance.savePassChapterI < 0 && Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelTutorial) != null) {
            DataManager.Instance.SetEndTeach();
        }
        // In chapter 0 the open tutorial ends, the current pet (or pet 0 if none is chosen) is set
        // to level 10 in the save, and the pet is spawned.
        if (DataManager.Instance.savePassChapterI == 0 && Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelTutorial) != null) {
            DataManager.Instance.SetEndTeach();
            if(DataManager.Instance.curPetI>=0)
                DataManager.Instance._savePets[DataManager.Instance.curPetI].petLevel = 10;
            else
                DataManager.Instance._savePets[0].petLevel = 10;
            SceneManager.Instance.InstatiatePet();
        }
        // Pet and hero cooldowns are kept separate; a skill is cast only when its slot's cooldown
        // has reached zero.
        if (LevelManger.Instance.CurIsUsePet) {
            if (skillPetCD[i] <= 0 && Player.Instance) {
                // The cooldown starts only when SetSkill reports that the skill actually began, so
                // a refused cast costs nothing.
                if (Player.Instance.SetSkill(i)) {
                    skillPetCD[i] = Player.Instance.skills[i].MidSkill.skillCd;
                }
            }
        }
        else {
            if (skillCD[i] <= 0 && Player.Instance) {
                if (Player.Instance.SetSkill(i)) {
                    skillCD[i] = Player.Instance.skills[i].MidSkill.skillCd;
                }
            }
        }
    }

    public void OnClickJump() {
        if (Player.Instance) {
            Player.Instance.SetJump();
        }
    }

    /// <summary>
    /// Any open tutorial ends first. Held movement input is released before the transformation so
    /// the player does not keep running through it.
    /// </summary>
    public void OnClickKO(bool isConsumeDodge) {
        DataManager.Instance.SetEndTeach();
        if (Player.Instance.BeCanUseFatalSkill(isConsumeDodge)) {
            AllPressUp();
            Player.Instance.SetChangeWolfMan(isConsumeDodge);
        }
    }

    public void KOWord() {
        // Raises the UI camera over the scene and hides the HUD for the KO word effect.
        UIStart.instance.UICamera.depth = 20;
        HideAllUI(true);
        Tool.SetCoroutine(this, () => {
            // A delay above 3.5 seconds skips the KO word effect; the HUD still stays hidden until
            // HideKoWorld runs.
            if (koWordDelayTime>3.5f) {
                return;
            }
            effectKO[DataManager.Instance.curPlayerI].SetActive(true);
        }, koWordDelayTime, false);
    }

    /// <summary>
    /// Undoes KOWord: hides every hero's KO effect, puts the camera back to depth 2 and shows the
    /// HUD again.
    /// </summary>
    public void HideKoWorld() {
        for (int i = 0; i < effectKO.Length; i++) {
            if (effectKO[i] != null) {
                effectKO[i].SetActive(false);
            }
        }
        UIStart.instance.UICamera.depth = 2;
        HideAllUI(false);
    }

    public void OnClickSwitchPad() {
        // Toggles between control kinds 1 and 2, treating the unset kind 0 as 1. The choice is not
        // saved here, whereas OnClickForward and OnClickCross do save it.
        if (DataManager.Instance.controlKind == 0 || DataManager.Instance.controlKind == 1) {
            DataManager.Instance.controlKind = 2;
            controlPad[0].SetActive(false);
            controlPad[1].SetActive(true);
        }
        else if (DataManager.Instance.controlKind == 2) {
            DataManager.Instance.controlKind = 1;
            controlPad[0].SetActive(true);
            controlPad[1].SetActive(false);
        }
    }

    /// <summary>
    /// Buff tooltips stay visible only while pressed. UpdateBuff hides all of them on the next
    /// mouse-up or end of the first touch.
    /// </summary>
    public void OnClickBuff(int i) {
        imgBuff[i].gameObject.SetActive(true);
        isInClickBuff = true;
    }

    private void UpdateBuff() {
        if (!isInClickBuff) return;
        if (Input.GetMouseButtonUp(0) || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended)) {
            foreach (var item in imgBuff) {
                item.gameObject.SetActive(false);
            }
            isInClickBuff = false;
        }
    }

    public void OnClickSky(PointerEventData eventData) {
        // Converts the tap from screen pixels to a 960-unit-wide reference space. Both axes are
        // divided by screen width, then the sky rect offset is removed. For example, on a 1920
        // wide screen a tap at x 960 maps to 480 minus the rect's anchored x.
        Vector2 effectPos = new Vector2(eventData.position.x / Screen.width * 960 - rtSky.anchoredPosition.x, eventData.position.y / Screen.width * 960 - rtSky.anchoredPosition.y);
        int index = 0;
        foreach (var item in effectClick) {
            item.SetActive(false);
        }
        // Heroes 0 and 4 use the first click effect, heroes 2 and 3 pick the second or third at
        // random, and any other hero keeps the first.
        if (DataManager.Instance.curPlayerI == 0 || DataManager.Instance.curPlayerI == 4) {
            index = 0;
        }
        if (DataManager.Instance.curPlayerI == 2 || DataManager.Instance.curPlayerI == 3) {
            if (UnityEngine.Random.Range(0f, 1f) > 0.5f) {
                index = 1;
            }
            else {
                index = 2;
            }
        }
        effectClick[index].transform.localPosition = new Vector3(effectPos.x, effectPos.y, 0);
        effectClick[index].SetActive(true);
        damage.transform.localPosition = new Vector3(effectPos.x, effectPos.y, 0);
        // The tap effect and the damage position update on every sky tap, but taps only count
        // toward QTE speed while beQTE is set.
        if (!beQTE) return;
        if (DataManager.Instance.savePassChapterI < 1) {
            DataManager.Instance.SetEndTeach();
        }

        // clickNum is read and zeroed once a second by CheckQteAttack. Each tap also triggers one
        // boss attack right away.
        clickNum++;
        Player.Instance.SetAttackQTEBoss();
        lastClickScreenTm = Time.time;
    }

    public void OnClickUpgrade() {
        if (isCanSetDeadTeach) {
            DataManager.Instance.SetEndTeach();
        }
        SoundManager.self.SetEffectAC(SoundManager.self.level);
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelAotemanUpdate2);
        // The game pauses after the upgrade panel opens; that panel has to unpause when it closes.
        TimeScale.SetPause(true);
    }

    private void InitChangePet() {
        // Reset on every enable so a changed petLevelStarTime takes effect on the next pet switch.
        petStayTime = petLevelStarTime;
    }

    public void SetChangePlayer(bool isHaveChangeCD) {
        AllPressUp();
        if (Player.Instance.isCanChangePlayer()) {
            // The switch sound is chosen by the current pet index, so a negative curPetI cannot
            // reach this line.
            SoundManager.self.SetEffectAC(SoundManager.self.ef_switch[DataManager.Instance.curPetI]);
            SetChangePlayerMiddle();
        }
    }

    private void SetChangePlayerMiddle() {
      SetChangePlayerTail();
    }

    private void SetChangePlayerTail() {
        // ChangePlayerOrPet returns whether a swap happened; afterwards CurIsUsePet tells which
        // form is now active.
        if (SceneManager.Instance.ChangePlayerOrPet()) {
            if (!LevelManger.Instance.CurIsUsePet) {
                xuetiao.SetActive(true);
                timeBar.SetActive(false);
                btnBigAoteman.gameObject.SetActive(true);
                btnBigPet.gameObject.SetActive(false);
                btnSmallAoteman.gameObject.SetActive(false);
                btnSmallPet.gameObject.SetActive(true);
                // Back in hero form, the pet timer is cleared so UpdatePoint does not try to
                // switch back again.
                petCurStayTime = 0;
            }
            else {
                xuetiao.SetActive(false);
                timeBar.SetActive(true);
                btnBigAoteman.gameObject.SetActive(false);
                btnBigPet.gameObject.SetActive(true);
                btnSmallAoteman.gameObject.SetActive(true);
                btnSmallPet.gameObject.SetActive(false);
                // A new pet transformation starts with the full stay time; during the tutorial it
                // is set to int.MaxValue so it never runs out.
                petCurStayTime = petStayTime;
                if (isFirstChangePet) {
                    petCurStayTime = int.MaxValue;
                }
            }
            UpdateDisplay();
        }

        // The KO button follows the current form even when the swap was refused: hidden as a pet,
        // shown as the hero.
        if (LevelManger.Instance.CurIsUsePet) {
            gObjKO.SetActive(false);
        }
        else {
            gObjKO.SetActive(true);
        }
    }

    public void OnClickPause() {
        Player player;
        // The pause check reads the active body, which is the scene's current pet while in pet
        // form.
        if (LevelManger.Instance.CurIsUsePet) {
            player = SceneManager.Instance.nowPlayer;
        }
        else {
            player = Player.Instance;
        }
        // Pausing is refused while a skill is playing.
        if (player.stateType == PlayerStateType.Skill) {
            return;
        }
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        tfPause.gameObject.SetActive(true);
        tfExit.gameObject.SetActive(false);
        // Pushes a resume callback; OnClickPauseContinue pops it again when play resumes.
        Singleton<UIManager>.mInstance.PanelAction.Add(() => {
            OnClickPauseContinue();
        });
        if (Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelTutorial) == null) {
            // An interstitial screen is requested only when no tutorial panel is open. The game is
            // paused last.
            DataManager.Instance.OpenScreenAdvertisement(2);
        }
        TimeScale.SetPause(true);
    }

    public void OnClickForward() {
        // Saves control kind 1 to persistent data; OnClickCross does the same for kind 2.
        DataManager.Instance.controlKind = 1;
        DataManager.Instance.SetSaveData();
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
    }

    public void OnClickCross() {
        DataManager.Instance.controlKind = 2;
        DataManager.Instance.SetSaveData();
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
    }

    public void OnClickPauseContinue() {
      SoundManager.self.SetEffectAC(SoundManager.self.exit);
        tfPause.gameObject.SetActive(false);
        tfExit.gameObject.SetActive(false);
        TimeScale.SetPause(false);
        // Removes the resume callback pushed by OnClickPause.
        if (Singleton<UIManager>.mInstance.PanelAction.Count >= 1) {
            Singleton<UIManager>.mInstance.PanelAction.RemoveAt(Singleton<UIManager>.mInstance.PanelAction.Count - 1);
        }
    }

    /// <summary>
    /// Moves from the pause panel to the exit confirmation; the game stays paused.
    /// </summary>
    public void OnClickPauseExit() {
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        tfPause.gameObject.SetActive(false);
        tfExit.gameObject.SetActive(true);
    }

    /// <summary>
    /// Declining the exit closes the confirmation and resumes play directly, because the pause
    /// panel was already hidden.
    /// </summary>
    public void OnClickExitGiveUp() {
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        tfExit.gameObject.SetActive(false);
        TimeScale.SetPause(false);
    }

    public void OnClickExitSure() {
        isClickExit = true;
        TimeScale.SetPause(false);
        LevelManger.Instance.isGameOver = true;
        // Before leaving, a pet that was only borrowed for this level falls back to pet 0, and a
        // hero that is not owned drops back to level 1.
        if (DataManager.Instance.curPetI >= 0 && DataManager.Instance._savePets[DataManager.Instance.curPetI].isHave == false) {
            DataManager.Instance.curPetI = 0;
        }
        if (DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].isHave == false) {
            DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level = 1;
        }
        else if (SceneManager.Instance.isShiYongX) {
            DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level = SceneManager.Instance.OriOuBuLevel;
        }
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        // Leaving counts as a failed level, then the scene unload starts.
        GameManager.Instance.gamestate = GameState.Failed;
        StartCoroutine(StartGoBackCapter());
    }

    private IEnumerator StartGoBackCapter() {
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelLoading);
        ResourcePool.Instance.SetHideAll();
        DataManager.Instance.UIPool.SetHideAll();
        // Waits for the loading panel's coroutine to finish loading the "Clear" scene before
        // swapping to the hero selection panel.
        Coroutine LoadCoroutine = StartCoroutine(Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelLoading).GetComponent<PanelLoading>().StartLoadScene("Clear"));
        yield return LoadCoroutine;
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelLoading);
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.GamePanel);
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelSelectAoteman);
        SoundManager.self.SetPlayBgAC(SoundManager.self.bg_miracal);
    }

    public void OnClickRevive() {
        // Free revive given by the dead-state tutorial. It clears isNoDead permanently, ends the
        // tutorial and revives without charging or raising reviveTime.
        if (isCanSetDeadTeach) {
            isCanSetDeadTeach = false;
            DataManager.Instance.isNoDead = false;
            DataManager.Instance.SetSaveData();
            DataManager.Instance.SetEndTeach();
            HideAllUI(false);
            tfRevive.gameObject.SetActive(false);
            isRevive = true;
            Player.Instance.SetRelive();
            SoundManager.self.SetEffectAC(SoundManager.self.ef_revive);
            RefreshSkillCd();
            DataManager.Instance.curReviveNum += 1;
        }
        else if (Payment.Instance.GetItem(ItemIdEnum.ZuanShi) >= reviveTime * 100) {
            Payment.Instance.UseItem(ItemIdEnum.ZuanShi, reviveTime * 100, DataManager.Instance.GetPlayerItemId(DataManager.Instance.curPlayerI), PanelType.GamePanel);
            HideAllUI(false);
            tfRevive.gameObject.SetActive(false);
            isRevive = true;
            Player.Instance.SetRelive();
            SoundManager.self.SetEffectAC(SoundManager.self.ef_revive);
            RefreshSkillCd();
            if (reviveTime < 3) {
                reviveTime++;
            }
            DataManager.Instance.curReviveNum += 1;
        }
        else if (Payment.Instance.GetItem(ItemIdEnum.ZuanShi) < reviveTime * 100) {
            // Not enough diamonds: this callback runs after the purchase popup and checks the
            // balance again before spending, so a cancelled or short purchase does nothing.
            Action act = () => {
                if (Payment.Instance.GetItem(ItemIdEnum.ZuanShi) >= reviveTime * 100) {
                    Payment.Instance.UseItem(ItemIdEnum.ZuanShi, reviveTime * 100, DataManager.Instance.GetPlayerItemId(DataManager.Instance.curPlayerI), PanelType.GamePanel);
                    HideAllUI(false);
                    tfRevive.gameObject.SetActive(false);
                    isRevive = true;
                    Player.Instance.SetRelive();
                    SoundManager.self.SetEffectAC(SoundManager.self.ef_revive);
                    if (reviveTime < 3) {
                        reviveTime++;
                    }
                    RefreshSkillCd();
                    DataManager.Instance.curReviveNum += 1;
                }
            };
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelTanChu);
            var p = Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>();
            // The popup is given the shortfall. For example, needing 200 while holding 50 asks for
            // 150.
            p.InitBuy(3, reviveTime * 100 - Payment.Instance.GetItem(ItemIdEnum.ZuanShi), act, PanelType.GamePanel);
        }
        // The HUD refreshes on every branch, even if the popup is still open and no revive has
        // happened yet.
        UpdateDisplay();
        Logment.Instance.SetPageLog(false, "战斗界面", "立即复活", Singleton<UIManager>.mInstance.beforePanelName);
    }

    


    /// <summary>
    /// Entry point for death: releases input, hides the HUD, and clears isRevive so the countdown
    /// and the red flash can run.
    /// </summary>
    public void ChargingBeforeDead() {
        SoundManager.self.SetEffectAC(SoundManager.self.ef_dead);
        isRevive = false;
        AllPressUp();
        HideAllUI(true);
        // While isNoDead is still set, the revive panel comes up directly; otherwise LevelManger
        // opens its own dead panel first.
        if (!DataManager.Instance.isNoDead) {
            LevelManger.Instance.DeadPanelOpen();
        }
        else {
            Dead();
        }
    }

    public void Dead() {
        tfRevive.gameObject.SetActive(true);
        // Hides any digits left from an earlier death; StartCoutine then shows them again from 9
        // downward.
        for (int i = 0; i < 9; i++) {
            countDown[i].gameObject.SetActive(false);
        }
        // The free-revive tutorial is offered only while isNoDead is set, the hero is owned, and
        // its level is below the config's levelLimit for that level.
        if (DataManager.Instance.isNoDead && DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].isHave && DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level < ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].levelLimit) {
            isCanSetDeadTeach = true;
        }
        SoundManager.self.SetPlayBgAC(false);
        StartCoroutine(StartCoutine());
        StartCoroutine(RedAlert2());
        // The revive button text shows either the free-revive label or the localized cost with
        // reviveTime * 100 filled in.
        if (isCanSetDeadTeach) {
            DataManager.Instance.SetStartTeach(tutorialReviveUpgrade);
            textRevive.text = LocalizationManager.GetInstance.GetValue("FreeRevive");
        }
        else {
            textRevive.text = DataManager.Instance.ReplaceStr(LocalizationManager.GetInstance.GetValue("CostRevive"), reviveTime * 100);
        }
    }

    private void UpdateReviveBtn() {
        if (tfRevive.gameObject.activeInHierarchy) {
            // The upgrade shortcut on the revive panel appears only while the hero can still level
            // up.
            if (DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level < ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].levelLimit) {
                objDeadUpgrade.SetActive(true);
            }
            else {
                objDeadUpgrade.SetActive(false);
            }
        }
    }

    private IEnumerator StartCoutine() {
        // Counts down from 10. The first pass shows digit 9, and each later second hides the
        // previous digit and shows the next lower one, down to 1, which gives about nine seconds
        // in all.
        int timer = 10;
        while (timer > 1) {
            if (timer <= 9) {
                countDown[timer].gameObject.SetActive(false);
                countDown[timer - 1].gameObject.SetActive(true);
            }
            else {
                countDown[timer - 1].gameObject.SetActive(true);
            }
            // The tick sound plays each second until a revive happens.
            if (!isRevive) {
                SoundManager.self.SetEffectAC(SoundManager.self.revive);
            }
            // A revive makes the loop exit after the current one-second wait instead of running
            // down the rest of the digits.
            if (isRevive) {
                timer = 1;
            }
            yield return new WaitForSeconds(1);
            timer--;
        }
        SoundManager.self.SetPlayBgAC(true);
        // If the countdown ran out with no revive, the level fails and the failure panel replaces
        // the HUD.
        if (!isRevive) {
            GameManager.Instance.gamestate = GameState.Failed;
            Singleton<UIManager>.mInstance.CloseUI(EnumUIType.GamePanel);
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelFailure);
        }
      
    }

    private void UpdatePoint() {
        // The pet timer only counts down while it is positive. At zero, the pet form switches back
        // to the hero as soon as the player allows it.
        if (petCurStayTime > 0) {
            petCurStayTime -= Time.deltaTime;
        }
        else {
            petCurStayTime = 0;
            if (LevelManger.Instance.CurIsUsePet) {
                if (Player.Instance.isCanChangePlayer() ) {
                    SetChangePlayerTail();
                }
            }
        }

        if (LevelManger.Instance.CurIsUsePet) {
            // The timer fill is the remaining fraction. The glow marker slides along x as fraction
            // * 231 - 87.3, so it sits at 143.7 when full and at -87.3 when empty.
            imgPetTime.fillAmount = petCurStayTime / petStayTime;
            Tool.SetLocalPositionX(tfPetTimeEffect, petCurStayTime / petStayTime * 231 - 87.3f);
            // Formats seconds as mm:ss.cc from integer parts. For example, 75.46 gives 0, 1 and 1,
            // 5, then 4, 6 for the fraction, shown as roughly 01:15.46.
            textCountDown.text = string.Format("{0}{1}:{2}{3}.{4}{5}", (int)petCurStayTime / 600, (int)petCurStayTime % 600 / 60, (int)petCurStayTime % 60 / 10, (int)petCurStayTime % 60 % 10,
                (int)((petCurStayTime - (int)petCurStayTime) * 10), (int)((petCurStayTime - (int)petCurStayTime) * 100 % 10));
            // In the tutorial's endless pet transformation, the countdown text is hidden.
            if (isFirstChangePet && textCountDown.gameObject.activeSelf) {
                textCountDown.gameObject.SetActive(false);
            }
        }
        else {
            imgHp.fillAmount = Player.Instance.curHp / Player.Instance.HP;
        }
        // The KO percentage label is capped at 100 even if the dodge rate goes higher; the fill
        // uses the same rate divided by 100.
        textKO.text = string.Format("{0}%", LevelManger.Instance.CurDodgeRate > 100 ? 100 : LevelManger.Instance.CurDodgeRate);
        imgKO.fillAmount = LevelManger.Instance.CurDodgeRate / 100;
        // The KO glow shows only for the current hero, and only when the fatal skill is usable and
        // the pet-switch tutorial has been done.
        if (Player.Instance.BeCanUseFatalSkill(true) && DataManager.Instance.isTeachChangePet) {
            effectBtnKO[DataManager.Instance.curPlayerI].SetActive(true);
        }
        else {
            foreach (var item in effectBtnKO) {
                item.SetActive(false);
            }
        }
        // The name label shows the active body's config name and level, looked up by its saved
        // level.
        if (LevelManger.Instance.CurIsUsePet) {
            textHeroName.text = string.Format("{0}  {1}:{2}", ConfigData.Instance().petConfigData[DataManager.Instance.curPetI][DataManager.Instance._savePets[DataManager.Instance.curPetI].petLevel].name, LocalizationManager.GetInstance.GetValue("Level"), DataManager.Instance._savePets[DataManager.Instance.curPetI].petLevel);
        }
        else {
            textHeroName.text = string.Format("{0}  {1}:{2}", ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].name, LocalizationManager.GetInstance.GetValue("Level"), DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level);
        }
        // On a win, the boss bar and the map are both hidden, whichever of them was showing.
        if (GameManager.Instance.gamestate == GameState.Win) {
            goMonstHp.SetActive(false);
            gObjGameMap.SetActive(false);
        }
    }

    public void UpdateMonsterHp(bool isExist, float monsterCurHp, float monsterMaxHp, EnemyType enemyType) {
        if (isExist) {
            // The first call with a living monster while the bar is hidden sets up the name,
            // portrait, max HP and blood bar. Later calls only pass on the HP change.
            if (!goMonstHp.activeSelf && monsterCurHp > 0) {
                // The monster's display name comes from row 1 of its enemy config entry.
                textMonsterName.text = ConfigData.Instance().enemyConfigdata[(int)enemyType][1].name;
                // Enemy types not listed here keep whatever portrait was set last.
                switch (enemyType) {
                    case EnemyType.QiJieLa:
                        imgMonst.sprite = spMonst[0];
                        break;
                    case EnemyType.GeErZanBoss:
                        imgMonst.sprite = spMonst[1];
                        break;
                    case EnemyType.BeiLiYa:
                        imgMonst.sprite = spMonst[2];
                        break;
                    case EnemyType.BaErTang:
                        imgMonst.sprite = spMonst[3];
                        break;
                    case EnemyType.DiSiMeng:
                        imgMonst.sprite = spMonst[4];
                        break;
                    case EnemyType.GuiLianGuiBoss:
                        imgMonst.sprite = spMonst[5];
                        break;
                    case EnemyType.LandCloseEnemyBoss:
                        imgMonst.sprite = spMonst[6];
                        break;
                }
                this.monsterMaxHp = monsterMaxHp;
                mBloodBar.Init(monsterMaxHp, enemyType);
                this.monsterCurHp = monsterCurHp;
            }
            goMonstHp.SetActive(true);
            // The blood bar receives the HP lost since the last call. For example, going from 800
            // to 650 sends 150.
            if (this.monsterCurHp != monsterCurHp) {
                mBloodBar.GetHurt(this.monsterCurHp - monsterCurHp);
            }
            this.monsterCurHp = monsterCurHp;
            // The boss bar and the mini map take turns: the map shows whenever no living boss is
            // on the bar.
            if (monsterCurHp <= 0) {
                goMonstHp.SetActive(false);
                gObjGameMap.SetActive(true);
            }
            else {
                goMonstHp.SetActive(true);
                gObjGameMap.SetActive(false);
            }
        }
        else {
            goMonstHp.SetActive(false);
            gObjGameMap.SetActive(true);
        }
    }

    private void UpdateRedAlert() {
        // redPercent is clamped so an inspector value outside 0..100 cannot break the comparison.
        if (redPercent > 100) {
            redPercent = 100;
        }
        if (redPercent < 0) {
            redPercent = 0;
        }
        // The flash starts when HP falls below the threshold. For example, with redPercent 30,
        // 250/1000 = 0.25 is below 0.3.
        if (Player.Instance.curHp / Player.Instance.HP < (redPercent / 100f)) {
            // isOpenAlert makes sure only one flash coroutine runs; going back above the threshold
            // clears it so the flash can start again later.
            if (!isOpenAlert) {
                isOpenAlert = true;
                StartCoroutine(RedAlert());
            }
        }
        else {
            isOpenAlert = false;
        }
    }

    private IEnumerator RedAlert() {
        // The loop conditions are checked only between full fade cycles, so a flash already in
        // progress always finishes its cycle.
        while(isOpenAlert && GameManager.Instance.gamestate != GameState.Failed && isRevive) {
            while (imgRed.GetComponent<CanvasGroup>().alpha < 1) {
                imgRed.GetComponent<CanvasGroup>().alpha += Time.deltaTime * flashSpeed;
                yield return null;
            }
            while(imgRed.GetComponent<CanvasGroup>().alpha > 0) {
                imgRed.GetComponent<CanvasGroup>().alpha -= Time.deltaTime * flashSpeed;
                yield return null;
            }
        }
    }

    private IEnumerator RedAlert2() {
        // The death flash starts fully red and keeps pulsing at 2 alpha per second until isRevive
        // is set.
        imgRed.GetComponent<CanvasGroup>().alpha = 1;
        while (!isRevive) {
            while (imgRed.GetComponent<CanvasGroup>().alpha < 1) {
                imgRed.GetComponent<CanvasGroup>().alpha += Time.deltaTime * 2;
                yield return null;
            }
            while (imgRed.GetComponent<CanvasGroup>().alpha > 0) {
                imgRed.GetComponent<CanvasGroup>().alpha -= Time.deltaTime * 2;
                yield return null;
            }
        }
    }

    private void UpdateEnergyBar() {
        // Regen goes straight into the bar unless a spend happened and the bar is still on screen;
        // in that case it is banked instead.
        if (imgEnergyBar.fillAmount < 1) {
            if (!energyReturn || energyBarTime <= 0) {
                imgEnergyBar.fillAmount += addBarPersent * Time.deltaTime;
            }
            else {
                energyUncountTime += addBarPersent * Time.deltaTime;
            }
        }
        else {
            imgEnergyBar.fillAmount = 1;
        }
        // While the bar is visible, it follows a point near the top of the player's character
        // controller, mapped from the world camera to the UI camera.
        if (energyBarTime > 0) {
            energyBarTime -= Time.deltaTime;
            var tf = Player.Instance.curTransform;
            if (Camera.main != null) {
                var pos = Camera.main.WorldToScreenPoint(tf.position + new Vector3(0f, Player.Instance.GetComponent<CharacterController>().height - 1f, 0f));
                pos = CameraManager.Instance.UICamera.ScreenToWorldPoint(pos);
                pos.z = 1;
                gObjEnergyBar.transform.position = pos;
            }
            // Starts the fade-out once, on the frame the remaining time crosses 0.5 seconds.
            if (energyBarTime <= 0.5f && energyBarTime + Time.deltaTime > 0.5f) {
                StartCoroutine(FadeOut());
            }
        }
        else {
            // Once the display time is over, banked regen is added to the fill and cleared, and
            // the bar is hidden.
            if (energyBarTime + Time.deltaTime > 0) {
                imgEnergyBar.fillAmount += energyUncountTime;
                energyUncountTime = 0;
            }
            energyBarTime = 0;
            gObjEnergyBar.gameObject.SetActive(false);
        }
    }

    public bool isEnergyEnough() {
        // Every call shows the bar for 2 seconds, even when the result is false, so the player
        // sees why an action was refused.
        gObjEnergyBar.gameObject.SetActive(true);
        energyBarTime = 2f;
        StartCoroutine(FadeIn());
        var tf = Player.Instance.curTransform;
        if (Camera.main != null) {
            var pos = Camera.main.WorldToScreenPoint(tf.position + new Vector3(0f, Player.Instance.GetComponent<CharacterController>().height - 3f, 0f));
            pos = CameraManager.Instance.UICamera.ScreenToWorldPoint(pos);
            pos.z = 1;
            gObjEnergyBar.transform.position = pos;
        }
        energyReturn = false;
        // Spends consumePersent only if enough fill remains. For example, 0.5 fill with a cost of
        // 0.3 leaves 0.2 and returns true; 0.2 fill returns false and leaves the bar as it is.
        if (imgEnergyBar.fillAmount < consumePersent) {
            return false;
        }
        imgEnergyBar.fillAmount -= consumePersent;
        energyReturn = true;
        return true;
    }

    private IEnumerator FadeIn() {
        // Raises alpha at 2 per second, about half a second to full, then pins it to exactly 1.
        while (gObjEnergyBar.GetComponent<CanvasGroup>().alpha < 1) {
            gObjEnergyBar.GetComponent<CanvasGroup>().alpha += Time.deltaTime * 2;
            yield return null;
        }
        gObjEnergyBar.GetComponent<CanvasGroup>().alpha = 1;
    }

    private IEnumerator FadeOut() {
        // Starts from full alpha and takes about half a second to reach 0, matching the 0.5
        // seconds left when it is started.
        gObjEnergyBar.GetComponent<CanvasGroup>().alpha = 1;
        while (gObjEnergyBar.GetComponent<CanvasGroup>().alpha > 0) {
            gObjEnergyBar.GetComponent<CanvasGroup>().alpha -= Time.deltaTime * 2;
            yield return null;
        }
        gObjEnergyBar.GetComponent<CanvasGroup>().alpha = 0;
    }

    /// <summary>
    /// Releases every held input: the on-screen buttons, both control pads, and the player's run
    /// speed and move direction. Call it before anything that takes control away from the player.
    /// </summary>
    public void AllPressUp() {
        GetComponent<BtnControlGame>().OnClickButtonUp();
        controlPad[0].GetComponent<Joy2>().isClickLeft = false;
        controlPad[0].GetComponent<Joy2>().isClickRight = false;
        controlPad[1].GetComponent<Joystick>().isClick = false;
        controlPad[1].GetComponent<Joystick>().controlcenter.anchoredPosition = Vector2.zero;
        Player.Instance.isRun = false;
        Player.Instance.CurSpeedZ = 0;
        Player.Instance.SetMoveControlDir(false, false);
    }

    /// <summary>
    /// Always shows the hero's name, even in pet form; UpdatePoint picks the correct form on the
    /// next frame.
    /// </summary>
    private void UpdateDisplay() {
        textHeroName.text = string.Format("{0}  {1}:{2}", ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].name, LocalizationManager.GetInstance.GetValue("Level"), DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level);
        ChangeSkillImg();
    }

    private void UpdateWatch() {
        if (!hasWatch) {
            return;
        }
        // Remaining time is the limit minus the time used. At 20 seconds or less the watch turns
        // red, and at zero it is hidden.
        float tempTime = totalTime - LevelManger.Instance.curLevelUsedTm;
        if (tempTime <= 20) {
            gObjWatchRed.SetActive(true);
            textWatch.color = Color.red;
        }
        else {
            gObjWatchRed.SetActive(false);
        }
        if (tempTime <= 0) {
            tempTime = 0;
            gObjWatch.SetActive(false);
        }
        // Formats whole seconds as mm:ss. For example, 125 gives 0, 2, then 12 % 6 = 0 and 5,
        // shown as 02:05.
        textWatch.text = string.Format("{0}{1}:{2}{3}", (int)tempTime / 600, (int)tempTime / 60 % 10, (int)tempTime / 10 % 6, (int)tempTime % 10);
    }

    private void CheckQtePre() {
    }

    private void CheckQteAttack() {
        if (beQTE) {
            // Every frame the animation slows by reduce * deltaTime. Once per second the tap count
            // from that second adds a boost.
            Player.Instance.SetQTEAniSpeed(-reduce * Time.deltaTime,true);
            if (Time.time - lastClickTm >= 1) {
                lastClickTm = Time.time;
                float addSpeed = 0f;
                addSpeed = GetSpeedAdd();
                clickNum = 0;
                Player.Instance.SetQTEAniSpeed(addSpeed); 
            }
        }
    }

    /// <summary>
    /// Finds the row whose range holds clickNum: at least its own threshold and below the next
    /// row's threshold, with the last row open-ended. With rows 0, 5 and 10, seven taps pick the 5
    /// row, twelve pick the 10 row, and a count below the first threshold gives 0.
    /// </summary>
    private float GetSpeedAdd() {
        float speed = 0;
        for (int i = 0; i < shouGans.Length; i++) {
            if (clickNum >= shouGans[i].clickNum && (i + 1 >= shouGans.Length || clickNum < shouGans[i + 1].clickNum)) {
                speed = shouGans[i].addSpeed;
                break;
            }
        }
        return speed;
    }

    public void BeforeSetQte() {
        // Starts the tapping phase 0.6 seconds later through Tool.SetCoroutine.
        Tool.SetCoroutine(this, () => {
            SetQte();
        }, 0.6f, true);
    }

    public void SetQte() {
        // Guards against starting twice; a second call during a QTE is ignored.
        if (beQTE) {
            return;
        }
        // Unpauses the game that the button phase paused, and resets all QTE timers so UdateQTERun
        // counts from zero.
        TimeScale.SetPause(false);
        curQTETm = 0;
        beQTE = true;
        curQteStayTime = 0;
        curIntervialQTETm = 0;
        lastClickTm = Time.time;
        btnQte.SetActive(false);
        qteTips.SetActive(false);
        foreach (var item in otherButton) {
            item.SetActive(true);
        }
        // Depth 10 keeps the QTE layer above the scene while the regular HUD is hidden.
        UIStart.instance.UICamera.depth = 10;
        HideAllUI(true);
        if (Player.Instance) {
            Player.Instance.SetQTEStart(true);
        }
        DebugUtil.Info("开始QTE");
        gObjSpeedLine.SetActive(true);
        // The tappable sky area appears only after QTEDelayCountTime. The first QTE of the
        // earliest tutorial also starts its attack tutorial here.
        Tool.SetCoroutine(this, () => {
            rtSky.gameObject.SetActive(true);
            if (DataManager.Instance.savePassChapterI < 0 && DataManager.Instance.isFirstQte) {
                DataManager.Instance.isFirstQte = false;
                DataManager.Instance.SetStartTeach(turorialQteAttack);
            }
        }, QTEDelayCountTime, true);
    }

    public void SetQte(bool isStart) {
        // Both start and end release held input and hide the blood bar's middle layer.
        mBloodBar.imgMiddle.gameObject.SetActive(false);
        AllPressUp();
        // The button phase pauses the game and raises the camera to depth 20. Button spawning runs
        // on unscaled time so it keeps going while paused.
        if (isStart) {
            TimeScale.SetPause(true);
            UIStart.instance.UICamera.depth = 20;
            btnQte.SetActive(true);
            isQteFail = false;
            StartCoroutine(ChangeButton());
            qteTips.SetActive(true);
            foreach (var item in otherButton) {
                item.SetActive(false);
            }
            curQteStayTime = qteStayTime;
        }
        else {
            SetQTEEnd();
        }
    }

    private IEnumerator ChangeButton() {
        float mid = 0;
        // The round lasts until elapsed unscaled time passes the latest start time in
        // qteButtonTime. Each entry's index becomes its id.
        float max = qteButtonTime.Select(q => q.StartTime).Max();
        currentButton = new List<CurrentButton>();
        for (int i = 0; i < qteButtonTime.Length; i++) {
            qteButtonTime[i].id = i;
        }
        float startTime = Time.unscaledTime;
        while (mid <= max) {
            if (isQteFail) {
                break;
            }
            mid = Time.unscaledTime - startTime;
            var QteButtonStartTimes = qteButtonTime;
            foreach (var timeItem in QteButtonStartTimes) {
                // A button is spawned once, while elapsed time is inside its window [StartTime,
                // StartTime + ContinueTime]; the id check skips buttons that already exist.
                if (timeItem.StartTime <= mid && timeItem.StartTime + timeItem.ContinueTime >= mid) {
                    if (currentButton.Where(q => q.id == timeItem.id).Count() > 0) {
                        continue;
                    }
                    float rdX;
                    float rdY;
                    bool isStay = true;
                    int index = 0;
                    do {
                        // The generator is reseeded with index*2 and index*2+1, so the n-th
                        // candidate position is the same in every round.
                        UnityEngine.Random.seed = index * 2;
                        // Candidates are kept 54 units inside each edge of the QTE area.
                        rdX = UnityEngine.Random.Range(tfQteArea.localPosition.x - tfQteArea.sizeDelta.x / 2 + 54, tfQteArea.localPosition.x + tfQteArea.sizeDelta.x / 2 - 54);
                        UnityEngine.Random.seed = index * 2 + 1;
                        rdY = UnityEngine.Random.Range(tfQteArea.localPosition.y - tfQteArea.sizeDelta.y / 2 + 54, tfQteArea.localPosition.y + tfQteArea.sizeDelta.y / 2 - 54);

                        var havedPosBtn = currentButton.Where(q => q.hadClick == false).ToList();
                        // A candidate is rejected as soon as any unclicked button lies within 108
                        // units of it on x or on y, so it has to be clear on both axes. With no
                        // unclicked buttons it is accepted at once.
                        foreach (var item in havedPosBtn) {
                            isStay = false;
                            if (Mathf.Abs(item.x - rdX) < 108f) {
                                break;
                            }
                            if (Mathf.Abs(item.y - rdY) < 108f) {
                                break;
                            }
                            isStay = true;
                        }
                        index++;
                        if (index == 3000) {
                            rdX = 0;
                            rdY = 0;
                            print(index);
                        }
                    } while (!isStay && index < 300);
                    ButtonQTE btn = Instantiate<ButtonQTE>(Resources.Load<ButtonQTE>("UI/ButtonQTE"));
                    btn.transform.SetParent(tfQteArea);
                    btn.transform.localScale = new Vector3(1, 1, 1);
                    btn.transform.localPosition = new Vector3(rdX, rdY, 0);
                    btn.SetInit(timeItem.id, timeItem.StartTime, timeItem.ContinueTime);
                    CurrentButton curBtn = new CurrentButton() { id = timeItem.id, x = rdX, y = rdY, hadClick = false };
                    currentButton.Add(curBtn);
                    // During the first tutorial QTE, the first button starts the pointer tutorial
                    // and the second is stored for SetQteBtn1.
                    if (DataManager.Instance.savePassChapterI < 0 && DataManager.Instance.isFirstQte) {
                        if (currentButton.Count == 1) {
                            tutorialQteBtn0.TeachTF = btn.transform;
                            DataManager.Instance.SetStartTeach(tutorialQteBtn0);
                        }
                        else if(currentButton.Count == 2) {
                            tutorialQteBtn1.TeachTF = btn.transform;
                        }
                    }
                }
            }
            // During that tutorial, the round stops after two buttons by pushing mid past max.
            if (DataManager.Instance.savePassChapterI < 0 && DataManager.Instance.isFirstQte && currentButton.Count == 2) {
                mid = max + 1;
            }
            yield return null;
        }
    }
    /// <summary>
    /// Ends the button phase as a failure: unpauses, shows the failure marker, restores the other
    /// buttons, and stops ChangeButton through isQteFail.
    /// </summary>
    public void QTEFail() {
        TimeScale.SetPause(false);
        btnQte.SetActive(false);
        qteTips.SetActive(false);
        qteFalseRect.gameObject.SetActive(true);
        foreach (var item in otherButton) {
            item.SetActive(true);
        }
        isQteFail = true;
    }

    private void UdateQTERun() {
        if (beQTE == false) return;
        // The QTE runs on scaled time and ends once curQTETm reaches QTETime.
        curQTETm += Time.deltaTime;
        if (curQTETm >= QTETime) {
            SetQTEEnd();
        }

        CheckClickScreen();
    }

    private void CheckClickScreen() {
        // The tap hint appears after 2 seconds without a tap, but only once the phase has run for
        // 3 seconds and no tutorial panel is open.
        if (Time.time - lastClickScreenTm >= 2 && curQTETm >= 3) {
            if (!Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelTutorial)) {
                qteClickTip.gameObject.SetActive(true);
            }
        }
        else {
            if (qteClickTip.gameObject.activeSelf)
                qteClickTip.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Ends the tapping phase: clears beQTE so taps stop counting, tells the player, restores
    /// camera depth 2, and hides the sky area, speed lines and hint.
    /// </summary>
    private void SetQTEEnd() {
        curQTETm = 0;
        beQTE = false;
        if (Player.Instance) {
            Player.Instance.SetQTEStart(false);
        }
        UIStart.instance.UICamera.depth = 2;
        DebugUtil.Info("结束QTE");
        rtSky.gameObject.SetActive(false);
        gObjSpeedLine.SetActive(false);
        qteClickTip.gameObject.SetActive(false);
    }

    public void HideAllUI(bool isHideAll) {
        // Hiding also releases held input. Showing turns on every listed object, whatever state it
        // was in before.
        if (isHideAll) {
            AllPressUp();
            for (int i = 0; i < AllUI.Length; i++) {
                if (AllUI[i] != null && AllUI[i].activeSelf) {
                    AllUI[i].SetActive(false);
                }
            }
        }
        else {
            for (int i = 0; i < AllUI.Length; i++) {
                if (AllUI[i] != null) {
                    AllUI[i].SetActive(true);
                }
            }
        }
    }

    public void BossAlarm() {
        StartCoroutine(StartBossAlarm());
    }

    private IEnumerator StartBossAlarm() {
        // Restarting the object replays the boss alarm; it hides again after 3 seconds.
        bossAlarm.SetActive(false);
        bossAlarm.SetActive(true);
        yield return new WaitForSeconds(3);
        bossAlarm.SetActive(false);
    }

    private void NoEnemy() {
        // The "go" prompt never shows after the level is won or lost.
        if (GameManager.Instance.gamestate == GameState.Win || GameManager.Instance.gamestate == GameState.Failed) {
            gObjGo.SetActive(false);
            return;
        }
        if (!gObjGo.activeInHierarchy) {
            // The prompt appears after 3 seconds in a row with no enemies. The timer restarts
            // whenever enemies exist, and the prompt hides as soon as new ones arrive.
            if (LevelManger.Instance.LevelEnemys.Count == 0) {
                noEnemyTime += Time.deltaTime;
                if (noEnemyTime >= 3) {
                    gObjGo.SetActive(true);
                    noEnemyTime = 0;
                }
            }
            else {
                noEnemyTime = 0;
            }
        }
        else {
            if (LevelManger.Instance.LevelEnemys.Count > 0) {
                noEnemyTime = 0;
                gObjGo.SetActive(false);
            }
        }
    }

    public void BossName(EnemyType enemyType, float time, float hideTime) {
        // Raises the camera above the scene, empties the banner and hides all name plates before
        // the reveal coroutine starts.
        UIStart.instance.UICamera.depth = 20;
        ginsengOn.SetActive(true);
        imgBackName.fillAmount = 0;
        foreach (var item in monsterName) {
            item.SetActive(false);
        }
        StartCoroutine(BossNameProcess(enemyType, time, hideTime));
    }

    private IEnumerator BossNameProcess(EnemyType enemyType, float time, float hideTime) {
        float speed = 2;
        // The banner fills at 2 per second, about half a second, before the name appears.
        while (imgBackName.fillAmount < 1) {
            imgBackName.fillAmount += Time.deltaTime * speed;
            yield return null;
        }
        switch (enemyType) {
            case EnemyType.BaErTang:
                monsterName[0].SetActive(true);
                break;
            case EnemyType.BeiLiYa:
                monsterName[1].SetActive(true);
                break;
            case EnemyType.DiSiMeng:
                monsterName[2].SetActive(true);
                break;
            case EnemyType.GeErZanBoss:
                monsterName[3].SetActive(true);
                break;
            // GeLuGeLaiMu and LandCloseEnemyBoss share the same name plate.
            case EnemyType.GeLuGeLaiMu:
            case EnemyType.LandCloseEnemyBoss:
                monsterName[4].SetActive(true);
                break;
            case EnemyType.QiJieLa:
                monsterName[5].SetActive(true);
                break;
            case EnemyType.GuiLianGuiBoss:
                monsterName[6].SetActive(true);
                break;
        }
        // After hideTime seconds the plates and banner hide, the background music restarts, the
        // HUD comes back and the camera returns to depth 2.
        yield return new WaitForSeconds(hideTime);
        foreach (var item in monsterName) {
            item.SetActive(false);
        }
        ginsengOn.SetActive(false);
        SoundManager.self.PlayBgAudioClip();
        HideAllUI(false);
        UIStart.instance.UICamera.depth = 2;
    }

    public void WinTips() {
        objWinTips.SetActive(true);
        // The win tip hides itself after 2 seconds.
        Tool.SetCoroutine(this, () => {
            objWinTips.SetActive(false);
        }, 2, false);
    }

    public void SetStruggleTip(bool isSet) {
        objStruggleTip.SetActive(isSet);
    }

    public void UpdateStruggle(float rate) {
        // rate is used as a 0..1 fill.
        imgStruggleRate.fillAmount = rate;
    }

    private void ChangeSkillImg() {
        if (!LevelManger.Instance.CurIsUsePet) {
            for (int i = 0; i < 2; i++) {
                imgSkill[i].sprite = DataManager.Instance.playerSkillSprite[DataManager.Instance.curPlayerI].normalSkillSprites[i];
            }
            // In hero form the second skill slot shows from level 3 on; pet form leaves the slot
            // as it is.
            if (DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level < 3) {
                objSkill[1].SetActive(false);
            }
            else {
                objSkill[1].SetActive(true);
            }
        }
        else {
            for (int i = 0; i < 2; i++) {
                imgSkill[i].sprite = DataManager.Instance.petSkillSprite[DataManager.Instance.curPetI].normalSkillSprites[i];
            }
        }
    }

    private void ReduceCD() {
        for (int i = 0; i < 2; i++) {
            if (LevelManger.Instance.CurIsUsePet) {
                // The label shows whole seconds remaining and is blank below one second. For
                // example, 2.7 shows "2" and 0.4 shows nothing.
                textSkillCD[i].text = (int)skillPetCD[i] == 0 ? string.Empty : ((int)skillPetCD[i]).ToString();
            }
            else {
                textSkillCD[i].text = (int)skillCD[i] == 0 ? string.Empty : ((int)skillCD[i]).ToString();
            }
            // Both cooldown arrays tick every frame, whichever form is active, so a skill keeps
            // cooling down while the other form is out.
            if (skillCD[i] <= 0) {
                skillCD[i] = 0;
            }
            else {
                skillCD[i] -= Time.deltaTime;
            }
            if (skillPetCD[i] <= 0) {
                skillPetCD[i] = 0;
            }
            else {
                skillPetCD[i] -= Time.deltaTime;
            }
        }
    }

    public string GetGoal() {
        string s = string.Empty;
        // A negative chapter index has no goals, so the banner text is empty.
        if (DataManager.Instance.selectChapterI < 0) {
            return s;
        }
        for (int i = 0; i < LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].levelGoals.Length; i++) {
            switch (LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].levelGoals[i].chapterGoalType) {
                case ChapterGoalType.BossMutiple:
                    s += LocalizationManager.GetInstance.GetValue("Kill");
                    // Boss goals list only the target names. Enemy-count goals put each amount in
                    // front of its name, and names come from row 1 of the enemy config.
                    for (int j = 0; j < LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].levelGoals[i].enemyGoal.Length; j++) {
                        s += " " + ConfigData.Instance().enemyConfigdata[(int)LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].levelGoals[i].enemyGoal[j].enmeyType][1].name;
                    }
                    break;
                case ChapterGoalType.EnemyMutiple:
                    s += LocalizationManager.GetInstance.GetValue("Kill");
                    for (int j = 0; j < LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].levelGoals[i].enemyGoal.Length; j++) {
                        s += " " + LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].levelGoals[i].enemyGoal[j].enemyMount + " " + ConfigData.Instance().enemyConfigdata[(int)LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].levelGoals[i].enemyGoal[j].enmeyType][1].name;
                    }
                    break;
                case ChapterGoalType.EnemyWaveMutiple:
                    s += " " + string.Format("{0} {1} {2} {3}", LocalizationManager.GetInstance.GetValue("Kill"), LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].levelGoals[i].waveMutiple, LocalizationManager.GetInstance.GetValue("Wave"), LocalizationManager.GetInstance.GetValue("Enemy"));
                    break;
                case ChapterGoalType.HpHave:
                    s += " " + string.Format("{0} {1}%", LocalizationManager.GetInstance.GetValue("HpLast"), (int)(LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].levelGoals[i].hpSurplus * 100));
                    break;
                case ChapterGoalType.NoDead:
                    s += " " + LocalizationManager.GetInstance.GetValue("NoDead");
                    break;
                case ChapterGoalType.Revive:
                    s += " " + string.Format("{0} {1}", LocalizationManager.GetInstance.GetValue("ReviveCnt"), LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].levelGoals[i].reviveCount);
                    break;
                case ChapterGoalType.TimeLimit:
                    s += " " + string.Format("{0} {1} {2}", (int)LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].levelGoals[i].limitTm, LocalizationManager.GetInstance.GetValue("TimeSecond"), LocalizationManager.GetInstance.GetValue("Pass"));
                    break;
                case ChapterGoalType.Combo:
                    s += " " + string.Format("{0} {1}", LocalizationManager.GetInstance.GetValue("ComboNum"), LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].levelGoals[i].comboCount);
                    break;
                case ChapterGoalType.Guard:
                    s += " " + string.Format("守卫飞船");
                    break;
                case ChapterGoalType.Rechive:
                    s += " " + LocalizationManager.GetInstance.GetValue("RechiveGoal");
                    break;
                case ChapterGoalType.EnemyKillCnt:
                    s += " " + string.Format("{0} {1} {2}", LocalizationManager.GetInstance.GetValue("Kill"), LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].levelGoals[i].enemyKillCnt, LocalizationManager.GetInstance.GetValue("Enemy"));
                    break;
            }
        }
        return s;
    }

    public void SetShowWinEffect(bool isHideAll) {
        // The same flag hides the HUD and shows the win effect, and the reverse.
        HideAllUI(isHideAll);
        winEffectRect.gameObject.SetActive(isHideAll);
    }

    public void SetOrganActive(Action a) {
        // Pauses the game until OrganButtonClick runs the stored callback and resumes play.
        activeOrgan = a;
        OrganRect.gameObject.SetActive(true);
        TimeScale.SetPause(true);
    }

    public void OrganButtonClick() {
        // Requires SetOrganActive to have run first, since activeOrgan is invoked with no null
        // check.
        activeOrgan.Invoke();
        OrganRect.gameObject.SetActive(false);
        TimeScale.SetPause(false);
        AllPressUp();
    }

    public void SetSkill0Teach() {
        // Shows the first skill button and its tutorial now if the player can be interrupted;
        // otherwise Update retries through isCheckSkill0.
        if (Player.Instance.isCanBeInterrupt()) {
            GetComponent<BtnControlGame>().btnSkill[0].gameObject.SetActive(true);
            DataManager.Instance.SetStartTeach(tutorialSkill0);
        }
        else {
            isCheckSkill0 = true;
        }
    }

    public void SetChangePetTeach() {
        if (Player.Instance.isCanBeInterrupt()) {
            isCheckChangePet = false;
            // The pet tutorial fills the dodge rate to its maximum so KO is usable, and marks the
            // next pet form as endless.
            LevelManger.Instance.CurDodgeRate = LevelManger.Instance.MaxDodgeNum;
            DataManager.Instance.isTeachChangePet = true;
            isFirstChangePet = true;
            gObjKO.gameObject.SetActive(true);
            DataManager.Instance.SetStartTeach(tutorialChangePet);
        }
        else {
            isCheckChangePet = true;
        }

    }

    public void SetFreeRevive() {
        DataManager.Instance.SetStartTeach(tutorialFreeRevive);
    }

    public void SetQteBtn1() {
        DataManager.Instance.SetStartTeach(tutorialQteBtn1);
    }

    public void SetDogBite() {
    }

    public void SetGijielaSwallow() {
    }

    public void SetPetTime() {
        // The pet-time tip only opens while in pet form.
        if (LevelManger.Instance.CurIsUsePet) {
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelTutorial);
            Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelTutorial).GetComponent<PanelTutorial>().ShowTip(tutorialPetTime);
        }
    }

    public void SetTeach(TriggerTeachEnum teachEnum) {
        switch (teachEnum) {
            case TriggerTeachEnum.Climb:
                // Both tutorials only run in chapter 0. Climb picks the forward or cross variant
                // from the control kind, and ChangePet does nothing more here.
                if (DataManager.Instance.savePassChapterI != 0) {
                    return;
                }
                if (DataManager.Instance.controlKind == 0 || DataManager.Instance.controlKind == 1) {
                    DataManager.Instance.SetStartTeach(tutorialClimbForward);
                }
                else if (DataManager.Instance.controlKind == 2) {
                    DataManager.Instance.SetStartTeach(tutorialClimbCorss);
                }
                break;
            case TriggerTeachEnum.ChangePet:
                if (DataManager.Instance.savePassChapterI != 0) {
                    return;
                }
                break;
        }
    }

    public void SetOrganTip() {
        DataManager.Instance.ShowFinger(tipInfoOrgan);
    }

    private void UpdateDisplay2(int index,int level) {
        // The name comes from hero `index` at its saved level, while the level text and the slot-2
        // check use the `level` argument.
        textHeroName.text = string.Format("{0}  {1}:{2}", ConfigData.Instance().roleConfigData[index][DataManager.Instance._savePlayers[index].level].name, LocalizationManager.GetInstance.GetValue("Level"), level);
        if (!LevelManger.Instance.CurIsUsePet) {
            for (int i = 0; i < 2; i++) {
                imgSkill[i].sprite = DataManager.Instance.playerSkillSprite[DataManager.Instance.curPlayerI].normalSkillSprites[i];
            }
            if (level < 3) {
                objSkill[1].SetActive(false);
            }
            else {
                objSkill[1].SetActive(true);
            }
        }
        else {
            for (int i = 0; i < 2; i++) {
                imgSkill[i].sprite = DataManager.Instance.petSkillSprite[DataManager.Instance.curPetI].normalSkillSprites[i];
            }
            objSkill[1].SetActive(true);
        }
    }

    private void RefreshSkillCd() {
        // Clears only the hero cooldowns after a revive; pet cooldowns keep running.
        for (int i = 0; i < skillCD.Length; i++) {
            skillCD[i] = 0;
        }
    }

    public void ReviveVideo() {
        // A video revive needs both a daily count below the config limit and a per-chapter count
        // that is non-zero; the tip explains which one blocked it.
        if (DataManager.Instance.curReviveVideoCnt >= DataManager.Instance.ReviveVideoShowCntConfig || DataManager.Instance.chapterReviveVideoCnt[DataManager.Instance.selectChapterI] == 0) {
            if (DataManager.Instance.curReviveVideoCnt >= DataManager.Instance.ReviveVideoShowCntConfig) {
                DataManager.Instance.ShowVideoTip(LocalizationManager.GetInstance.GetValue("DayCntNotEnough"), transform);
            }
            else {
                DataManager.Instance.ShowVideoTip(LocalizationManager.GetInstance.GetValue("ChapterCntNotEnough"), transform);
            }
            return;
        }
        TimeScale.SetPause(true);
        // Ad id is -101 minus the chapter index; chapter 3 gives -104. The game stays paused until
        // one of the two callbacks runs.
        bool isShowSucceed = DataManager.Instance.OnVideoGiftPackgeClick(-101 - DataManager.Instance.selectChapterI, transform, () => {
            HideAllUI(false);
            tfRevive.gameObject.SetActive(false);
            isRevive = true;
            Player.Instance.SetRelive();
            RefreshSkillCd();
            if (reviveTime < 3) {
                reviveTime++;
            }
            // On success, the daily count goes up and the chapter count is set to 0, which blocks
            // a second video revive in this chapter. Both are saved to PlayerPrefs.
            DataManager.Instance.curReviveVideoCnt++;
            DataManager.Instance.chapterReviveVideoCnt[DataManager.Instance.selectChapterI] = 0;
            PlayerPrefs.SetInt("curReviveVideoCnt", DataManager.Instance.curReviveVideoCnt);
            PlayerPrefs.SetInt("chapter" + DataManager.Instance.selectChapterI + "ReviveVideo", 0);
            TimeScale.SetPause(false);
        }, () => {
            TimeScale.SetPause(false);
            
        });
    }
}
