/*
 * Animator behaviour run after BirdonBoss defends: it picks death, takeoff, an attack, a skill or
 * the base follow-up. Two chained rolls split the outcomes, and each falls back to the base when
 * the needed array is empty.
 */
using UnityEngine;

public class DefenseBirdon : DefenseNormalEnemy
{
    private BirdonBoss birdon;
    public float setAttackOrSkillRate = 0.5f;
    public float setAttackRate = 0.5f;

    /// <summary>
    /// Caches the BirdonBoss on the animator's parent the first time the state is entered.
    /// </summary>
    protected override void StateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (birdon == null)
            birdon = animator.transform.parent.GetComponent<BirdonBoss>();
    }

    protected override void AfterDefense(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Death is checked first, so a boss at zero HP never takes off or attacks.
        if (birdon.curHp <= 0)
        {
            birdon.ChangeState(Enemy.StateType.Dead);
        }
        else
        {
            // When flight is allowed, takeoff wins over any roll.
            if (birdon.isCanSetFly)
            {
                birdon.ChangeState(Enemy.StateType.Jump);
                return;
            }
            else
            {
                // With both rates at 0.5: 51 of 100 rolls act, and about half of those attack,
                // half cast; everything else uses the base follow-up.
                int r = UnityEngine.Random.Range(0, 100);
                if (r <= setAttackOrSkillRate * 100)
                {
                    int r1 = UnityEngine.Random.Range(0, 100);
                    if (r1 <= setAttackRate * 100)
                    {
                        if (birdon.attacks.Length > 0)
                        {
                            birdon.ChangeState(Enemy.StateType.Attack);
                        }
                        else
                        {
                            base.AfterDefense(animator, stateInfo, layerIndex);
                        }
                    }
                    else
                    {
                        if (birdon.skills.Length > 0)
                        {
                            birdon.ChangeState(Enemy.StateType.Skill);
                        }
                        else
                        {
                            base.AfterDefense(animator, stateInfo, layerIndex);
                        }
                    }
                }
                else
                {
                    base.AfterDefense(animator, stateInfo, layerIndex);
                }
            }
        }
    }
}
