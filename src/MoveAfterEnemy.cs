/*
 * Gives AfterEnemy its own out-of-camera handling. Leaving the camera's view sends it to the Down
 * state, and false is returned to the base class.
 */
using UnityEngine;

public class MoveAfterEnemy : MoveNormalEnemy {
	private AfterEnemy afterEnemy;

	protected override void StateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		base.StateEnter (animator, stateInfo, layerIndex);
		if (afterEnemy == null) {
			afterEnemy = animator.transform.parent.GetComponent<AfterEnemy> ();
		}
	}

	protected override bool OutOfCameraAction () {
		afterEnemy.ChangeState(Enemy.StateType.Down);
		return false;
	}
}
