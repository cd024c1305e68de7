/*
 * Sends the enemy back to Idle after an attack finishes.
 */
using UnityEngine;
using DG.Tweening;

public class AttackTuJi : AttackNormalEnemy
{
    protected override void AfterAttack()
    {
        target.ChangeState(Enemy.StateType.Idle);
    }
}
