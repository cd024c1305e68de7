/*
 * On entering the formation state, the FlyEnemy is cached and marked as airborne and born.
 * FlyEnemy.SubUpdate skips all work until isBorned is set.
 */
using UnityEngine;

/// <summary>
/// 阵列状态，用于控制动画
/// </summary>
public class FormationFlyEnemy : StateMachineBehaviour
{
    private FlyEnemy target;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if(target == null)
        {
            target = animator.transform.parent.GetComponent<FlyEnemy>();
        }
        target.isGravity = false;
        target.isBorned = true;
    }
}
