/*
 * Brings a RemoteEnemy down to its formation slot. Index 0 falls under gravity until grounded and
 * becomes the bottom member. Higher indexes fly down at constant speed for their set time, then
 * attach through SetRemoteParent and idle above.
 */
using UnityEngine;
using ResoureceLoad;

public class DownRemoteEnemy : StateMachineBehaviour
{
	private RemoteEnemy target;
	private float targetY;
	/// <summary>
	/// Descent time per formation index; like formationYs, it needs an entry for every index in
	/// use.
	/// </summary>
	public float[] totalTms;
	private float speedY;
	private float costTm;
	override public void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (target == null) 
		{
			target = animator.transform.parent.GetComponent<RemoteEnemy>();
		}

		targetY = target.formationYs[target.index];

		// Constant speed that covers the height gap in the index's time, always negative
		// (downward), e.g. 6 units over 2 seconds gives -3.
		speedY = -Mathf.Abs(target.curTransform.position.y - targetY) / totalTms[target.index];
		costTm = 0;
		// Only upper members lose gravity; index 0 keeps it so that it can land.
		if (target.index > 0) 
		{
			target.isGravity = false;
		}
		target.isClimbing = true;
	}

	override public void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (target == null) 
		{
			OnStateEnter(animator,stateInfo,layerIndex);
			return;
		}

		if (target.curStateType != Enemy.StateType.Down) 
		{
			return;
		}

		if (target.index == 0)
		{
			if (target.isGround) 
			{
				target.isReachTarget = true;
				target.isFormation = true;
				target.isIdleBottom = true;
				target.ChangeState(Enemy.StateType.IdleBottom);
			}		
		}
		else
		{
			if (costTm >= totalTms[target.index]) 
			{
				target.SetRemoteParent();

				target.isReachTarget = true;
				target.isFormation = true;
				target.ChangeState(Enemy.StateType.IdleAbove);
			}
			else
			{
				costTm += Time.deltaTime;
				target.DomoveY(speedY);
			}
		}
	}
}
