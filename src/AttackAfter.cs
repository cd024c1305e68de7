/*
 * When an attack finishes, this state sends the enemy to FindTarget.
 */
using UnityEngine;

public class AttackAfter : AttackNormalEnemy
{
    protected override void AfterAttack()
    {
        target.ChangeState(Enemy.StateType.FindTarget);
    }
}
