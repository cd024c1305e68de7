using UnityEngine;

/// <summary>
/// 怪链怪用，可攻击的弱点状态
/// </summary>
public class WeakGijiela : StateMachineBehaviour
{
	#region Field Variables
	private Boss target;
	#endregion

	#region Methods

	// OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(target == null)
		{
			target = animator.transform.parent.GetComponent<Boss>();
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
		
		if(target.curStateType != Enemy.StateType.Weak)
			return;

		// Weak ends strictly after endWeakTm. Until then the boss tries SetAttack every frame.
		if(Time.time > target.endWeakTm)
		{
			// Cleared before Move, so the weak-only rules in GuiLianGui, such as no skills and
			// longer attack cooldown, stop applying.
			target.isWeak = false;
			target.ChangeState(Enemy.StateType.Move);
		}
		else
		{
			target.SetAttack();
		}
	}

	#endregion
}
