/*
 * Deathmon version of moving to a track point. It caches the parent's Deathmon on entry and sends
 * it back to Fly when the move ends.
 */
using UnityEngine;


/// <summary>
/// 飞怪前往追踪点
/// </summary>
public class MoveToTrackDeathmon : MoveToTrackNormalEnemy
{
    Deathmon deathmonEnemy;

    protected override void StateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (deathmonEnemy == null)
        {
            deathmonEnemy = animator.transform.parent.GetComponent<Deathmon>();
        }
    }

    protected override void AfterMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        deathmonEnemy.ChangeState(Enemy.StateType.Fly);
    }
}
