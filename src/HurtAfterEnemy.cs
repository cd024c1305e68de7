/*
 * Picks the AfterEnemy's next state when a hurt animation ends, and only when it is grounded.
 * Catch, fly and rot hurts end in the death effect or WakeUp. Other hurts go to Dead at zero HP,
 * otherwise to Down for formation members and to SetBack for the rest.
 */
using UnityEngine;

public class HurtAfterEnemy : HurtNormalEnemy {
	private AfterEnemy afterEnemy;

	protected override void StateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (afterEnemy == null) {
			afterEnemy = animator.transform.parent.GetComponent<AfterEnemy> ();
		}
	}

	protected override void AfterHurt (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		if (!afterEnemy.isGround) {
			return;
		}
		if (afterEnemy.CurHurtType == HurtType.FatalCatchedHurt || afterEnemy.CurHurtType == HurtType.SkillCatchedHurt || 
			afterEnemy.CurHurtType == HurtType.FlyHurt || afterEnemy.CurHurtType == HurtType.RotHurt) {
			if (afterEnemy.curHp <= 0) {
				afterEnemy.SetDeadEffect ();
			} else {
				afterEnemy.ChangeState (Enemy.StateType.WakeUp);
			}
		} else {
			if (afterEnemy.curHp <= 0) {
				afterEnemy.ChangeState (Enemy.StateType.Dead);
				return;
			}
			if (afterEnemy.isFormation) {
				afterEnemy.ChangeState (Enemy.StateType.Down);
			} else {
				afterEnemy.SetBack ();
			}
		}
	}
}
