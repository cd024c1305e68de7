/*
 * Once grounded after a hurt, the tentacle goes to Dead at zero HP or below, otherwise to Move.
 */
using UnityEngine;

public class HurtTentacle : HurtNormalEnemy {

	protected override void AfterHurt (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		if(!target.isGround) {
			return;
		}
		if(target.curHp <= 0) {
			target.ChangeState (Enemy.StateType.Dead);
		} else {
			target.ChangeState (Enemy.StateType.Move);
		}
	}
}
