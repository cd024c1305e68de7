using UnityEngine;

/// <summary>
/// Plays the death clip chosen by DeadI, then runs the enemy's death effect once (coins, then the
/// enemy is disabled).
/// </summary>
public class DeadNormalEnemy : StateMachineBehaviour {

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
        // SetDeadEffect sets isDead, so the effect runs only once.
        if (target.curStateType != Enemy.StateType.Dead || target.isDead)
            return;
        if (stateInfo.normalizedTime >= 1) {
            target.SetDeadEffect();
        }
    }
}
