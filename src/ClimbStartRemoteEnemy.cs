/*
 * Start-of-climb state for a remote enemy. On entry it rotates the enemy forward or back depending
 * on which way the formation target looks. Once the clip has finished its first loop, it moves on
 * to Climb.
 */
using UnityEngine;
/// <summary>
/// 远程敌人 开始攀爬 状态
/// </summary>
public class ClimbStartRemoteEnemy : StateMachineBehaviour {
    RemoteEnemy target;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (target == null) {
            target = animator.transform.parent.GetComponent<RemoteEnemy>();
        }
        if (target.formationTarget.IsLookRight) {
            target.Rotate(Vector3.forward);
        }
        else {
            target.Rotate(Vector3.back);
        }
    }
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (target == null){OnStateEnter(animator, stateInfo, layerIndex); return;}
        if (target.curStateType != Enemy.StateType.ClimbStart) return;
        if (stateInfo.normalizedTime >= 1f) {
            target.ChangeState(Enemy.StateType.Climb);
        }
    }
    
}
