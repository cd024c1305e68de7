/*
 * Boss rules for GeErZan. It adjusts attack and skill cooldowns for the weak and anger modes,
 * refuses skills while weak, and narrows when hits are received, blocked or animated. Its stagger
 * type depends on whether it is already hurt or airborne.
 */
using UnityEngine;

public class GeErZanBoss : Boss
{
    public override void ChoseNextAttack()
    {
        base.ChoseNextAttack();

        // Weak adds a full attackCD and anger removes half of one after the base choice: with
        // attackCD at 4, curAttackCD rises by 4 when weak or falls by 2 when angry.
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

        if (isAnger)
        {
            // Anger cuts the chosen skill's cooldown in half; a skillCd of 10 becomes 5 less.
            curSkillCD -= skills[CurSkill].MidSkill.skillCd * 0.5f;
        }
    }

    public override bool SetSkill()
    {
        if (isWeak)
        {
            return false;
        }
        return base.SetSkill();
    }

    protected override bool GetIsCanReceive(AttackParam attackParam)
    {
        // Hits are ignored before birth, when dead, while defending, after a QTE finishes, in
        // QteNormalC or QTE A, while guiding, and once HP is gone and deadTm has passed.
        if (!isBorned || isDead || curStateType == StateType.Defense || isQteOver || curStateType == StateType.QteNormalC || isInQteA || isGuiding ||
            (isNoHp && Time.time >= deadTm))
        {
            return false;
        }
        return true;
    }

    protected override void GetDefense(AttackParam attackParam)
    {
        // In all three QTE states, defense is forced off without calling the base logic.
        if (curStateType == StateType.QteNormalA || curStateType == StateType.QteNormalB || curStateType == StateType.QteNormalC)
        {
            isDefense = false;
        }
        else
        {
            base.GetDefense(attackParam);
        }
    }

    protected override bool GetIsCanSetHurtAnimation(AttackParam attackParam)
    {
        // While alive in Attack, Skill or WakeUp, it gets no hurt animation. During a QTE run, a
        // hit moves the QTE on to B instead.
        if (curStateType == StateType.Attack || curStateType == StateType.Skill || curStateType == StateType.WakeUp)
        {
            if (curHp > 0)
            {
                return false;
            }
        }
        if (isQteRun)
        {
            SetQteB();
            return false;
        }
        return true;
    }

    protected override void GetHurtAnimation(AttackParam attackParam)
    {
        // 默认不硬直
        CurHurtType = HurtType.None;

        if (attackParam.hurtType == HurtType.None || isAnger)
        {
            return;
        }

        if (curStateType == StateType.Controlled || curStateType == StateType.Adsorption || Player.Instance.stateType == PlayerStateType.FatalSkill)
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
        else
        {
            // Each stagger uses up isCanHurt and restarts the hurt timer.
            isCanHurt = false;
            curHurtTime = SetHurtTime;
            if (curStateType != StateType.Hurt)
            {
                CurHurtType = attackParam.hurtType;
            }
            else
            {
                // A hit during Hurt while airborne or in FlyHurt turns a FlyHurt hit into
                // InFlyHurt; any other type is kept.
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
            }
        }
    }

    public override bool GetIsCanBeAdsorption()
    {
        // It can be drawn in only once born, alive, not attacking or using a skill, on its
        // target's board and not guiding.
        return (isBorned && curHp > 0 && curStateType != StateType.Attack && curStateType != StateType.Skill && IsOnSameBoard(target.curGroundBoard) && !isGuiding);
    }
}
