using UnityEngine;

/// <summary>
/// 怪链怪用，怪链飞起下落
/// </summary>
public class FlyDownMagaBasser : StateMachineBehaviour
{
	#region Field Variables
	private MagaBasser target;

	/// <summary>
	/// Set per animator state. True means the HurtDown state, which lands in DownDizziness. False
	/// means FlyDown, which lands in Move.
	/// </summary>
	public bool isHurtDown;
	#endregion

	#region Methods

	// OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(target == null)
		{
			target = animator.transform.parent.GetComponent<MagaBasser>();
		}

		// Gravity comes back on for the fall. The ground damage count resets and new attack and
		// skill cooldowns are picked before landing.
		target.isGravity = true;
		target.curGroundDamage = 0;
		target.ChoseNextAttack();
		target.ChoseNextSkill();
	}

	// OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(target == null)
		{
			OnStateEnter(animator, stateInfo, layerIndex);
			return;
		}
		
		if(isHurtDown)
		{
			if(target.curStateType != Enemy.StateType.HurtDown)
				return;
		}
		else if(target.curStateType != Enemy.StateType.FlyDown)
			return;
		
		// Waits for isGround with no time limit.
		if(target.isGround)
		{
			if(isHurtDown)
			{
				target.ChangeState(Enemy.StateType.DownDizziness);
			}
			else
			{
				target.ChangeState(Enemy.StateType.Move);
			}
		}
	}

	#endregion
}
