/*
 * Animator state behaviour that pulls the parent Enemy toward the black hole along z during
 * Holdout. Once the Enemy is within holeRadius, it snaps it to MiddleCenterTF and hands over to
 * Follow.
 */
using UnityEngine;

public class HoldoutNormalEnemy : StateMachineBehaviour {
    private Enemy target;
    private float disZ;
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
        if (target.curStateType != Enemy.StateType.Holdout)
            return;

        disZ = target.blackHole.transform.position.z - target.curTransform.position.z;
        if (Mathf.Abs(disZ) <= target.holeRadius) {
            target.Rotate(new Vector3(0, 0, target.blackHole.transform.position.z - target.curTransform.position.z));
            target.curTransform.position = target.blackHole.MiddleCenterTF.position;
            target.attractSpeedRate = 0;
            target.ChangeState(Enemy.StateType.Follow);
        }
        else {
            // The pull rate is attractRadius / (2·|disZ|) inside attractRadius and 0 beyond it.
            // For example, attractRadius 6 at distance 4 gives 0.75, so moveSpeed becomes
            // -walkSpeed·0.375, which is a negative speed passed to DoMove.
            target.attractSpeedRate = target.attractRadius <= Mathf.Abs(disZ) ? 0 : target.attractRadius / (2f * Mathf.Abs(disZ));
            target.moveSpeed = -target.walkSpeed * target.attractSpeedRate * 0.5f;
            target.DoMove(target.moveSpeed);
        }
    }
}
