/*
 * Clears isClimbing, set during DownRemoteEnemy, when the enemy starts idling at the bottom.
 */
using UnityEngine;
using ResoureceLoad;

public class IdleBottomRemoteEnemy : StateMachineBehaviour
{
	RemoteEnemy target;
	
	override public void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (target == null) 
		{
			target = animator.transform.parent.GetComponent<RemoteEnemy>();
		}

		target.isClimbing = false;
	}
}
