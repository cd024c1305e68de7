/*
 * Climb-over state for a remote enemy. Once its clip has played through, the enemy stops using
 * gravity, is parented to its formation and marked as reached and in formation. It is rotated to
 * match the formation target's facing and moves to IdleAbove.
 */
using UnityEngine;

/// <summary>
/// 远程敌人 攀爬 状态 
/// </summary>
public class ClimbOverRemoteEnemy : StateMachineBehaviour {
   
    RemoteEnemy target;


    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (target == null) {
            target = animator.transform.parent.GetComponent<RemoteEnemy>();                  
        }        
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (target == null) { OnStateEnter(animator, stateInfo, layerIndex); return; }
        if (target.curStateType != Enemy.StateType.ClimbOver) return;
       
        // normalizedTime reaches 1 at the end of the clip's first loop.
        if (stateInfo.normalizedTime >= 1f) {
            target.isGravity = false;
            target.SetRemoteParent();
            target.isReachTarget = true;
            target.isFormation = true;
            if (target.formationTarget.IsLookRight) {
                target.Rotate(Vector3.forward);
            }
            else {
                target.Rotate(Vector3.back);
            }
            target.ChangeState(Enemy.StateType.IdleAbove);
        }
    }
    
}
