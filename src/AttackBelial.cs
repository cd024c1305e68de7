/*
 * Chains Belial's attacks into combos by picking a random follow-up from the attack just used. A
 * positive pick restarts the Attack state with zero cooldown; otherwise the base post-attack
 * behaviour runs.
 */
using UnityEngine;

public class AttackBelial : AttackNormalEnemy {
	private Belial belial;

	protected override void StateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		if (belial == null) {
			belial = animator.transform.parent.GetComponent<Belial> ();
		}
	}


	protected override void AfterAttack () {
		int randomI = GetBatterI ();
		if (randomI > 0) {
			target.CurAttack = randomI;
			target.curAttackCD = 0f;
			target.ChangeState (Enemy.StateType.Attack);
			return;
		}
		base.AfterAttack ();
	}

	/// <summary>
	/// Random.Range with ints excludes the max. Attacks 0–1 lead to 2 or 3 on two rolls of three,
	/// or always when violent. Attacks 2–3 lead to 4 on half the rolls, or always when violent. Any
	/// other case returns -1.
	/// </summary>
	private int GetBatterI () {
		int batterI = -1;
		switch (target.CurAttack) {
		case 0:
		case 1:
			int random1 = Random.Range (0, 3);
			if (belial.isViolent) {
				random1 = Random.Range (1, 3);
			}
			if (random1 == 1) {
				batterI = 2;
			}
			else if (random1 == 2) {
				batterI = 3;
			}
			break;
		case 2:
		case 3:
			int random2 = Random.Range (0, 2);
			if (belial.isViolent) {
				random2 = 1;
			}
			if (random2 == 1) {
				batterI = 4;
			}
			break;
		}
		return batterI;
	}
}
