/*
 * Picks the MagaBasser enemy's next state once a defend animation ends: Dead at zero HP or less,
 * Jump when flight can be set, else a random attack or skill, falling back to the base choice.
 * StateEnter caches the enemy that AfterDefense reads, so it must run first.
 */
using UnityEngine;

public class DefenseMagaBasser : DefenseNormalEnemy
{
    private MagaBasser magaBasser;
    /// <summary>
    /// Fraction of 1 giving the chance of trying an attack or skill at all.
    /// </summary>
    public float setAttackOrSkillRate = 0.5f;
    public float setAttackRate = 0.5f;

    protected override void StateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (magaBasser == null)
        {
            // Looked up once on the animator's parent and reused on later entries.
            magaBasser = animator.transform.parent.GetComponent<MagaBasser>();
        }
    }

    protected override void AfterDefense(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (magaBasser.curHp <= 0)
        {
            magaBasser.ChangeState(Enemy.StateType.Dead);
        }
        else if (magaBasser.isCanSetFly)
        {
            magaBasser.ChangeState(Enemy.StateType.Jump);
        }
        else
        {
            int rateRemain = Random.Range(0, 100);
            // Integer Random.Range excludes 100, so rolls run 0 to 99; with 0.5, rolls 0 to 50
            // pass, 51 of 100.
            if (rateRemain <= setAttackOrSkillRate * 100)
            {
                int rate = Random.Range(0, 100);
                if (rate <= setAttackRate * 100)
                {
                    // Without attacks, or below without skills, the base behaviour decides
                    // instead.
                    if (magaBasser.attacks.Length > 0)
                        magaBasser.ChangeState(Enemy.StateType.Attack);
                    else
                        base.AfterDefense(animator, stateInfo, layerIndex);
                }
                else
                {
                    if (magaBasser.skills.Length > 0)
                        magaBasser.ChangeState(Enemy.StateType.Skill);
                    else
                        base.AfterDefense(animator, stateInfo, layerIndex);
                }
            }
            else
                base.AfterDefense(animator, stateInfo, layerIndex);
        }
    }
}
