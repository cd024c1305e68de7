/*
 * Attack state for a remote enemy that caches the RemoteEnemy on the animator's parent on entry
 * and, after attacking, chooses the next state.
 */
using UnityEngine;



/// <summary>
/// 远程敌人 攻击状态
/// </summary>
public class AttackRemoteEnemy : AttackNormalEnemy {


    RemoteEnemy remoteEnemy;
    protected override void StateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (remoteEnemy == null) {
            remoteEnemy = animator.transform.parent.GetComponent<RemoteEnemy>();
        }
    }
    /// <summary>
    /// 攻击完后执行
    /// </summary>
    protected override void AfterAttack() {
        if (remoteEnemy.isFormation) {
            // In formation, only index 0 goes back to MoveBottom; every other index stays above in
            // IdleAbove.
            if (remoteEnemy.index==0) {
                remoteEnemy.ChangeState(Enemy.StateType.MoveBottom);
            }
            else {
                remoteEnemy.ChangeState(Enemy.StateType.IdleAbove);
            }
        }
        else {
            base.AfterAttack();
        }

    }

}
