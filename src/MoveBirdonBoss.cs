/*
 * Caps the move animation speed at 1 and, while isCanSetFly is set, turns entering the move state
 * into a Jump, which JumpBirdon handles as the take-off.
 */
using UnityEngine;

public class MoveBirdonBoss : MoveNormalEnemy
{
    private BirdonBoss birdon = null;
    protected override void StateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (birdon == null)
        {
            birdon = animator.transform.parent.GetComponent<BirdonBoss>();
        }
        maxAnimatorSpeed = 1f;

        if (birdon.isCanSetFly)
        {
            birdon.ChangeState(Enemy.StateType.Jump);
        }

    }
}
