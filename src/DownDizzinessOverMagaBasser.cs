using UnityEngine;

/// <summary>
/// 怪链怪用，被弱点打晕结束恢复
/// </summary>
public class DownDizzinessOverMagaBasser : StateMachineBehaviour
{
	#region Field Variables
	private MagaBasser target;
	#endregion

	#region Methods

	// OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(target == null)
		{
			target = animator.transform.parent.GetComponent<MagaBasser>();
		}
	}

	// OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(target == null)
		{
			OnStateEnter(animator, stateInfo, layerIndex);
			return;
		}
		
		if(target.curStateType != Enemy.StateType.DownDizzinessOver)
			return;

		// Once the recovery clip ends, the enemy goes to Back.
		if(stateInfo.normalizedTime >= 1f)
		{
			target.ChangeState(Enemy.StateType.Back);
		}
	}

	#endregion
}
