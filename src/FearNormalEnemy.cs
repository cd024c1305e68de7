/*
 * Animator state behaviour for the Fear state of the parent Enemy. On entry it starts a fear
 * period only when none is running, faces the target and calls the StateEnter hook. Each update
 * switches to Escape when the player comes within fearR. Once isFear has been cleared, it calls
 * AfterFear, which by default returns to Move.
 */
using UnityEngine;

public class FearNormalEnemy : StateMachineBehaviour {

    protected Enemy target;

    public float fearR = 3f;    //恐惧逃跑触发范围

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (target == null) {
            target = animator.transform.parent.GetComponent<Enemy>();
        }
        if (!target.isFear) {
            target.isFear = true;
            // This is set only on the first entry, so coming back to Fear from Escape keeps the
            // first end time instead of extending it.
            target.fearEndTm = Time.time + target.fearTm;
        }
        target.LookTarget();
        StateEnter(animator, stateInfo, layerIndex);
    }

    protected virtual void StateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (target == null) {//二次之后重连
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateType.Fear)
            return;

        if (target.isFear) {
            if (Mathf.Abs(target.DistanceToPlayer) <= fearR) {
                target.ChangeState(Enemy.StateType.Escape);
            }
        }
        else {
            AfterFear(animator, stateInfo, layerIndex);
        }
    }

    protected virtual void AfterFear(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        target.ChangeState(Enemy.StateType.Move);
    }
}
