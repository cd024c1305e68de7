/*
 * Boss logic for a Gijiela that can swallow. It hides its swallow effects at init, picks attacks
 * by distance and skills at random, and adjusts cooldowns for the weak and anger modes. It blocks
 * hits during the swallow states, and blocks defense and stagger while weak. Hits during Swallow
 * divert to SwallowHurt. The public StartSwallow and EndSwallow move it into the swallow states;
 * StartSwallow turns off the QTE, anger and weak checks, which EndSwallowGijiela turns back on.
 */
using UnityEngine;

public class Gijiela : Boss
{
    public Transform playerFollowPoint;

    public GameObject swallowEffect;
    public GameObject swallowHurtEffect;
    public AudioClip swallowHurtClip;

    /// <summary>
    /// Seconds of weakness after a swallow; EndSwallowGijiela adds this to Time.time to get
    /// endWeakTm.
    /// </summary>
    public float weakTmAfterSwallowed = 10f;

    protected override void SubInit()
    {
        if (swallowEffect)
        {
            swallowEffect.SetActive(false);
        }
        if (swallowHurtEffect)
        {
            swallowHurtEffect.SetActive(false);
        }
    }

    public override void ChoseNextAttack()
    {
        base.ChoseNextAttack();

        if (isWeak)
        {
            // Weak adds a full attackCD and anger removes half: with attackCD at 4, that is +4 or
            // -2 after the base choice.
            curAttackCD += attackCD;
        }
        else if (isAnger)
        {
            curAttackCD -= attackCD * 0.5f;
        }
    }

    public override void ChoseNextSkill()
    {
        if (skills.Length > 0)
        {
            // The int Random.Range excludes its upper bound, so every index from 0 to Length - 1
            // can be picked.
            CurSkill = UnityEngine.Random.Range(0, skills.Length);
            curSkillCD = skills[CurSkill].MidSkill.skillCd;
            skillRadius = skills[CurSkill].MidSkill.skillRadius;
        }
        else
        {
            // With no skills, a cooldown of 100000 keeps a skill from coming due in practice.
            curSkillCD = 100000f;
        }

        if (isAnger && skills.Length > 0)
        {
            // Anger halves the new cooldown: a skillCd of 10 leaves 5.
            curSkillCD -= skills[CurSkill].MidSkill.skillCd * 0.5f;
        }
    }

    public override bool SetAttack()
    {
        // It attacks when within attackRadius and off cooldown, but with gravity on only on the
        // target's board.
        if (Mathf.Abs(DistanceToPlayer) < attackRadius && AttackCDjudge())
        {
            if (isGravity && !IsOnSameBoard(target.curGroundBoard))
            {
                return false;
            }
            // The attack index follows the signed distance: |d| < 1 gives 1, a negative d gives 0,
            // and anything else gives 2. So -3 gives 0, 0.5 gives 1 and 3 gives 2.
            if (Mathf.Abs(DistanceToPlayer) < 1f)
            {
                CurAttack = 1;
            }
            else if (DistanceToPlayer < 0)
            {
                CurAttack = 0;
            }
            else
            {
                CurAttack = 2;
            }
            ChangeState(StateType.Attack);
            return true;
        }
        return false;
    }

    public override bool SetSkill()
    {
        if (isWeak)
        {
            return false;
        }
        return base.SetSkill();
    }

    protected override bool GetIsHurtSpecial(AttackParam attackParam)
    {
        // Any hit during Swallow counts as special, so HurtSpecial switches to SwallowHurt and
        // shows and plays the hurt effect.
        return curStateType == StateType.Swallow;
    }

    protected override void HurtSpecial(AttackParam attackParam)
    {
        ChangeStateOut(StateType.SwallowHurt);
        swallowHurtEffect.SetActive(true);
        SoundManager.self.SetEffectAC(swallowHurtClip);
    }

    protected override bool GetIsCanReceive(AttackParam attackParam)
    {
        // On top of the usual exclusions, hits are ignored in SwallowHurt, StartSwallow and
        // EndSwallow.
        if (!isBorned || isDead || curStateType == StateType.Defense || isQteOver || curStateType == StateType.QteNormalC || isInQteA || isGuiding ||
            curStateType == StateType.SwallowHurt || curStateType == StateType.StartSwallow || curStateType == StateType.EndSwallow ||
            (isNoHp && Time.time >= deadTm))
        {
            return false;
        }
        return true;
    }

    protected override void GetDefense(AttackParam attackParam)
    {
        // Weakness also drops defense, so hits on a weak boss are never blocked.
        if (curStateType == StateType.QteNormalA || curStateType == StateType.QteNormalB || curStateType == StateType.QteNormalC || isWeak)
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

        // Anger or weakness blocks stagger. A stagger that gets through is always NormalHurt,
        // whatever the hit's type.
        if (attackParam.hurtType == HurtType.None || isAnger || isWeak)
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
            isCanHurt = false;
            curHurtTime = SetHurtTime;
            CurHurtType = HurtType.NormalHurt;
        }
    }

    protected override void SetHurtAnimation(AttackParam attackParam)
    {
        ChangeStateOut(StateType.Hurt);
    }

    /// <summary>
    /// A Gijiela can never be grabbed, drawn in or corrected.
    /// </summary>
    public override bool GetIsCanBeGrab()
    {
        return false;
    }

    public override bool GetIsCanBeAdsorption()
    {
        return false;
    }

    public void StartSwallow()
    {
        // These stay off until EndSwallowGijiela's finish turns them on again.
        isCanCheckQteHp = false;
        isCanCheckAngerHp = false;
        isCanCheckWeakTm = false;
        ChangeStateOut(StateType.StartSwallow);
    }

    public void EndSwallow()
    {
        swallowEffect.SetActive(false);
        ChangeStateOut(StateType.EndSwallow);
    }

    public void SetSwallowedSpeed()
    {
    }

    public override bool GetIsCanBeCorrect() { return false; }

    public override void SetAwayWhenBite(bool isBite)
    {
        // The bite flag is recorded first. A provoke follows only for a born, living boss that is
        // not in come idle and not already in Bite or Provoke.
        isPlayerBite = isBite;
        if (isPlayerBite && curStateType != StateType.Bite && curStateType != StateType.Provoke && enemyType != EnemyType.SmallSpider && isBorned && !isComeIdle && !isNoHp)
        {
            ChangeStateOut(Enemy.StateType.Provoke);
        }
    }
}
