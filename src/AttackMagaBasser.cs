/*
 * With gravity off and cooldowns not ignored, an attack ends by switching to Fly; otherwise the
 * base handling runs.
 */
using UnityEngine;

/// <summary>
/// 怪链怪用，攻击结束后飞起
/// </summary>
public class AttackMagaBasser : AttackNormalEnemy
{
	#region Methods

	protected override void AfterAttack()
	{
		if(target.isGravity || target.isIgnoreCd)
		{
			base.AfterAttack();
		}
		else
		{
			target.ChangeState(Enemy.StateType.Fly);
		}
	}

	#endregion
}
