/*
 * When Baltan finishes QTE C, it goes to the QTECWakeup state.
 */
using UnityEngine;

public class QteNormalCBaltan : QteNormalC {

	protected override void AfterQteC (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		target.ChangeState(Enemy.StateType.QTECWakeup);
	}
}
