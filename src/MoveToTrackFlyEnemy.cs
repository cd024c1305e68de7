/*
 * After reaching the track, a FlyEnemy with a pending provoke clears the flag first, so it fires
 * once, and goes to ComeProvoke. Otherwise it goes to Fly, which turns gravity off again.
 */
using UnityEngine;

public class MoveToTrackFlyEnemy : MoveToTrackNormalEnemy
{
    private FlyEnemy flyEnemy;

    protected override void StateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (flyEnemy == null)
        {
            flyEnemy = animator.transform.parent.GetComponent<FlyEnemy>();
        }
    }

    protected override void AfterMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if(flyEnemy.isNeedProvoke)
        {
            flyEnemy.isNeedProvoke = false;
            flyEnemy.ChangeState(Enemy.StateType.ComeProvoke);
        }
        else
        {
            flyEnemy.ChangeState(Enemy.StateType.Fly);
        }
    }
}
