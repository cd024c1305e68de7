/*
 * After an attack, the next state follows the facing: Move when looking right, Back otherwise.
 */
using UnityEngine;

/// <summary>
/// 眼仙子攻击后状态切换
/// </summary>
public class AttackEye : AttackNormalEnemy
{
    protected override void AfterAttack()
    {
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
