/*
 * After a hurt reaction the enemy waits until grounded, then picks Move when looking right and
 * Back otherwise. While airborne, each call returns without a change.
 */
using UnityEngine;

/// <summary>
/// 眼仙子被接触后反弹状态切换
/// </summary>
public class HurtEye : HurtNormalEnemy
{
    protected override void AfterHurt(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (!target.isGround)
        {
            return;
        }
        if (target.IsLookRight)
        {
            target.ChangeState(Enemy.StateType.Move);
        }
        else
        {
            target.ChangeState(Enemy.StateType.Back);
        }
    }
}
