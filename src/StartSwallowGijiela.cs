using UnityEngine;

/// <summary>
/// 怪链用，开始吞噬，到达指定时间显示吞噬特效
/// </summary>
public class StartSwallowGijiela : StateMachineBehaviour
{
	#region Field Variables
	private Gijiela target;
	/// <summary>
	/// Normalized clip time (0 to 1) at which the swallow effect appears. A value of 0 shows it on
	/// the first update.
	/// </summary>
	[Range(0f, 1f)]public float showEffectTm = 0f;

	private bool isShowEffect;
	#endregion

	#region Methods

	// OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(target == null)
		{
			target = animator.transform.parent.GetComponent<Gijiela>();
		}

		// Reset on every entry so the effect can show again on a later swallow.
		isShowEffect = false;
	}

	// OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(target == null)
		{
			OnStateEnter(animator, stateInfo, layerIndex);
			return;
		}

		if(target.curStateType != Enemy.StateType.StartSwallow)
			return;

		if(!isShowEffect && stateInfo.normalizedTime >= showEffectTm)
		{
			isShowEffect = true;
			target.swallowEffect.SetActive(true);
		}

		// At clip end the grab moves on to Swallow. The effect object is left active.
		if(stateInfo.normalizedTime >= 1f)
		{
			target.ChangeState(Enemy.StateType.Swallow);
		}
	}

	#endregion
}
