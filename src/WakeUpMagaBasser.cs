/*
 * Wake-up behaviour for a boss that may strike right after getting up. Entry caches the parent
 * Boss, and when the wake-up ends two random rolls choose between an attack, a skill and the base
 * follow-up.
 */
using UnityEngine;

public class WakeUpMagaBasser : WakeUpNormalEnemy
{
    /// <summary>
    /// 当没有技能可放，普攻机率
    /// </summary>
    public float setAttackRate = 0.5f;
    /// <summary>
    /// 普攻或技能机率
    /// </summary>
    public float setAttackOrSkillRate = 0.5f;
    private Boss boss;
    protected override void StateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (boss == null)
        {
            boss = animator.transform.parent.GetComponent<Boss>();
        }
    }
    protected override void AfterWakeUp(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        int index = UnityEngine.Random.Range(0, 100);
        // Range(0, 100) gives 0 to 99 and the test uses <=, so a rate of 0.5 passes on 0 to 50, 51
        // times in 100; escaping or fearful targets always get the base follow-up.
        if (index <= setAttackOrSkillRate * 100 && !target.isEscape && !target.isFear)
        {
            int attackIndex = UnityEngine.Random.Range(0, 100);
            // The second roll picks an attack over a skill the same way; an empty attack or skill
            // array falls back to the base follow-up.
            if (attackIndex <= setAttackRate * 100)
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
            else if (boss.skills.Length > 0)
            {
                boss.ChangeState(Enemy.StateType.Skill);
            }
            else
            {
                base.AfterWakeUp(animator, stateInfo, layerIndex);
            }
        }
        else
        {
            base.AfterWakeUp(animator, stateInfo, layerIndex);
        }
    }
}
