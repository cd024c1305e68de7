/*
 * After guiding, the spider mother goes to FindTarget if isFindTarget is set, otherwise the normal
 * enemy handling runs. The SpiderMother is cached before the base StateEnter.
 */
using UnityEngine;

public class GuideSpiderMother : GuideNormalEnemy {
	private SpiderMother spiderMother;

	protected override void StateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(spiderMother == null) {
			spiderMother = animator.transform.parent.GetComponent<SpiderMother> ();
		}
		base.StateEnter (animator, stateInfo, layerIndex);
	}

	protected override void AfterGuide(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		if (spiderMother.isFindTarget) {
			spiderMother.ChangeState (Enemy.StateType.FindTarget);
		} else{
			base.AfterGuide (animator, stateInfo, layerIndex);
		}
	}


}
