/*
 * After a skill, a grounded boss takes the base follow-up and an airborne one returns to Fly.
 */
using UnityEngine;

public class SkillMagaBasser : SkillNormalEnemy
{
    protected override void AfterSkill()
    {
        if (target.isGravity)
        {
            base.AfterSkill();
        }
        else
        {
            target.ChangeState(Enemy.StateType.Fly);
        }
    }
}
