/*
 * After a provoke, a formation member returns to its slot: index 0 resumes MoveBottom and higher
 * indexes IdleAbove. Others use ProvokeNormalEnemy's handling.
 */
using UnityEngine;
using ResoureceLoad;

public class ProvokeRemoteEnemy : ProvokeNormalEnemy
{
	private RemoteEnemy remoteEnemy;
	
	protected override void  StateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		// Cached from the animator's parent on first entry.
		if (remoteEnemy == null)
		{
			remoteEnemy = animator.transform.parent.GetComponent<RemoteEnemy>();
		}
	}
	
	protected override void AfterProvoke(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (remoteEnemy.isFormation)
		{
			if (remoteEnemy.index == 0)
			{
				remoteEnemy.ChangeState(Enemy.StateType.MoveBottom);
			}
			else
			{
				remoteEnemy.ChangeState(Enemy.StateType.IdleAbove);
			}
		}
		else
		{
			base.AfterProvoke(animator, stateInfo, layerIndex);
		}
		
	}
}
