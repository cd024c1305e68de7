/*
 * Holds a placed enemy idle until the level reports that the player has arrived and the player is
 * within searchRadius. It then releases the enemy through AfterIdle, which by default sends it to
 * MoveToTrack. isComeIdle stays true while it waits.
 */
using UnityEngine;

public class ComeIdleNormalEnemy : StateMachineBehaviour
{
	protected Enemy target;
	private bool isAwake;

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (target == null)
		{
			target = animator.transform.parent.GetComponent<Enemy>();
		}
		isAwake = false;
		target.isBorned = true;
		target.isComeIdle = true;
	}

	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (target == null)
		{
			OnStateEnter(animator, stateInfo, layerIndex);
			return;
		}
		if (target.curStateType != Enemy.StateType.ComeIdle)
		{
			return;
		}
		if (!LevelManger.Instance.isPlayerCome)
		{
			return;
		}
		// isAwake latches, so the enemy stays awake even if the player leaves the radius again; it
		// is reset on each entry.
		if (!isAwake && Mathf.Abs(target.DistanceToPlayer) <= target.searchRadius)
		{
			isAwake = true;
		}
		if (isAwake)
		{
			target.isComeIdle = false;
			AfterIdle(animator, stateInfo, layerIndex);
		}
	}

	protected virtual void AfterIdle(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		target.ChangeState(Enemy.StateType.MoveToTrack);
	}
}
