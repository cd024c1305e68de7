/*
 * Movement state for a tentacle. Entering marks it born. Each update, while the player is neither
 * dead nor bitten and it is still in Move, it turns toward its target and calls SetAttack.
 */
using UnityEngine;

public class MoveTentacle : StateMachineBehaviour {
	private Enemy target;

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		if(target == null) {
			target = animator.transform.parent.GetComponent<Enemy> ();
		}
		target.isBorned = true;
	}

	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		if(target == null) {
			OnStateEnter (animator, stateInfo, layerIndex);
			return;
		}
		if(target.isPlayerDead || target.isPlayerBite) {
			return;
		}
		if(target.curStateType != Enemy.StateType.Move){
			return;
		}
		target.SetRotationToTarget ();
		target.SetAttack ();
	}
}
