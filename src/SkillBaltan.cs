/*
 * When Baltan's skill ends while it holds the player, it releases the player's adsorption, picks
 * its next attack and attacks at once. Otherwise the base handling runs.
 */
using UnityEngine;

public class SkillBaltan : SkillNormalEnemy {
	private Baltan baltan;

	protected override void StateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		if (baltan == null) {
			baltan = animator.transform.parent.GetComponent<Baltan> ();
		}
	}


	protected override void AfterSkill () {
		if (baltan.isCatchPlayer) {
			Player.Instance.SetAdsorption (false, null);
			baltan.ChoseNextAttack ();
			baltan.ChangeState (Enemy.StateType.Attack);
			return;
		}
		base.AfterSkill ();
	}
}
