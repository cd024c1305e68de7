/*
 * After a skill, a formation member returns to the Formation state, and the manager is told
 * SetMoveAway. A lone grounded enemy takes the base follow-up, and a lone airborne one resumes
 * Fly.
 */
using UnityEngine;
using DG.Tweening;

public class SkillFlyEnemy : SkillNormalEnemy
{
    private FlyEnemy flyEnemy;

    protected override void StateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (flyEnemy == null)
        {
            flyEnemy = animator.transform.parent.GetComponent<FlyEnemy>();
        }
    }

    protected override void AfterSkill()
    {
        if(flyEnemy.isFormation)
        {
            flyEnemy.ChangeState(Enemy.StateType.Formation);
            FlyEnemyManager.mInstance.SetMoveAway();
        }
        else if (flyEnemy.isGravity)
        {
            base.AfterSkill();
        }
        else
        {
            flyEnemy.ChangeState(Enemy.StateType.Fly);
        }
    }
}
