/*
 * Extends Enemy with hit throttling, HP-threshold anger and QTE phases, and a weak state that
 * follows anger. Each frame SubUpdate calls the UpdateSub hook and turns an expired anger into
 * weakness. It then checks angerHpLevels and starts a pending QTE when the player and the debuffs
 * allow it. Otherwise it counts down the hurt and QTE cooldowns or checks qteHpLevels.
 * CheckHpToSetQte only raises isCanSetQte; SubUpdate consumes that flag to start the QTE through
 * SceneManager, Player and the game panel, and SetQteOver starts the cooldown afterwards.
 */
using UnityEngine;
using DG.Tweening;
using System;
public class Boss : Enemy
{
    /// <summary>
    /// Counted down in SubUpdate while isCanHurt is false; at 0 or below, hurting is allowed again.
    /// </summary>
    [NonSerialized]
    public float curHurtTime = 0;        //上一次受击的时间
    public float SetHurtTime = 10;       //受击间隔
    protected bool isCanHurt = true; //是否能受击
    /// <summary>
    /// Set when a QTE HP threshold is crossed; it blocks further threshold checks until SetQteOver
    /// clears it.
    /// </summary>
    private bool isNoticeToUI;
    [NonSerialized]
    public bool isCanCheckQte = true;    //是否可以触发qte 
    public float qteCd;                  //qte之间间隔
    private float curQteCd;

    [NonSerialized]
    public bool isAnger;         //是否是暴走状态
    [NonSerialized]
    public bool isWeak = false;  //是否是虚弱状态
    [NonSerialized]
    public float endWeakTm;      //虚弱结束时间
    public float weakTmAfterAnger = 10;    //虚弱状态持续时间
    /// <summary>
    /// Fractions of HP, used in order through angerHpIndex; with {0.5, 0.2} and HP 1000, anger
    /// starts at 500 and again at 200.
    /// </summary>
    public float[] angerHpLevels;
    [NonSerialized]
    public int angerHpIndex = 0;

    private float endAngerTm;      //暴走状态结束时间
    public float angerTm = 10;    //暴走持续时间
    [NonSerialized]
    public bool isCanCheckQteHp;
    [NonSerialized]
    public bool isCanCheckAngerHp;
    [NonSerialized]
    public bool isCanCheckWeakTm;

    protected override void InitData()
    {
        curHurtTime = 0;
        isCanHurt = true;

        isCanCheckQte = true;
        isNoticeToUI = false;
        isQteOver = false;

        isAnger = false;
        isWeak = false;
        isCanCheckQteHp = true;
        isCanCheckAngerHp = true;
        isCanCheckWeakTm = true;
        angerHpIndex = 0;
        // Runs last, so subclasses can override any flag reset above.
        SubInit();
    }

    protected virtual void SubInit()
    { 
    
    }

    protected override void SubUpdate()
    {
        // The subclass hook runs every frame, before the anger and QTE checks, even on frames
        // where the QTE start returns early.
        UpdateSub();
        //检查BOSS是否处于虚弱状态
        if (isAnger && Time.time > endAngerTm && isCanCheckWeakTm)
        {
            // Anger lasts angerTm seconds from when CheckHpToSetAnger started it; after that, if
            // isCanCheckWeakTm allows, the boss goes straight into weakness.
            isAnger = false;
            SetWeak();
        }
        //检查血量是否到了下一阶段，进入暴走状态
        CheckHpToSetAnger();

        //检查血量是否到了下一阶段，进入QTE状态
        if (curHp>0 && isCanSetQte && Player.Instance.isCanBeInterrupt() && !LevelManger.Instance.CurIsUsePet && !curEnemyDeBuff.ContainsKey(AttackBuff.AttackIce) && !curEnemyDeBuff.ContainsKey(AttackBuff.Dizziness))
        {
            // Clearing the flag starts the QTE only once per threshold, and the return skips this
            // frame's cooldown countdowns.
            isCanSetQte = false;
            SceneManager.Instance.SetQte();
            Player.Instance.SetQTEBoss(this);
            Singleton<UIManager>.mInstance.panelGame.SetQte(true);
            return;
        }

        //检测玩家QTE结束boss受击时间
        if (!isCanHurt)
        {
            curHurtTime -= Time.deltaTime;
            if (curHurtTime <= 0) { isCanHurt = true; }
        }
        //检测QTE的时间间隔
        if (!isCanCheckQte)
        {
            // While the player is dead the QTE cooldown stays frozen.
            if (isPlayerDead) { return; }
            curQteCd -= Time.deltaTime;
            if (curQteCd < 0) { isCanCheckQte = true; }
        }
        else
        {
            CheckHpToSetQte();
        }
    }

    protected virtual void UpdateSub() { }

    // 检查血量是否到了下一阶段，进入暴走状态
    private void CheckHpToSetAnger()
    {
        // No anger while a QTE runs, the player is dead, every level has been used, or the check
        // is turned off.
        if (isQteRun || isPlayerDead || angerHpIndex >= angerHpLevels.Length || !isCanCheckAngerHp) { return; }
        if (curHp <= HP * angerHpLevels[angerHpIndex])
        {
            // The index advances, so each level fires once; with angerTm 10 and Time.time 30,
            // anger ends after 40.
            angerHpIndex++;
            isAnger = true;
            isWeak = false;
            endAngerTm = Time.time + angerTm;
            ChangeStateOut(StateType.Anger);
        }
    }

    // 检查血量是否到了下一阶段，进入qte状态
    private void CheckHpToSetQte()
    {
        if (isPlayerDead || isNoticeToUI || !isCanCheckQteHp) { return; }
        // Example: with qteHpLevels[hpIndex] at 0.7 and HP 1000, the QTE is armed once curHp is
        // 700 or lower.
        if (curHp <= HP * qteHpLevels[hpIndex])
        {
            hpIndex++;
            isNoticeToUI = true;
            isCanSetQte = true;
            isQteOver = false;
        }
    }

    public override void SetQteOver()
    {
        // Past the last QTE level nothing is reset, so isNoticeToUI stays set and no further QTE
        // thresholds are checked.
        if (hpIndex >= qteHpLevels.Length) { return; }
        // A zero curHurtTime lets the next SubUpdate countdown allow hurting again right away.
        curHurtTime = 0;
        isCanCheckQte = false;
        curQteCd = qteCd;
        isNoticeToUI = false;
    }

    public override void SetBossPos()
    {
        // bossPosAdjust is an offset in the target's local space.
        curTransform.position = target.curTransform.TransformPoint(this.bossPosAdjust);
        Rotate(Vector3.right);
        isGravity = true;
        isCanQteAUp = true;
        isQteRun = true;
    }
    public override void SetBlock(bool isBlock)
    {
        if (this.blockCollider == null) { return; }
        this.blockCollider.SetActive(isBlock);
    }

    /// <summary>
    /// 设置真实伤害
    /// </summary>
    protected override void SetRealHurt(AttackParam attackParam)
    {
        // After base damage, running out of HP allows hurting again and ends a running QTE, hiding
        // the panel's QTE display.
        base.SetRealHurt(attackParam);
        if (isNoHp)
        {
            isCanHurt = true;
            if (isQteRun)
            {
                isQteOver = true;
                Singleton<UIManager>.mInstance.panelGame.SetQte(false);
            }
        }
    }

    /// <summary>
    /// Left empty, so this class shows no blood through this hook.
    /// </summary>
    protected override void ShowBlood()
    {

    }

    protected override bool GetIsCanShowHurt(AttackParam attackParam)
    {
        if (isQteRun && isNoHp) { return false; }
        return base.GetIsCanShowHurt(attackParam);
    }

    public void SetWeak()
    {
        isWeak = true;
        // Weakness adds 5 to the current attack cooldown before switching to the Weak state.
        curAttackCD += 5;
        endWeakTm = Time.time + weakTmAfterAnger;
        ChangeStateOut(StateType.Weak);
    }
}
