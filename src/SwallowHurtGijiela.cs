using UnityEngine;

/// <summary>
/// 怪链用，后摇退出
/// </summary>
public class SwallowHurtGijiela : StateMachineBehaviour
{
	#region Field Variables
	private Gijiela target;
	#endregion

	#region Methods

	// OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(target == null)
		{
			target = animator.transform.parent.GetComponent<Gijiela>();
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

		if(target.curStateType != Enemy.StateType.SwallowHurt)
			return;

		// After the hurt clip the grab resumes in Swallow. SwallowGijiela skips its setup there
		// while the struggle tip is shown.
		if(stateInfo.normalizedTime >= 1f)
		{
			target.ChangeState(Enemy.StateType.Swallow);
		}
	}

	#endregion
}
