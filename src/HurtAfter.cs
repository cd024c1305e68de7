/*
 * After a hurt reaction the enemy waits until grounded, returning unchanged on each call while
 * airborne, then goes to FindTarget.
 */
using UnityEngine;

public class HurtAfter : HurtNormalEnemy
{
    protected override void AfterHurt(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if(!target.isGround)
        {
            return;
        }
        target.ChangeState(Enemy.StateType.FindTarget);
    }
}
