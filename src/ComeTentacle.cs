/*
 * After the come animation, the tentacle goes straight to Move.
 */
using UnityEngine;

public class ComeTentacle : ComeNormalEnemy {

	protected override void AfterCome (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		target.ChangeState (Enemy.StateType.Move);
	}
}
