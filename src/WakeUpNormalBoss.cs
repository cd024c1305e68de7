/*
 * After waking, clears isQteOver and goes to Dead if HP is zero or lower, otherwise to Move.
 */
using UnityEngine;

/// <summary>
/// 异形用，从无敌状态苏醒
/// </summary>
public class WakeUpNormalBoss : WakeUpNormalEnemy
{
	#region Methods

	protected override void AfterWakeUp(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		target.isQteOver = false;
		if(target.curHp <= 0f)
		{
			target.ChangeState(Enemy.StateType.Dead);
		}
		else
		{
			target.ChangeState(Enemy.StateType.Move);
		}
	}

	#endregion
}
