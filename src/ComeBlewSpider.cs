/*
 * Handles an enemy's arrival state. Each frame while it is in Come, it calls DoForceMove, and as
 * soon as the enemy is grounded it changes to Move.
 */
using UnityEngine;

public class ComeBlewSpider : StateMachineBehaviour
{
    private Enemy target;


    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Enemy>();
        }

    }

    //OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            // If the enemy is not cached yet, this frame only caches it and skips the move.
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }

        if (target.curStateType != Enemy.StateType.Come)
        {
            return;
        }

        target.DoForceMove();

        if (target.isGround)
        {
            target.ChangeState(Enemy.StateType.Move);
        }
    }

}
