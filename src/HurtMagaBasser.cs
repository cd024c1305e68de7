/*
 * Ends a hurt on a flying enemy (gravity off) by going to Dead at zero HP or back to Fly; grounded
 * enemies use the base handling.
 */
using UnityEngine;

/// <summary>
/// 怪链怪用，受击结束后恢复飞行
/// </summary>
public class HurtMagaBasser : HurtNormalEnemy
{
	#region Methods

	protected override void AfterHurt(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(target.isGravity)
		{
			base.AfterHurt(animator, stateInfo, layerIndex);
		}
		else
		{
			if(target.curHp <= 0f)
			{
				target.ChangeState(Enemy.StateType.Dead);
			}
			else
			{
				target.ChangeState(Enemy.StateType.Fly);
			}
		}
	}

	#endregion
}
