/*
 * After an attack, a Birdon without gravity goes back to flying.
 */
using UnityEngine;

public class AttackBirdon : AttackNormalEnemy {
	protected override void AfterAttack () {
		if (target.isGravity) {
			base.AfterAttack();
		}
		else {
			target.ChangeState(Enemy.StateType.Fly);
		}
	}
}
