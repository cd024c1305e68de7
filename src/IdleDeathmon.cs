/*
 * After idling, a Deathmon always takes off into Fly.
 */
using UnityEngine;

public class IdleDeathmon : Idle
{
    protected override void AfterIdle(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        target.ChangeState(Enemy.StateType.Fly);
    }
}
