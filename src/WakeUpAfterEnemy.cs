/*
 * Picks the AfterEnemy's next state when its wake-up ends. Zero HP leads to Dead. Formation
 * members that are neither escaping nor afraid go to Down, and every other case calls SetBack.
 */
using UnityEngine;

public class WakeUpAfterEnemy : WakeUpNormalEnemy {
	private AfterEnemy afterEnemy;

	protected override void StateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (afterEnemy == null) {
			afterEnemy = animator.transform.parent.GetComponent<AfterEnemy> ();
		}
	}


	protected override void AfterWakeUp (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		if (target.curHp <= 0) {
			target.ChangeState(Enemy.StateType.Dead);
			return;
		}
		if (afterEnemy.isFormation && !afterEnemy.isEscape && !afterEnemy.isFear) {
			afterEnemy.ChangeState(Enemy.StateType.Down);
		}
		else {
			target.SetBack();
		}
	}
}
