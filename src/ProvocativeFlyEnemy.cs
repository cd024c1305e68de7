/*
 * After the provocative action, an airborne enemy (gravity off) goes back to Fly and a grounded
 * one goes to Move.
 */
using UnityEngine;

public class ProvocativeFlyEnemy : ProvocativeNormalEnemy
{
    protected override void AfterProvocative(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if(!target.isGravity)
        {
            target.ChangeState(Enemy.StateType.Fly);
        }
        else
        {
            target.ChangeState(Enemy.StateType.Move);
        }
    }
}
