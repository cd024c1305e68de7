/*
 * Animator state behaviour for Idle that waits for a short countdown, reset to 0.3 s on each
 * entry, and then calls AfterIdle. AfterIdle goes to MoveToAttack when isIgnoreCd is set and to
 * Move otherwise.
 */
using UnityEngine;

public class Idle : StateMachineBehaviour {
    protected Enemy target;
    /// <summary>
    /// The initializer value is overwritten on every entry, so 0.3 s is the delay that actually
    /// applies.
    /// </summary>
    private float idleCd = 1f;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (target == null) {
            target = animator.transform.parent.GetComponent<Enemy>();
        }
        idleCd = 0.3f;
        StateEnter(animator, stateInfo, layerIndex);
    }

    protected virtual void StateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (target == null) {//二次之后重连
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateType.Idle)
            return;
        // While the AttackIce debuff is present, both the countdown and the death check are
        // skipped and only forced movement runs.
        if(target.curEnemyDeBuff.ContainsKey(AttackBuff.AttackIce)) {
            target.DoForceMove();
            return;
        }
        if (target.curHp <= 0) {
            target.ChangeState(Enemy.StateType.Dead);
        }
        else {
            idleCd -= Time.deltaTime;
            if (idleCd <= 0) {
                AfterIdle(animator, stateInfo, layerIndex);
            }
        }
    }

    protected virtual void AfterIdle(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (target.isIgnoreCd) {
            target.ChangeState(Enemy.StateType.MoveToAttack);
        }
        else {
            target.ChangeState(Enemy.StateType.Move);
        }
    }
}
