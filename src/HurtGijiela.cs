/*
 * Hurt state for a Gijiela with no entry action. When the hurt ends, it waits until the boss is
 * grounded, then goes to Dead at zero HP or below, otherwise to Move.
 */
using UnityEngine;

public class HurtGijiela : HurtNormalEnemy
{
    protected override void StateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }

    protected override void AfterHurt(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (!target.isGround)
        {
            return;
        }

        if (target.curHp <= 0)
        {
            target.ChangeState(Enemy.StateType.Dead);
        }
        else
        {     
            target.ChangeState(Enemy.StateType.Move);
        }
    }
}
