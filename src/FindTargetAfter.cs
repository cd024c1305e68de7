/*
 * On reaching its target, this state replaces the base handling and goes to Idle.
 */
using UnityEngine;

public class FindTargetAfter : FindTargetTuJi
{
    protected override void ReachTarget(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        target.ChangeState(Enemy.StateType.Idle);
    }
}
