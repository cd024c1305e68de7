/*
 * On entering the come-in state, snaps the enemy to its trackX lane before the base entry runs,
 * and ends the come-in with SneakWalk.
 */
using UnityEngine;

public class ComeBlueDog : ComeNormalEnemy
{
    protected override void StateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Vector3 temp;
        temp = target.curTransform.position;
        // Only x is replaced; y and z are kept.
        temp.x = target.trackX;
        target.curTransform.position = temp;
        base.StateEnter(animator,stateInfo,layerIndex);
    }
    protected override void AfterCome(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        target.ChangeState(Enemy.StateType.SneakWalk);
    }
}
