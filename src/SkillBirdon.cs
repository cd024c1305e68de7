/*
 * After a skill, a boss with gravity off returns to Fly instead of the base follow-up.
 */
using UnityEngine;

public class SkillBirdon : SkillNormalEnemy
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
