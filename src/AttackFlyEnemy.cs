/*
 * After an attack, returns the enemy to Fly unless isGravity or isIgnoreCd selects the base
 * follow-up.
 */
using UnityEngine;

public class AttackFlyEnemy : AttackNormalEnemy 
{
    protected override void AfterAttack()
    {
        if (target.isGravity||target.isIgnoreCd)
            base.AfterAttack();
        else
            target.ChangeState(Enemy.StateType.Fly);
    }
}
