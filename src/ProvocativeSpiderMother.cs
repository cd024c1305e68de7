/*
 * After provocation, the spider mother resumes Spawn, then FindTarget, if their flags are set;
 * otherwise the normal enemy handling runs. The SpiderMother is cached on state enter.
 */
using UnityEngine;

public class ProvocativeSpiderMother : ProvocativeNormalEnemy {
	private SpiderMother spiderMother;

	protected override void StateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(spiderMother == null) {
			spiderMother = animator.transform.parent.GetComponent<SpiderMother> ();
		}
	}

	protected override void AfterProvocative (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		if (spiderMother.isSpawn) {
			target.ChangeState (Enemy.StateType.Spawn);
		} else if (spiderMother.isFindTarget) {
			target.ChangeState (Enemy.StateType.FindTarget);
		} else {
			base.AfterProvocative (animator, stateInfo, layerIndex);
		}
	}
}
