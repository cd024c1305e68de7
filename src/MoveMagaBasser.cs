/*
 * Move-state behaviour for the boss: entry caches the parent MagaBasser, sets maxAnimatorSpeed to
 * 1, and switches to Jump once the fly flag is set outside a player QTE.
 */
using UnityEngine;

public class MoveMagaBasser : MoveNormalEnemy
{
    private MagaBasser magaBasser;
    protected override void StateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (magaBasser == null)
        {
            magaBasser = animator.transform.parent.GetComponent<MagaBasser>();
        }
        maxAnimatorSpeed = 1;
        if (magaBasser.isCanSetFly && Player.Instance.stateType != PlayerStateType.QTE)
        {
            magaBasser.ChangeState(Enemy.StateType.Jump);
        }
    }
}
