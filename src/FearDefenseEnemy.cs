/*
 * Fear-state behaviour for a defense enemy: entry caches the parent DefenseEnemy, and when the
 * fear ends the enemy goes back to guarding if its defense flag is still set, otherwise it moves.
 */
using UnityEngine;

public class FearDefenseEnemy : FearNormalEnemy
{
    private DefenseEnemy defenseEnemy;
    protected override void StateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (defenseEnemy == null)
        {
            defenseEnemy = animator.transform.parent.GetComponent<DefenseEnemy>();
        }
    }
    /// <summary>
    /// Uses the reference cached in StateEnter; it is not looked up here.
    /// </summary>
    protected override void AfterFear(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (defenseEnemy.isDefenseState)
        {
            defenseEnemy.ChangeState(DefenseEnemy.StateType.DefenseState);
        }
        else
        {
            defenseEnemy.ChangeState(DefenseEnemy.StateType.Move);
        }
    }
}
