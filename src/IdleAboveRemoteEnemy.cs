/*
 * Clears isClimbing, which DownRemoteEnemy set, when an upper formation member starts idling
 * above.
 */
using UnityEngine;
using ResoureceLoad;

public class IdleAboveRemoteEnemy : StateMachineBehaviour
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
