/*
 * Animator state behaviour that makes the parent Enemy flee while it is in the Escape state.
 * Entering caches the Enemy, raises isEscape and sets a speed halfway between walk and run. Each
 * update moves the Enemy and turns it at walls at most once every 0.5 s. Once the distance to the
 * player exceeds escapeR, it clears isEscape and hands over to Fear or Move, depending on isFear.
 */
using UnityEngine;

public class EscapeNormalEnemy : StateMachineBehaviour {

    protected Enemy target;

    public float escapeR = 4;   //逃跑范围
    private float checkWallTm;
    public bool isMoveForward;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (target == null) {
            target = animator.transform.parent.GetComponent<Enemy>();
        }
        if (!target.isEscape) {
            target.isEscape = true;
        }
        // The speed is the midpoint of the two speeds, e.g. a walk speed of 2 and a run speed of 6
        // give 4.
        target.moveSpeed = (target.runSpeed + target.walkSpeed) / 2;
        checkWallTm = 0;
        if (isMoveForward) {
            target.Rotate(new Vector3(0, 0, target.curTransform.position.z - target.target.curTransform.position.z));
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (target == null) {//二次之后重连
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateType.Escape)
            return;

        if (target.isCollideWall && Time.time > checkWallTm) {
            checkWallTm = Time.time + 0.5f;
            target.Rotate(target.IsLookRight ? Vector3.back : Vector3.forward);
        }
        target.DoMove((isMoveForward ? 1 : -1) * target.moveSpeed);
        if (Mathf.Abs(target.DistanceToPlayer) > escapeR) {
            target.isEscape = false;
            if (target.isFear) {
                target.ChangeState(Enemy.StateType.Fear);
            }
            else {
                target.ChangeState(Enemy.StateType.Move);
            }
        }
    }

}
