/*
 * Picks the spider mother's next state after idling by priority: Spawn if isSpawn, then
 * FindTarget, then MoveToAttack when isIgnoreCd is set, else Move.
 */
using UnityEngine;

public class IdleSpiderMother : Idle {
	private SpiderMother spiderMother;

	/// <summary>
	/// Only caches the SpiderMother that AfterIdle reads.
	/// </summary>
	protected override void StateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(spiderMother == null) {
			spiderMother = animator.transform.parent.GetComponent<SpiderMother> ();
		}
	}

	protected override void AfterIdle (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		if (spiderMother.isSpawn) {
			target.ChangeState (Enemy.StateType.Spawn);
		} else if (spiderMother.isFindTarget) {
			target.ChangeState (Enemy.StateType.FindTarget);
		} else if (spiderMother.isIgnoreCd) {
			target.ChangeState (Enemy.StateType.MoveToAttack);
		} else {
			target.ChangeState (Enemy.StateType.Move);
		}
	}
}
