/*
 * After a provoke, the FlyEnemy cached on first entry picks its next state by priority: rejoining
 * the formation, staying in formation, flying, or moving on the ground.
 */
using UnityEngine;
using DG.Tweening;

public class ProvokeFlyEnemy : ProvokeNormalEnemy
{
    private FlyEnemy flyEnemy;

    protected override void StateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (flyEnemy == null)
        {
            flyEnemy = animator.transform.parent.GetComponent<FlyEnemy>();
        }
    }

    protected override void AfterProvoke(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // The checks are ordered, so when several flags are set, joining wins over formation, and
        // formation wins over gravity.
        if (flyEnemy.isWantToJoin)
        {
            flyEnemy.ChangeState(Enemy.StateType.ToFormation);
        }
        else if (flyEnemy.isFormation)
        {
            flyEnemy.ChangeState(Enemy.StateType.Formation);
        }
        else if (!flyEnemy.isGravity)
        {
            flyEnemy.ChangeState(Enemy.StateType.Fly);
        }
        else
        {
            flyEnemy.ChangeState(Enemy.StateType.Move);
        }
    }
}
