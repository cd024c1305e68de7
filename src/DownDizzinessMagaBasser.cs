using UnityEngine;

/// <summary>
/// 怪链怪用，被弱点打晕
/// </summary>
public class DownDizzinessMagaBasser : StateMachineBehaviour
{
	#region Field Variables
	private MagaBasser target;
	public float downDizzinessTm = 10f;

	private float endDizzinessTm;
	#endregion

	#region Methods

	// OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(target == null)
		{
			target = animator.transform.parent.GetComponent<MagaBasser>();
		}
		// HP-threshold checks for QTE and anger are off for the whole stun.
		target.isCanCheckQteHp = false;
		target.isCanCheckAngerHp = false;
		// The stun length is counted from entry and defaults to 10 s.
		endDizzinessTm = Time.time + downDizzinessTm;
	}

	// OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(target == null)
		{
			OnStateEnter(animator, stateInfo, layerIndex);
			return;
		}
		
		if(target.curStateType != Enemy.StateType.DownDizziness)
			return;

		if(Time.time > endDizzinessTm)
		{
			target.ChangeState(Enemy.StateType.DownDizzinessOver);
		}
	}

	// OnStateExit is called when a transition ends and the state machine finishes evaluating this state
	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		// Exit also turns on the weak-time check, which entry never turned off.
		target.isCanCheckQteHp = true;
		target.isCanCheckAngerHp = true;
		target.isCanCheckWeakTm = true;
	}

	#endregion
}
