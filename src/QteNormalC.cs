using UnityEngine;

/// <summary>
/// 异形用，g技SKILL_QTE_GJL_008霸体
/// </summary>
public class QteNormalC : StateMachineBehaviour
{
	#region Field Variables
	protected Boss target;
	#endregion

	#region Methods

	// OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		// The Boss is cached on first entry. It lives on the animator's parent object.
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
		
		if(target.curStateType != Enemy.StateType.QteNormalC)
			return;

		// This runs once: the flag is cleared here, so gravity and camera setup happen only on the
		// frame it was raised.
		if(target.isCanBossDown)
		{
			target.isCanBossDown = false;
			target.isGravity = true;
			target.SetCamera();
		}

		// The clip being played has ended
		if(stateInfo.normalizedTime >= 1f && target.isGround)
		{
			// This runs only when the clip has ended and the boss has landed. While airborne it
			// keeps waiting past normalizedTime 1.
			target.SetQteOver();
			target.isQteRun = false;
			if(target.qteDownEffect)
			{
				target.qteDownEffect.gameObject.SetActive(true);
			}
			// Clearing isQteOver and turning the anger and weak checks back on returns the boss to
			// its normal phase checks.
			target.isQteOver = false;
			target.isCanCheckAngerHp = true;
			target.isCanCheckWeakTm = true;

			AfterQteC(animator, stateInfo, layerIndex);
		}
	}

	/// <summary>
	/// Override point for bosses that should leave QTE C somewhere other than WakeUp.
	/// </summary>
	protected virtual void AfterQteC(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		target.ChangeState(Enemy.StateType.WakeUp);
	}
	#endregion
}
