/*
 * After a skill, a Dog with isFlutter set clears it, sets isFindTarget and goes to FindTarget;
 * otherwise the base follow-up runs.
 */
using UnityEngine;

public class SkillDog : SkillNormalEnemy
{
    private Dog redDog;

    protected override void StateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (redDog == null)
        {
            redDog = animator.transform.parent.GetComponent<Dog>();
        }
    }
    protected override void AfterSkill()
    {
        // isFlutter is set by SetBite when TongueAttack catches the player.
        if (redDog.isFlutter)
        {
            redDog.isFlutter = false;
            redDog.isFindTarget = true;
            redDog.ChangeState(Enemy.StateType.FindTarget);
        }
        else
            base.AfterSkill();
    }
}
