/*
 * Animator state behaviour for MoveToAttack that runs the parent Enemy toward its target at
 * runSpeed on each update. The update ends before moving when SetAttack returns true on the same
 * board or SetFindSpring returns true on another board.
 */
using UnityEngine;

public class MoveToAttackNormalEnemy : StateMachineBehaviour {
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
        if (target.curStateType != Enemy.StateType.MoveToAttack)
            return;

        if (target.IsOnSameBoard(target.target.curGroundBoard)) {
             if(target.SetAttack()) {
                return;
            }
        }
        else if (target.SetFindSpring(target.target.curGroundBoard)) {
            return;
        }
        target.SetRotationToTarget();
        target.moveSpeed = target.runSpeed;
        target.DoMove(target.moveSpeed);

    }
}
