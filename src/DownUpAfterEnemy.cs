/*
 * Animator state behaviour that, while the AfterEnemy on the animator's parent is in DownUp,
 * switches it to Move once the clip's normalized time reaches 1, meaning one full play.
 */
using UnityEngine;

public class DownUpAfterEnemy : StateMachineBehaviour {

	protected AfterEnemy target;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
	    if(target == null)
		target = animator.transform.parent.GetComponent<AfterEnemy>();
    }
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
	    if (target == null) {
		    OnStateEnter (animator, stateInfo, layerIndex);
		    return;
	    }
	    if (target.curStateType != Enemy.StateType.DownUp) {
		    return;
	    }

		if (stateInfo.normalizedTime >= 1f) {
		    target.ChangeState(Enemy.StateType.Move);
		}
    }

}
