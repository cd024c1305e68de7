/*
 * Animator state behaviour for an enemy's stun-recovery clip. It finds the Enemy on the animator's
 * parent on entry, then checks each frame for the clip's end while the enemy is still in
 * DizzinessOver. Only then does it call AfterDizziness, which subclasses may override, as they may
 * StateEnter.
 */
using UnityEngine;

/// <summary>
/// Recovers from a stun; when the clip ends the enemy dies if it has no hp left, else SetBack
/// decides.
/// </summary>
public class DizzinessOverNormalEnemy : StateMachineBehaviour {

    protected Enemy target;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (target == null) {
            target = animator.transform.parent.GetComponent<Enemy>();
        }
        StateEnter(animator, stateInfo, layerIndex);
    }

    protected virtual void StateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (target == null) {//二次之后重连
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        // After AfterDizziness changes the state, this return stops it from firing again on frames
        // where normalizedTime stays at or past 1.
        if (target.curStateType != Enemy.StateType.DizzinessOver)
            return;
        // normalizedTime reaches 1 when one full play of the clip is done.
        if (stateInfo.normalizedTime >= 1) {
            AfterDizziness(animator, stateInfo, layerIndex);
        }
    }

    protected virtual void AfterDizziness(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (target.curHp <= 0) {
            target.ChangeState(Enemy.StateType.Dead);
        }
        else {
            target.SetBack();
        }
    }
}
