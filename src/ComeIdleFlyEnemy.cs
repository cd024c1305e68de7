/*
 * When the idle after coming in ends, switches to Fly and turns gravity off.
 */
using UnityEngine;

public class ComeIdleFlyEnemy : ComeIdleNormalEnemy 
{
    protected override void AfterIdle(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        target.ChangeState(Enemy.StateType.Fly);
        target.isGravity = false;
    }
}
