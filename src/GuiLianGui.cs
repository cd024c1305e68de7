/*
 * Adjusts a boss's cooldowns, hit reception and hurt reactions by its weak, anger and QTE flags.
 * Weakness lengthens attack cooldowns and blocks skills. Anger shortens both cooldowns and
 * suppresses hurt animations.
 */
using UnityEngine;
using DG.Tweening;


/// <summary>
/// boss怪链怪角色类
/// </summary>
public class GuiLianGui : Boss
{
	#region Methods

	public override void ChoseNextAttack()
	{
		base.ChoseNextAttack();
	    
		// With attackCD 4, weakness adds 4 to the cooldown the base chose, and anger removes 2.
		if(isWeak)
		{
			curAttackCD += attackCD;
		}
		else if(isAnger)
		{
			curAttackCD -= attackCD * 0.5f;
		}
	}

	public override void ChoseNextSkill()
	{
		base.ChoseNextSkill();

		if(isAnger)
		{
			curSkillCD -= skills[CurSkill].MidSkill.skillCd * 0.5f;
		}
	}

	public override bool SetSkill()
	{
		if(isWeak)
			return false;
		return base.SetSkill();
	}

	protected override bool GetIsCanReceive(AttackParam attackParam)
	{
		// Rejects hits before birth, after death, while defending, during QTE end, QTE C, QTE A or
		// guiding, and once out of HP past deadTm.
		if(!isBorned || isDead || curStateType == StateType.Defense || isQteOver || curStateType == StateType.QteNormalC || isInQteA || isGuiding || (isNoHp && !(Time.time < deadTm)))
			return false;
		return true;
	}

	protected override void GetDefense(AttackParam attackParam)
	{
		if(curStateType == StateType.QteNormalA || curStateType == StateType.QteNormalB || curStateType == StateType.QteNormalC)
			isDefense = false;
		else
			base.GetDefense(attackParam);
	}
	
    protected override bool GetIsCanSetHurtAnimation(AttackParam attackParam)
    {
        if(curStateType == StateType.Attack || curStateType == StateType.Skill || curStateType == StateType.WakeUp)
        {
            if(curHp > 0f)
                return false;
        }
        // A running QTE turns the hit into SetQteB instead of a hurt animation.
        if(isQteRun)
        {
            SetQteB();
            return false;
        }

        return true;
    }

	protected override void GetHurtAnimation(AttackParam attackParam)
	{
		CurHurtType = HurtType.None;
		if(attackParam.hurtType == HurtType.None || isAnger)
			return;
		// When controlled, adsorbed or hit during the player's fatal skill, any real hurt type
		// re-arms isCanHurt; the flag is then consumed below.
		if(curStateType == StateType.Controlled || curStateType == StateType.Adsorption || Player.Instance.stateType == PlayerStateType.FatalSkill)
		{
			if(attackParam.hurtType != HurtType.None)
			{
				isCanHurt = true;
			}
		}
		
		if(!isCanHurt)
			return;
		
		isCanHurt = false;
		curHurtTime = SetHurtTime;
		if(curStateType != StateType.Hurt)
		{
			CurHurtType = attackParam.hurtType;
		}
		else
		{
			if(CurHurtType == HurtType.FlyHurt || !isGround)//不能打断其他的倒地的伤害
			{
				// While already hurt in the air or in a fly hurt, ordinary and fly hurts continue
				// as InFlyHurt.
				if(attackParam.hurtType == HurtType.HaveHurt || attackParam.hurtType == HurtType.FlyHurt)
					CurHurtType = HurtType.InFlyHurt;
				else
					CurHurtType = attackParam.hurtType;
			}
			else
			{
				CurHurtType = attackParam.hurtType;
			}
		}
	}

	public override bool GetIsCanBeAdsorption()
	{
		return isBorned && curHp > 0f && curStateType != StateType.Attack && curStateType != StateType.Skill && IsOnSameBoard(target.curGroundBoard) && !isGuiding;
	}
	#endregion
}
