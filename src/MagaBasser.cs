/*
 * Boss that alternates between ground and flight, with isGravity false meaning airborne. Damage
 * from hits outside a player QTE accumulates, and at 20% of HP a flag is set that lets the move
 * state make it jump. While it is airborne, that same flag knocks it down through HurtDown, and
 * every hurt becomes InFlyHurt. UpdateSub ends a flight with FlyDown once endFlyTime has passed
 * outside a player QTE. Attack and skill choice, retreat and the grab and adsorption checks all
 * depend on whether it is grounded.
 */
using UnityEngine;
using System;

public class MagaBasser : Boss
{
    /// <summary>
    /// 当前地面状态下伤害量
    /// </summary>
    [NonSerialized]
    public int curGroundDamage;
    /// <summary>
    /// 是否可以离地
    /// </summary>
    [NonSerialized]
    public bool isCanSetFly;
    /// <summary>
    /// 飞行时间
    /// </summary>
    public float flyTime =15;
    /// <summary>
    /// 结束飞行的时间
    /// </summary>
    [NonSerialized]
    public float endFlyTime;

    /// <summary>
    /// With endFlyTime at 0, a Fly state entered without a later end time ends on the next check.
    /// </summary>
    protected override void SubInit()
    {
        isCanSetFly = false;
        curGroundDamage = 0;
        endFlyTime = 0;
    }
    protected override void UpdateSub()
    {
        // All four conditions are required: time is up, the player is not in a QTE, the boss is
        // not under gravity, and it is in Fly.
        if (Time.time >= endFlyTime && Player.Instance.stateType != PlayerStateType.QTE && !isGravity && curStateType == Enemy.StateType.Fly)
        {
            ChangeStateOut(Enemy.StateType.FlyDown);
        }
    }

    protected override void IsColliderWall()
    {
        if (curStateType == Enemy.StateType.Fly)
        {
            // While flying, walls are probed by two rays, left and right, cast from 0.3 above the
            // ground point and reaching 0.2 past the controller radius.
            if (Physics.Raycast(groundPoint.position + Vector3.up * 0.3f, curTransform.right, out colliderHit, 0.2f + characterControllerRadius, ConstData.GroundLayerMask)
                || Physics.Raycast(groundPoint.position + Vector3.up * 0.3f, -curTransform.right, out colliderHit, 0.2f + characterControllerRadius, ConstData.GroundLayerMask))
            {
                isCollideWall = true;
                colliderTF = colliderHit.transform;
            }
            else
            {
                isCollideWall = false;
                colliderTF = null;
            }
        }
        else
        {
            base.IsColliderWall();
        }
    }
    /// <summary>
    /// 选择下一个技能
    /// </summary>
    public override void ChoseNextAttack()
    {
        // An empty array changes nothing, and cooldown and radius keep their previous values.
        if (attacks.Length <= 0)
        {
            return;
        }
        if (isGravity)
        {
            // Integer Random.Range excludes the max, so on the ground with 3 attacks this yields 0
            // or 1 and the last index is not chosen.
            CurAttack = UnityEngine.Random.Range(0, attacks.Length - 1);
        }
        else
        {
            // In the air, attack index 2 is always used, which requires at least three attacks.
            CurAttack = 2;
        }
        curAttackCD = attackCD;
        attackRadius = attacks[CurAttack].skillRadius;
        // Example with attackCD 4: a weak boss waits 8, an angry one 2, otherwise 4.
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
    /// 选择下一个大招
    /// </summary>
    public override void ChoseNextSkill()
    {
        if (skills.Length <= 0)
        {
            return;
        }
        if (isGravity)
        {
            // Ground skills are indices 0 and 1 and air skills run from 2 to the last, so at least
            // three skills are required.
            CurSkill = UnityEngine.Random.Range(0, 2);
        }
        else
        {
            CurSkill = UnityEngine.Random.Range(2, skills.Length);
        }

        curSkillCD = skills[CurSkill].MidSkill.skillCd;
        skillRadius = skills[CurSkill].MidSkill.skillRadius;
        // Anger halves the skill cooldown, e.g. 10 becomes 5.
        if (isAnger)
        {
            curSkillCD -= skills[CurSkill].MidSkill.skillCd * 0.5f;
        }

    }
    public override bool SetSkill()
    {
        // A weak boss never casts a skill.
        if (isWeak)
        {
            return false;
        }
        return base.SetSkill();
    }
    /// <summary>
    /// 怪物返回
    /// </summary>
    public override void SetBack()
    {
        // In the air, retreating means going back to Fly.
        if (!isGravity)
        {
            ChangeStateOut(StateType.Fly);
            return;
        }
        base.SetBack();
    }
    protected override bool GetIsCanReceive(AttackParam attackParam)
    {
       // Hits are refused before birth, after death, while defending, in the QTE and guide states
       // listed, or when out of HP once deadTm has passed.
       if (!isBorned || isDead || curStateType == StateType.Defense || isQteOver || curStateType == Enemy.StateType.QteNormalC || isInQteA || isGuiding || (isNoHp && Time.time >= deadTm))
        {
            return false;
        }
        return true;
    }
    protected override void GetDefense(AttackParam attackParam)
    {
        // QTE and dizzy states cannot defend.
        if (curStateType == StateType.QteNormalA || curStateType == StateType.QteNormalB || curStateType == StateType.QteNormalC || curStateType == StateType.DownDizziness)
        {
            isDefense = false;
        }
        else
        {
            base.GetDefense(attackParam);
        }
    }
    /// <summary>
    /// Adds hurtNum to the running total outside a player QTE. The total is never reduced here, so
    /// once set the flag stays until it is consumed.
    /// </summary>
    protected override bool GetIsCanShowHurt(AttackParam attackParam)
    {
        //boss专属，在地上累积伤害
        if (Player.Instance.stateType != PlayerStateType.QTE)
        {
            curGroundDamage += hurtNum;
        }
        if (!isCanSetFly)
        {
            // Example: with HP 1000, the flag is set once 200 damage has accumulated.
            if (curGroundDamage >= HP * 0.2f)
            {
                isCanSetFly = true;
            }
        }
        // If the flag is set while airborne, it is cleared, HurtDown starts and no hurt is shown.
        if (isCanSetFly && !isGravity)
        {
            isCanSetFly = false;
            ChangeStateOut(Enemy.StateType.HurtDown);
            return false;
        }

        return true;
    }
    protected override bool GetIsCanSetHurtAnimation(AttackParam attackParam)
    {
        // Attack, skill, wake-up and dizzy states are not interrupted by a hurt animation while HP
        // remains.
        if (curStateType == Enemy.StateType.Attack || curStateType == Enemy.StateType.Skill ||
            curStateType == Enemy.StateType.WakeUp || curStateType == Enemy.StateType.DownDizziness)
        {
            if (curHp > 0)
            {
                return false;
            }
        }
        // During a QTE run, a hit triggers SetQteB instead of a hurt animation.
        if (isQteRun)
        {
            SetQteB();
            return false;
        }

        return true;
    }
    protected override void GetHurtAnimation(AttackParam attackParam)
    {
        // CurHurtType is cleared first, so any early return leaves no hurt type.
        CurHurtType = HurtType.None;
        //如果是无受击类型或当前受击时放大招
        if (attackParam.hurtType == HurtType.None || isAnger)
        {
            return;
        }

        // Controlled, adsorbed, or hit during the player's fatal skill: any attack with a hurt
        // type forces a hurt.
        if (curStateType == Enemy.StateType.Controlled || curStateType == Enemy.StateType.Adsorption||Player.Instance.stateType==PlayerStateType.FatalSkill)
        {
            if (attackParam.hurtType != HurtType.None)
            {
                isCanHurt = true;
            }
        }
        //不被震飞量不够不产生受击
        if (!isCanHurt)
        {
            return;
        }

        // The flag is consumed by this hurt.
        isCanHurt = false;

        curHurtTime = SetHurtTime;
        // Starting a fresh hurt: rotation hurts become fly hurts, and when airborne every hurt
        // becomes InFlyHurt.
        if (curStateType != Enemy.StateType.Hurt)
        {
            CurHurtType = attackParam.hurtType;
            //飞行中受创为旋转受击，恢复成fly受击
            if (CurHurtType == HurtType.RotHurt)
            {
                CurHurtType = HurtType.FlyHurt;
            }
            if (!isGravity)
            {
                CurHurtType = HurtType.InFlyHurt;
            }
        }
        else
        {
            //当前受击是fly受击,或者在天空，制服状态后续受击都为浮空受击
            if (CurHurtType == HurtType.FlyHurt || !isGround)
            {
                // Already in a fly hurt or off the ground: a further none or fly hit stays
                // InFlyHurt, and other types replace it.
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
            //飞行中受创为旋转受击，恢复成fly受击
            if (CurHurtType == HurtType.RotHurt)
            {
                CurHurtType = HurtType.FlyHurt;
            }

            // Being airborne overrides every result to InFlyHurt.
            if (!isGravity)
            {
                CurHurtType = HurtType.InFlyHurt;
            }
        }
    }
    //能否被挤下
    public override bool GetIsCanBeAdsorption()
    {
        // It can be pushed only when born, alive, grounded by gravity, on its target's board, not
        // guiding, and not attacking, casting or dizzy.
        return isBorned && curHp > 0 && curStateType != StateType.Attack && curStateType != StateType.Skill && isGravity && IsOnSameBoard(target.curGroundBoard) && !isGuiding
        && curStateType != StateType.DownDizziness;
    }
    public override bool GetIsCanBeGrab()
    {
        // Grabbing needs the same conditions, plus no AttackIce debuff and isOnTrack.
        return isBorned && curHp > 0 && IsOnSameBoard(target.curGroundBoard) && isGravity
         && curStateType != StateType.Attack && curStateType != StateType.Skill && !isGuiding && curStateType != StateType.DownDizziness && !curEnemyDeBuff.ContainsKey(AttackBuff.AttackIce) && isOnTrack;
    }
}
