/*
 * After waking, a Boss may go straight into an attack or a skill; otherwise, or when the chosen
 * list is empty, the base wake-up follow-up runs.
 */
using UnityEngine;

public class WakeUpBirdon : WakeUpNormalEnemy
{
    private Boss boss = null;
    /// <summary>
    /// Both rates are fractions from 0 to 1, compared against integer rolls scaled by 100.
    /// </summary>
    public float setAttackOrSkillRate = 0.5f;
    public float setAttackRate = 0.5f;

    protected override void StateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (boss == null)
        {
            boss = animator.transform.parent.GetComponent<Boss>();
        }
    }

    protected override void AfterWakeUp(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        int isSetAttackOrSkill = Random.Range(0, 100);
        // Random.Range(0, 100) yields 0 to 99 and the test is inclusive, so 0.5 lets 51 of 100
        // rolls through; isEscape or isFear being true always skips this path.
        if (isSetAttackOrSkill <= setAttackOrSkillRate * 100 && !target.isEscape && !target.isFear)
        {
            int isAttack = Random.Range(0, 100);
            if (isAttack <= setAttackRate * 100)
            {
                if (boss.attacks.Length > 0)
                {
                    boss.ChangeState(Enemy.StateType.Attack);
                }
                else
                {
                    base.AfterWakeUp(animator, stateInfo, layerIndex);
                }
            }
            else
            {
                if (boss.skills.Length > 0)
                {
                    boss.ChangeState(Enemy.StateType.Skill);
                }
                else
                {
                    base.AfterWakeUp(animator, stateInfo, layerIndex);
                }
            }
        }
        else
        {
            base.AfterWakeUp(animator, stateInfo, layerIndex);
        }
    }
}
