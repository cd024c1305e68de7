/*
 * Only caches the parent Enemy on entry. Idle adds no movement or transitions.
 */
using UnityEngine;

public class IdleTuJi : StateMachineBehaviour
{
    private Enemy target;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Enemy>();
        }
    }
}
