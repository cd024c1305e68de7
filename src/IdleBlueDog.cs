/*
 * When idling ends, a hidden BlueDog returns to SneakWalk; otherwise the base idle follow-up
 * applies.
 */
using UnityEngine;


public class IdleBlueDog : Idle   
{
    private BlueDog blueDog;

    protected override void StateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {        
        // Entry only caches the BlueDog; the base StateEnter is not called.
        if (blueDog == null)
        {
            blueDog = animator.transform.parent.GetComponent<BlueDog>();
        }
    }

    protected override void AfterIdle(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if(blueDog.isHide == true)
            blueDog.ChangeState(Enemy.StateType.SneakWalk);
        else
            base.AfterIdle(animator, stateInfo, layerIndex);
    }
}
