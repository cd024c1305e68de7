using UnityEngine;

/// <summary>
/// 异形用，g技SKILL_QTE_GJL_006被击飞
/// </summary>
public class QteNormalB : StateMachineBehaviour
{
	#region Field Variables
	/// <summary>
	/// The Enemy is cached on first entry. It sits on the animator's parent, so later entries skip
	/// the lookup.
	/// </summary>
	protected Enemy target;
	#endregion

	#region Methods

	// OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(target == null)
		{
			target = animator.transform.parent.GetComponent<Enemy>();
		}
	}

	// OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		// If entry has not found the Enemy yet, retry and skip this frame rather than use a null
		// target.
		if(target == null)
		{
			OnStateEnter(animator, stateInfo, layerIndex);
			return;
		}
		
		// Act only while the enemy's own state matches, even if this animator state is still
		// playing.
		if(target.curStateType != Enemy.StateType.QteNormalB)
			return;

		animator.speed = target.specialStateSpeed;

		// The clip being played has ended
		if(stateInfo.normalizedTime >= 1f)
		{
			StateUpdate(animator, stateInfo, layerIndex);
		}
	}

	protected virtual void StateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		// The anchor transform is cleared before the switch, so Adsorption starts with no
		// adsorption target.
		target.adsorptionTF = null;
		target.ChangeState(Enemy.StateType.Adsorption);
	}

	// OnStateExit is called when a transition ends and the state machine finishes evaluating this state
	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		animator.speed = 1f;
	}
	#endregion
}
