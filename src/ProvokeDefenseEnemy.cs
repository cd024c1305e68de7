/*
 * Provoke-state behaviour for a defense enemy: entry caches the parent DefenseEnemy; after
 * provoking, a guarding enemy applies the inherited rotation before re-entering DefenseState, and
 * any other enemy switches to Move.
 */
using UnityEngine;

public class ProvokeDefenseEnemy : ProvokeNormalEnemy
{
    private DefenseEnemy defenseEnemy;
    protected override void StateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (defenseEnemy == null)
        {
            defenseEnemy = animator.transform.parent.GetComponent<DefenseEnemy>();
        }
    }
    protected override void AfterProvoke(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (defenseEnemy.isDefenseState)
        {
            defenseEnemy.Rotate(rotation);
            defenseEnemy.ChangeState(DefenseEnemy.StateType.DefenseState);
        }
        else
        {
            defenseEnemy.ChangeState(DefenseEnemy.StateType.Move);
        }
    }
}
