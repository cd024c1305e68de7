/*
 * Patrol state for a Deathmon that only caches the parent's Enemy on entry and has no update step.
 */
using UnityEngine;

/// <summary>
/// 巡逻状态
/// </summary>

public class MoveDeathmon : StateMachineBehaviour
{
    Enemy target;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Enemy>();
        }
    }
}
