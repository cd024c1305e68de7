/*
 * Returns the enemy to Idle after a hurt, but only once it is grounded. In the air it leaves the
 * state unchanged.
 */
using UnityEngine;
using DG.Tweening;

public class HurtTuJi : HurtNormalEnemy 
{
    protected override void AfterHurt(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (!target.isGround)
        {
            return;
        }
        target.ChangeState(Enemy.StateType.Idle);
    }
}
