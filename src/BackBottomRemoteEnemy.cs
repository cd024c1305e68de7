/*
 * Retreat behaviour for an enemy. On entry it sets a negative walk or run speed, faces its target
 * and records which side of the player it is on. Each frame it then moves backward until the timer
 * runs out, the side flips, or it hits a wall while grounded, and then switches to MoveBottom.
 */
using UnityEngine;
/// <summary>
/// 远程敌人 步行/奔跑 状态
/// </summary>
public class BackBottomRemoteEnemy : StateMachineBehaviour {
    float backTime;
    Enemy target;
    public bool isUseRunSpeed;
    bool isLeftOfPlayer;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (target == null) {
            target = animator.transform.parent.GetComponent<Enemy>();
        }
        if (isUseRunSpeed) {
            target.moveSpeed = -target.runSpeed;
        }
        else {
            target.moveSpeed = -target.walkSpeed;
        }
        
        backTime = target.backTime;
        target.LookTarget();
        // The side is fixed once at entry, and a negative DistanceToPlayer counts as left.
        isLeftOfPlayer = target.DistanceToPlayer < 0f ? true : false;
    }
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (target == null) { OnStateEnter(animator, stateInfo, layerIndex); return; }
        if (target.curStateType != Enemy.StateType.BackBottom) return;
       
        if (target.isCollideWall && target.isGround) {
            target.isRetreat = false;
            target.ChangeState(Enemy.StateType.MoveBottom);
        }
        else {
            // If the sign of DistanceToPlayer no longer matches the side stored on entry, the
            // enemy has crossed to the player's other side, so the timer is forced below zero to
            // end the retreat this frame.
            if (target.DistanceToPlayer > 0f) {
                if (isLeftOfPlayer) {
                     backTime = -1f;
                }
            }
            else {
                if (!isLeftOfPlayer) {
                      backTime = -1f;
                }
            }
            if (backTime > 0f) {
                backTime -= Time.deltaTime;
                target.DoMove(target.moveSpeed);
            }
            else {
                target.isRetreat = false;
                target.ChangeState(Enemy.StateType.MoveBottom);
            }
        }
    }
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        // Leaving the state swaps Left and Right; any other move mode is left unchanged.
        if (target.moveMode == Enemy.MoveMode.Left) {
            target.moveMode = Enemy.MoveMode.Right;
        }
        else if (target.moveMode == Enemy.MoveMode.Right) {
            target.moveMode = Enemy.MoveMode.Left;
        }
    }
}
