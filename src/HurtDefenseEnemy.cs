/*
 * Decides where a defense enemy goes when a hurt ends: death, guarding, seeking its commanded
 * spot, retreating, or waking up. Entry skips the base hurt setup while the enemy is guarding.
 * Nothing is decided until the enemy is grounded. Catch, fly and rotation hurts are split from all
 * other hurt types, because only the other types let the enemy act without getting up first.
 */
using UnityEngine;

public class HurtDefenseEnemy : HurtNormalEnemy
{
    private DefenseEnemy defenseEnemy;
    protected override void StateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (defenseEnemy == null)
        {
            defenseEnemy = animator.transform.parent.GetComponent<DefenseEnemy>();
        }
        // While guarding, the base hurt entry is skipped entirely.
        if (!defenseEnemy.isDefenseState)
        {
            base.StateEnter(animator, stateInfo, layerIndex);
        }
    }
    protected override void AfterHurt(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (!defenseEnemy.isGround)
        {
            return;
        }
        if (defenseEnemy.CurHurtType != HurtType.FatalCatchedHurt
            && defenseEnemy.CurHurtType != HurtType.SkillCatchedHurt
            && defenseEnemy.CurHurtType != HurtType.FlyHurt
            && defenseEnemy.CurHurtType != HurtType.RotHurt)
        {
            if (defenseEnemy.curHp <= 0f)
            {
                defenseEnemy.ChangeState(Enemy.StateType.Dead);
                return;
            }
            // The first hit, or a hit while guarding, puts it into defense if JudgeCanSetDefense
            // allows and it is not under command; clearing isFirstBeAttack stops the first-hit
            // rule from applying again.
            if (defenseEnemy.isFirstBeAttack || defenseEnemy.isDefenseState)
            {
                if (defenseEnemy.JudgeCanSetDefense() && !defenseEnemy.isBeCommand)
                {
                    defenseEnemy.isFirstBeAttack = false;
                    defenseEnemy.ChangeState(DefenseEnemy.StateType.DefenseState);
                    return;
                }
            }
            // A commanded enemy returns to its guard spot; any other enemy retreats.
            if (defenseEnemy.isBeCommand)
            {
                defenseEnemy.ChangeState(DefenseEnemy.StateType.FindTarget);
            }
            else
            {
                defenseEnemy.SetBack();
            }
        }
        else
        {
            // For catch, fly and rotation hurts, no HP left plays the death effect rather than
            // switching to Dead.
            if (defenseEnemy.curHp <= 0)
            {
                defenseEnemy.SetDeadEffect();
                return;
            }
            if (defenseEnemy.isFirstBeAttack || defenseEnemy.isDefenseState)
            {
                if (defenseEnemy.JudgeCanSetDefense())
                {
                    if (defenseEnemy.curHp <= 0f)
                    {
                        defenseEnemy.ChangeState(Enemy.StateType.Dead);
                    }
                    else if (defenseEnemy.isBeCommand)
                    {
                        defenseEnemy.ChangeState(DefenseEnemy.StateType.FindTarget);
                    }
                    else
                    {
                        defenseEnemy.isFirstBeAttack = false;
                        defenseEnemy.ChangeState(DefenseEnemy.StateType.DefenseState);
                    }
                    return;
                }
            }
            // After being thrown or knocked up, the enemy has to get up before doing anything
            // else.
            defenseEnemy.ChangeState(Enemy.StateType.WakeUp);
        }
    }
}
