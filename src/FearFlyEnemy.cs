/*
 * After fear ends, a gravity-free enemy resumes flying and a grounded one resumes moving.
 */
using UnityEngine;

public class FearFlyEnemy : FearNormalEnemy
{
    protected override void AfterFear(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (!target.isGravity)
            target.ChangeState(Enemy.StateType.Fly);
        else
            target.ChangeState(Enemy.StateType.Move);
    }
}
