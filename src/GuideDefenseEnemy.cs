/*
 * Guide-state behaviour for a defense enemy: entry caches the parent DefenseEnemy and runs the
 * base entry; after guiding, a commanded enemy goes to FindTarget and any other enemy gets the
 * base handling.
 */
using UnityEngine;

public class GuideDefenseEnemy : GuideNormalEnemy
{
    private DefenseEnemy defenseEnemy;
    protected override void StateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (defenseEnemy == null)
        {
            defenseEnemy = animator.transform.parent.GetComponent<DefenseEnemy>();
        }
        base.StateEnter(animator, stateInfo, layerIndex);
    }
    protected override void AfterGuide(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (defenseEnemy.isBeCommand)
        {
            defenseEnemy.ChangeState(DefenseEnemy.StateType.FindTarget);
        }
        else
        {
            base.AfterGuide(animator, stateInfo, layerIndex);
        }
    }
}
