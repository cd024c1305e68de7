/*
 * When isCanSetFly is set, a jump turns into flight instead of running the base jump logic.
 */
using UnityEngine;

/// <summary>
/// 怪链怪用，怪链飞起
/// </summary>
public class JumpMagaBasser : JumpNormalEnemy
{
	#region Field Variables
	private MagaBasser magaBasser;
	#endregion

	#region Methods

	protected override void StateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(magaBasser == null)
		{
			magaBasser = animator.transform.parent.GetComponent<MagaBasser>();
		}
		if(!magaBasser.isCanSetFly)
		{
			base.StateEnter(animator, stateInfo, layerIndex);
		}
	}

	protected override void StateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(magaBasser.isCanSetFly)
		{
			// Once vertical speed is 1 or less, ground damage resets, endFlyTime is set flyTime
			// ahead and the state becomes Fly.
			if(magaBasser.curSpeedY <= 1f)
			{
				magaBasser.isCanSetFly = false;
				magaBasser.curGroundDamage = 0;
				magaBasser.endFlyTime = magaBasser.flyTime + Time.time;
				magaBasser.ChangeState(Enemy.StateType.Fly);
			}
		}
		else
		{
			base.StateUpdate(animator, stateInfo, layerIndex);
		}
	}

	#endregion
}
