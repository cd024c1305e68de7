/*
 * When an attack ends, an enemy still holding its shield goes back to DefenseState instead of
 * running the normal post-attack flow.
 */
using UnityEngine;

public class AttackDefenseEnemy : AttackNormalEnemy
{
    private DefenseEnemy defenseEnemy;

    protected override void StateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (defenseEnemy == null)
        {
            // Cached once from the parent object.
            defenseEnemy = animator.transform.parent.GetComponent<DefenseEnemy>();
        }
    }

    protected override void AfterAttack()
    {
        if (defenseEnemy.isDefenseState)
        {
            defenseEnemy.ChangeState(Enemy.StateType.DefenseState);
        }
        else
        {
            base.AfterAttack();
        }
    }
}
