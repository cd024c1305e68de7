/*
 * Skill-state behaviour for a defense enemy: entry caches the parent DefenseEnemy, and after the
 * skill a guarding enemy returns to DefenseState while any other takes the base follow-up.
 */
using UnityEngine;

public class SkillDefenseEnemy : SkillNormalEnemy
{
    private DefenseEnemy defenseEnemy;
    protected override void StateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (defenseEnemy == null)
        {
            defenseEnemy = animator.transform.parent.GetComponent<DefenseEnemy>();
        }
    }
    protected override void AfterSkill()
    {
        if (defenseEnemy.isDefenseState)
        {
            defenseEnemy.ChangeState(Enemy.StateType.DefenseState);
        }
        else
        {
            base.AfterSkill();
        }
    }
}
