/*
 * Belial boss behaviour, layered on Boss: it may back-jump away from a frontal hit instead of
 * taking it, and the BackJump animator state then leads into a skill or Provoke. When HP drops
 * under half it turns violent and draws skills from a second pool. A completed back jump sets
 * isBackJumpSuccess, which makes the next ChoseNextSkill use skill 1 at zero cooldown and then
 * clears it.
 */
using UnityEngine;

public class Belial : Boss
{
    /// <summary>
    /// Chance from 0 to 1 that a frontal hit triggers a back jump.
    /// </summary>
    [Range(0,1)]
    public float backJumpRate;
    [System.NonSerialized]
    public bool isBackJumpSuccess;
    /// <summary>
    /// Only z (backward push) and y (lift) are used; x is ignored.
    /// </summary>
    public Vector3 backJumpForce;
    [System.NonSerialized]
    public bool isViolent;

    protected override void SubInit()
    {
        // Both runtime flags start false on each init, so violence and the back-jump follow-up
        // never carry over.
        isBackJumpSuccess = false;
        isViolent = false;
    }

    protected override void UpdateSub()
    {
        // One-way switch: once curHp falls below HP * 0.5 (e.g. under 500 of 1000), isViolent
        // stays true until SubInit runs again.
        if (!isViolent)
        {
            if (curHp < HP * 0.5f)
            {
                isViolent = true;
            }
        }
    }

    /// <summary>
    /// 下一个攻击
    /// </summary>
    public override void ChoseNextAttack()
    {
        if (attacks.Length <= 0)
            return;
        // Only attacks 0 and 1 are drawn, whatever the array length.
        CurAttack = UnityEngine.Random.Range(0, 2);
        curAttackCD = attackCD;
        attackRadius = attacks[CurAttack].skillRadius;
        if (isWeak)
        {
            curAttackCD += attackCD;
        }
        else if (isAnger)
        {
            curAttackCD -= attackCD * 0.5f;
        }
    }

    /// <summary>
    /// 下一个技能
    /// </summary>
    public override void ChoseNextSkill()
    {
        if (skills.Length <= 0)
            return;
        // Skill 1 with no cooldown follows a completed back jump.
        if (isBackJumpSuccess)
        {
            CurSkill = 1;
            curSkillCD = 0;
            skillRadius = skills[CurSkill].MidSkill.skillRadius;
        }
        else
        {
            // Calm Belial draws skills 0 or 1; violent Belial draws from 2 up to the last index,
            // so that needs at least three skills.
            if (!isViolent)
                CurSkill = UnityEngine.Random.Range(0, 2);
            else
                CurSkill = UnityEngine.Random.Range(2, skills.Length);
            curSkillCD = skills[CurSkill].MidSkill.skillCd;
            skillRadius = skills[CurSkill].MidSkill.skillRadius;
        }
        // The back-jump follow-up is used once: the flag is cleared on both paths.
        isBackJumpSuccess = false;
        // Anger halves the chosen cooldown, e.g. skillCd 8 becomes 4.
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
        if (!isBorned
            || isDead
            || curStateType == StateType.Defense
            || curStateType == StateType.BackJump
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

    /// <summary>
    /// 攻击判定
    /// </summary>
    protected override bool AttackToSet(AttackParam attackParam)
    {
        // Only the z offset to the target is compared with forward, so "in front" means ahead
        // along z, under 90 degrees.
        if (Vector3.Angle(new Vector3(0, 0, target.curTransform.position.z - curTransform.position.z), curTransform.forward) < 90)
        {
            // Attacks and skills are never broken off for a back jump.
            if (curStateType != StateType.Attack && curStateType != StateType.Skill)
            {
                // Random 0 to 99 against backJumpRate * 100: with 0.3 the jump fires on rolls 0 to
                // 30. It also needs gravity on and no control or adsorption.
                if (UnityEngine.Random.Range(0, 100) <= backJumpRate * 100 && isGravity 
                    && curStateType != StateType.Controlled && !isAdsorptionState)
                {
                    // Force points backward by backJumpForce.z and up by backJumpForce.y.
                    Vector3 dir = -curTransform.forward.normalized * backJumpForce.z + Vector3.up * backJumpForce.y;
                    AddForce(dir);
                    ChangeStateOut(StateType.BackJump);

                    // Returns false instead of true once the jump starts, so this hit is not set.
                    return false;
                }
            }
        }
        return true;
    }

    protected override void GetDefense(AttackParam attackParam)
    {
        // No blocking in QTE states; otherwise the base decides.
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
        // Attacks, skills and waking up keep playing unless this hit leaves HP at zero or below.
        if (curStateType == StateType.Attack || curStateType == StateType.Skill || curStateType == StateType.WakeUp)
        {
            if (curHp > 0)
            {
                return false;
            }
        }
        // A QTE run turns the hit into a move to phase B.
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
        // No hurt animation while angry or for hits with no hurt type.
        if (attackParam.hurtType == HurtType.None || isAnger)
        {
            return;
        }
        else if (curStateType == StateType.Controlled || curStateType == StateType.Adsorption || Player.Instance.stateType == PlayerStateType.FatalSkill)
        {
            if (attackParam.hurtType != HurtType.None)
            {
                isCanHurt = true;
            }
        }
        if (!isCanHurt)
        {
            return;
        }
        // The gate closes after one hurt animation and the hurt timer restarts.
        isCanHurt = false;
        curHurtTime = SetHurtTime;
        if (curStateType != StateType.Hurt)
            CurHurtType = attackParam.hurtType;
        else
        {
            // An airborne or FlyHurt state turns a new FlyHurt into InFlyHurt; other types play as
            // given.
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
        // Grab allowed only while alive, born, not attacking or casting, not guiding and on the
        // target's board.
        return isBorned
            && curHp > 0
            && curStateType != StateType.Attack
            && curStateType != StateType.Skill
            && IsOnSameBoard(target.curGroundBoard)
            && !isGuiding;
    }
}
