/*
 * Animator state behaviour that moves the parent Enemy toward target.targetPath at the midpoint of
 * walk and run speed. While touching a wall it turns away from it; otherwise it steers with the
 * local SetRotationToTarget.
 */
using UnityEngine;

public class MoveToSpringNormalEnemy : StateMachineBehaviour {
    private Enemy target;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (target == null) {
            target = animator.transform.parent.GetComponent<Enemy>();
        }
        target.Rotate(new Vector3(0, 0, target.targetPath.thisTF.position.z - target.curTransform.position.z));
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (target == null) {//二次之后重连
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateType.MoveToSpring)
            return;

        if (target.isCollideWall) {
            if (target.curTransform.position.z < target.colliderTF.position.z) {
                target.Rotate(Vector3.back);
            }
            else {
                target.Rotate(Vector3.forward);
            }
        }

        // Skipped while touching a wall, so only away from a wall the spring's direction takes over
        // again.
        if (!target.isCollideWall) {
            SetRotationToTarget();
        }
        target.moveSpeed = (target.runSpeed + target.walkSpeed) / 2f;
        target.DoMove(target.moveSpeed);
    }

    /// <summary>
    /// The Enemy steers only when the z gap to targetPath exceeds 2, and it turns only when facing
    /// the wrong way. For example, a gap of -5 while looking right turns it to Vector3.back, and a
    /// gap of 1.5 changes nothing. A null targetPath is ignored.
    /// </summary>
    private void SetRotationToTarget() {
        if (target.targetPath == null) {
            return;
        }
        float f = target.targetPath.thisTF.position.z - target.curTransform.position.z;
        if (Mathf.Abs(f) <= 2f) {
            return;
        }
        if (f < 0) {
            if (target.IsLookRight) {
                target.Rotate(Vector3.back);
            }
        }
        else {
            if (!target.IsLookRight) {
                target.Rotate(Vector3.forward);
            }
        }
    }
}
