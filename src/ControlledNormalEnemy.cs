/*
 * Runs while an enemy is in the Controlled state. Entry mirrors the enemy according to the
 * player's facing. Each update drives animator speed from the enemy's controledCurve, and exit
 * restores normal speed and mirroring. Subclasses add entry work through StateEnter.
 */
using UnityEngine;

public class ControlledNormalEnemy : StateMachineBehaviour
{
	private Enemy target;

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (target == null)
		{
			target = animator.transform.parent.GetComponent<Enemy>();
		}
		// A player facing within 90 degrees of world forward gives Mirror(false); facing away,
		// e.g. at 180 degrees, gives Mirror(true).
		if (Vector3.Angle(target.target.curTransform.forward, Vector3.forward) < 90f)
		{
			target.Mirror(false);
		}
		else
		{
			target.Mirror(true);
		}
		StateEnter(animator, stateInfo, layerIndex);
	}

	protected virtual void StateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
	}

	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (target == null)
		{
			OnStateEnter(animator, stateInfo, layerIndex);
		}
		else
		{
			if (target.curStateType != Enemy.StateType.Controlled)
			{
				return;
			}
			if (target.controledCurve != null)
			{
				// The curve maps clip progress to playback speed; a value of 0.2 at normalizedTime
				// 0.5 plays the middle at a fifth of normal speed.
				animator.speed = target.controledCurve.Evaluate(stateInfo.normalizedTime);
			}
			else
			{
				animator.speed = 1f;
			}
		}
	}

	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		// Speed stays set on the Animator after this state, so it is reset here for the states
		// that follow.
		animator.speed = 1f;
		target.SetMirrorNormal();
	}
}
