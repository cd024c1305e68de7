/*
 * Animator state behaviour that pins the parent Enemy's position and rotation to the black hole's
 * MiddleCenterTF on every update during Follow, so the Enemy moves wherever that transform goes;
 * entering only caches the Enemy.
 */
using UnityEngine;

public class FollowNormalEnemy : StateMachineBehaviour {
    private Enemy target;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (target == null) {
            target = animator.transform.parent.GetComponent<Enemy>();
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (target == null) {//二次之后重连
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateType.Follow)
            return;
        target.curTransform.position = target.blackHole.MiddleCenterTF.position;
        target.curTransform.eulerAngles = target.blackHole.MiddleCenterTF.eulerAngles;
    }
}
