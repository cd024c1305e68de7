/*
 * Baltan boss behaviour, layered on Boss: it changes how attacks and skills are chosen, when hits
 * land and which hurt animation plays. CatchPlayer sets isCatchPlayer when the grab takes hold,
 * and the next ChoseNextAttack answers with attack 2 and no cooldown, then clears the flag. Weak
 * and angry states scale cooldowns, weakness also blocks skills, and anger suppresses hurt
 * animations.
 */
using UnityEngine;

public class Baltan : Boss
{
    /// <summary>
    /// Runtime only; set by SetCatchPlayer and read once by ChoseNextAttack.
    /// </summary>
    [System.NonSerialized]
    public bool isCatchPlayer;
    public Transform catchPoint;//抓住玩家的固定点

    /// <summary>
    /// Clears the grab flag so a new life never starts with a pending catch attack.
    /// </summary>
    protected override void SubInit()
    {
        isCatchPlayer = false;
    }

    public void SetCatchPlayer()
    {
        isCatchPlayer = true;
    }

    /// <summary>
    /// 下一个攻击
    /// </summary>
    public override void ChoseNextAttack()
    {
        if (attacks.Length <= 0)
            return;
        // After a grab, attack 2 follows at once with no cooldown; it is read from attacks, so the
        // array needs at least three entries.
        if (isCatchPlayer)
        {
            CurAttack = 2;
            curAttackCD = 0;
            attackRadius = attacks[CurAttack].skillRadius;
        }
        else
        {
            // The upper bound is exclusive, so with three attacks the roll gives 0 or 1 and index
            // 2 is left to the catch. With one attack the range is empty and 0 comes back.
            CurAttack = UnityEngine.Random.Range(0, attacks.Length - 1);
            curAttackCD = attackCD;
            attackRadius = attacks[CurAttack].skillRadius;
        }
        isCatchPlayer = false;
        // With attackCD 4: weak gives 4 + 4 = 8, angry gives 4 - 2 = 2.
        if (isWeak)
        {
            curAttackCD += attackCD;
        }
        else if (isAnger)
        {
            curAttackCD -= attackCD * 0.5f;
        }
    }

    public override void ChoseNextSkill()
    {
        base.ChoseNextSkill();
        // Anger halves the cooldown the base set, e.g. skillCd 6 leaves 3.
        if (isAnger)
        {
            curSkillCD -= skills[CurSkill].MidSkill.skillCd * 0.5f;
        }
    }

    /// <summary>
    /// 能否释放技能
    /// </summary>
    /// <returns></returns>
    public override bool SetSkill()
    {
        // A weak Baltan never starts a skill; otherwise the base rules decide.
        if (isWeak)
        {
            return false;
        }
        else
        {
            return base.SetSkill();
        }
    }

    /// <summary>
    /// 是否能受击（在攻击受击）
    /// </summary>
    /// <returns></returns>
    protected override bool GetIsCanReceive(AttackParam attackParam)
    {
        // Any listed state makes the hit miss entirely: not yet born, dead, defending, in QTE
        // phases or guiding, or out of HP past deadTm.
        if (!isBorned
            || isDead
            || curStateType == StateType.Defense
            || isQteOver
            || curStateType == StateType.QteNormalC
            || isInQteA
            || isGuiding
            || (isNoHp && Time.time >= deadTm))
        {
            return false;
        }
        return true;
    }

    protected override void GetDefense(AttackParam attackParam)
    {
        // Blocking is switched off in all three QTE states, so hits there are never defended.
        if (curStateType == StateType.QteNormalA || curStateType == StateType.QteNormalB || curStateType == StateType.QteNormalC)
        {
            isDefense = false;
        }
        else
        {
            base.GetDefense(attackParam);
        }
    }

    /// <summary>
    /// 设置受击动作
    /// </summary>
    /// <returns></returns>
    protected override bool GetIsCanSetHurtAnimation(AttackParam attackParam)
    {
        // Attacks, skills and waking up are not interrupted while HP remains; a killing blow still
        // gets its animation.
        if (curStateType == StateType.Attack || curStateType == StateType.Skill || curStateType == StateType.WakeUp)
        {
            if (curHp > 0)
            {
                return false;
            }
        }
        // During a QTE run the hit moves it on to phase B instead of playing a hurt animation.
        if (isQteRun)
        {
            SetQteB();
            return false;
        }
        return true;
    }

    protected override void GetHurtAnimation(AttackParam attackParam)
    {
        CurHurtType = HurtType.None;
        // Hurt type is cleared first, so every early return leaves None; anger and hits with no
        // hurt type play nothing.
        if (attackParam.hurtType == HurtType.None || isAnger)
        {
            return;
        }
        else if (curStateType == StateType.Controlled || curStateType == StateType.Adsorption || Player.Instance.stateType == PlayerStateType.FatalSkill)
        {
            // Controlled, adsorbed, or hit during the player's fatal skill: the hurt gate is
            // forced open for this hit.
            if (attackParam.hurtType != HurtType.None)
            {
                isCanHurt = true;
            }
        }
        if (!isCanHurt)
        {
            return;
        }
        // The gate is single-use: it closes here and the hurt timer restarts from SetHurtTime.
        isCanHurt = false;
        curHurtTime = SetHurtTime;
        if (curStateType != StateType.Hurt)
            CurHurtType = attackParam.hurtType;
        else
        {
            // Already hurt and airborne (or flagged FlyHurt): a further FlyHurt becomes InFlyHurt,
            // any other type passes through unchanged.
            if (CurHurtType == HurtType.FlyHurt || !isGround)
            {
                if (attackParam.hurtType == HurtType.None || attackParam.hurtType == HurtType.FlyHurt)
                    CurHurtType = HurtType.InFlyHurt;
                else
                    CurHurtType = attackParam.hurtType;
            }
            else
                CurHurtType = attackParam.hurtType;
        }
    }

    /// <summary>
    /// 能否被抓住
    /// </summary>
    /// <returns></returns>
    public override bool GetIsCanBeAdsorption()
    {
        // A grab needs Baltan alive and born, not attacking or casting, not guiding, and on the
        // same board as its target.
        return isBorned
            && curHp > 0
            && curStateType != StateType.Attack
            && curStateType != StateType.Skill
            && IsOnSameBoard(target.curGroundBoard)
            && !isGuiding;
    }
}
