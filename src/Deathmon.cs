/*
 * A flying Boss that hovers normalH above the point GetPoint returns for the player's position. It
 * sums damage over windows of countHurtTm seconds. Once a window's total reaches damagePercent of
 * HP, it raises isCanSetFlyDown. Anger shortens attack and skill cooldowns, while weakness
 * lengthens attack cooldowns and blocks skills. It also narrows when hits land and which hurt
 * reaction plays, and sends the boss to Fly when the player dies or is bitten.
 */
using UnityEngine;
using DG.Tweening;
using System;
public class Deathmon : Boss
{
    [NonSerialized]
    public float normalHeight;
    public float normalH = 4;
    public float downSpeed = 2; 
    [NonSerialized]
    public bool isReachH = false;

    [NonSerialized]
    public bool isCanSetFlyDown = false;   //是否可以下落
    public float countHurtTm = 5;          //计算伤害的间隔时间
    private float nextCountTm;
    private float curDamage;
    [Range(0f, 1f)]
    public float damagePercent = 0.5f;     //计算伤害到某个百分比后会被击落

    protected override void SubInit()
    {
        isReachH = false;
        // The first damage window ends countHurtTm seconds after initialisation.
        nextCountTm = Time.time + countHurtTm;
        curDamage = 0;
        isCanSetFlyDown = false;
        Vector3 pos = Player.Instance.curTransform.position;
        Vector3 p = GetPoint(pos);
        normalHeight = p.y + normalH;
    }

    protected override void UpdateSub()
    {
        // The running total is discarded every countHurtTm seconds, so only damage within one
        // window counts towards knocking the boss down.
        if (Time.time >= nextCountTm)
        { 
            nextCountTm = Time.time + countHurtTm;
            curDamage = 0;
        }
    }

    public override void ChoseNextAttack()
    {
        base.ChoseNextAttack();
        // Example: with attackCD 2, weakness adds 2 to the cooldown chosen by the base class, and
        // anger takes 1 off it.
        if (isWeak) { curAttackCD += attackCD; }
        else if (isAnger) { curAttackCD -= attackCD * 0.5f; }
    }

    public override void ChoseNextSkill()
    {
        base.ChoseNextSkill();
        // Anger removes half of the chosen skill's MidSkill.skillCd.
        if (isAnger) { curSkillCD -= skills[CurSkill].MidSkill.skillCd * 0.5f; }
    }

    /// <summary>
    /// 设置技能
    /// </summary>
    public override bool SetSkill()
    {
        if (isWeak) { return false; }
        return base.SetSkill();
    }

    public override void SetBack()
    {
        // The checks run in priority order, and the first match decides the state; only when none
        // match does backRate choose between Back and Fly.
        if (isComeIdle) { isComeIdle = false; ChangeStateOut(StateType.MoveToTrack); return; }
        if (isMoveToTrack) { ChangeStateOut(StateType.MoveToTrack); return; }
        if (isIgnoreCd) { ChangeStateOut(StateType.MoveToAttack); return; }
        if (isEscape) { ChangeStateOut(StateType.Escape); return; }
        if (isFear) { ChangeStateOut(StateType.Fear); return; }
        if (isGravity) { ChangeStateOut(StateType.Down); return; }
        // With backRate 0.3, about 30% of calls go to Back for backStateTime seconds, and the rest
        // go to Fly.
        if (UnityEngine.Random.Range(0f, 1f) <= backRate)
        {
            backTime = backStateTime;
            ChangeStateOut(StateType.Back);
        }
        else
        {
            ChangeStateOut(StateType.Fly);
        }
    }

    /// <summary>
    /// 是否能够受到攻击
    /// </summary>
    protected override bool GetIsCanReceive(AttackParam attackParam)
    {
        if (!isBorned || isDead || isQteOver || curStateType == StateType.QteNormalC
            || isInQteA || isGuiding || (isNoHp && Time.time >= deadTm)) { return false; }
        return true;
    }

    /// <summary>
    /// 是否完全免疫伤害
    /// </summary>
    protected override void GetDefense(AttackParam attackParam)
    {
        // This only clears isDefense and never blocks damage itself.
        if (isDefense) { isDefense = false; }
    }

    /// <summary>
    /// 是否能被受击
    /// </summary>
    protected override bool GetIsCanSetHurtAnimation(AttackParam attackParam)
    {
        //攻击或技能阶段的时，后撤步禁止被打断
        if (curStateType == StateType.Attack || curStateType == StateType.Skill || curStateType == StateType.WakeUp)
        {
            // Attack, Skill and WakeUp are not interrupted by a hurt animation while HP remains.
            if (curHp > 0) { return false; } 
        }
        if (isQteRun)
        {
            // During a QTE every hit advances to QTE B instead of playing a hurt animation.
            SetQteB();
            return false;
        }
        return true;
    }

    /// <summary>
    /// 获取受击特效
    /// </summary>
    protected override void GetHurtAnimation(AttackParam attackParam)
    {
        // Starting from None means the early returns below leave no hurt reaction.
        CurHurtType = HurtType.None;
        curDamage += hurtNum;
        // Example: with HP 1000 and damagePercent 0.5, 500 damage inside one window sets
        // isCanSetFlyDown; in this class only SubInit clears it.
        if (!isCanSetFlyDown && curDamage >= damagePercent * HP)
        {
            nextCountTm = Time.time + countHurtTm;
            curDamage = 0;
            isCanSetFlyDown = true;
        }

        // Anger and hits without a hurt type still count towards damage, but never trigger a
        // reaction.
        if (attackParam.hurtType == HurtType.None || isAnger) { return; }
        //只有在特殊条件改变下才能获取受击
        if (curStateType == StateType.Controlled || curStateType == StateType.Adsorption || Player.Instance.stateType == PlayerStateType.FatalSkill)
        {
            // Being controlled, adsorbed, or hit during the player's fatal skill overrides the
            // hurt throttle.
            if (attackParam.hurtType != HurtType.None) { isCanHurt = true;  }
        }

        if (!isCanHurt) { return; }
        // After one reaction the next waits SetHurtTime seconds, counted down in Boss.SubUpdate.
        isCanHurt = false;
        curHurtTime = SetHurtTime;
        if (curStateType != StateType.Hurt)
        {
            CurHurtType = attackParam.hurtType;
            // Without gravity (flying) every reaction becomes InFlyHurt.
            if (!isGravity) { CurHurtType = HurtType.InFlyHurt; }
        }
        else
        {
            // Already hurt and launched or off the ground: None or FlyHurt becomes InFlyHurt so
            // the boss is not re-launched.
            if (CurHurtType == HurtType.FlyHurt || !isGround)
            {
                if (attackParam.hurtType == HurtType.None || attackParam.hurtType == HurtType.FlyHurt)
                {
                    CurHurtType = HurtType.InFlyHurt;
                }
                else
                {
                    CurHurtType = attackParam.hurtType;
                }
            }
            else
            {
                CurHurtType = attackParam.hurtType;
            }
            if (!isGravity) { CurHurtType = HurtType.InFlyHurt; }
        }
    }

    public override bool GetIsCanBeAdsorption()
    {
        return isBorned && curHp > 0 && isGravity
            && curStateType != StateType.Attack && curStateType != StateType.Skill
            && IsOnSameBoard(target.curGroundBoard) && !isGuiding;
    }

    public override bool GetIsCanBeGrab()
    {
        // Grabbing adds two more conditions to adsorption: no ice debuff, and being on the track.
        return isBorned && curHp > 0 && IsOnSameBoard(target.curGroundBoard)
            && isGravity && curStateType != StateType.Attack && curStateType != StateType.Skill
            && !isGuiding && !curEnemyDeBuff.ContainsKey(AttackBuff.AttackIce) && isOnTrack;
    }

    /// <summary>
    /// 玩家死亡后剔除敌人
    /// </summary>
    public override void SetProvokeWhenDead(bool isDead)
    {
        isPlayerDead = isDead;
        // A boss that still has HP leaves via Fly when the player dies.
        if (isPlayerDead) { if (!isNoHp) { ChangeStateOut(StateType.Fly); } }
    }

    /// <summary>
    /// 玩家隐身后剔除敌人
    /// </summary>
    public override void SetAwayWhenBite(bool isBite)
    {
        isPlayerBite = isBite;
        if (isPlayerBite) { if (!isNoHp) { ChangeStateOut(StateType.Fly); } }
    }

}
