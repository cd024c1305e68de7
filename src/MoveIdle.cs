/*
 * Move state for enemies that stay in place. Entering marks the enemy born. Each update, unless a
 * QTE is running or the player is dead or biting, it tries to attack, and if no attack starts, it
 * tries a skill.
 */
using UnityEngine;

public class MoveIdle : StateMachineBehaviour
{
    protected Enemy target;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Enemy>();
        }

        target.isBorned = true;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        else if (target.curStateType != Enemy.StateType.Move)
        {
            return;
        }
        else if (target.isQteRun || target.isPlayerDead || target.isPlayerBite)
        {
            return;
        }

        if (target.SetAttack())
        {
            return;
        }

        target.SetSkill();
    }
}
