/*
 * After guiding, a Dog flagged isFindTarget goes to FindTarget instead of the base follow-up.
 */
using UnityEngine;

public class GuideDog : GuideNormalEnemy
{
    private Dog dog;

    protected override void StateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (dog == null)
        {
            // Cached from the animator's parent before the base entry runs, so AfterGuide can read
            // the Dog's flags.
            dog = animator.transform.parent.GetComponent<Dog>();
        }
        base.StateEnter(animator, stateInfo, layerIndex);
    }

    protected override void AfterGuide(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (dog.isFindTarget)
            dog.ChangeState(Enemy.StateType.FindTarget);
        else 
            base.AfterGuide(animator, stateInfo, layerIndex);
    }
}
