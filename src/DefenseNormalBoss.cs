/*
 * Boss version of the defense-state behaviour. On entry a QiJieLa gets a zero force. When the
 * defense ends, a boss with no HP dies; otherwise two random rolls decide whether it counters with
 * an attack or a skill, and if it has none to use, the base class handles the end of defense.
 */
using UnityEngine;

public class DefenseNormalBoss : DefenseNormalEnemy
{
    public float setAttackOrSkillRate = 0.5f;
    public float setAttackRate = 0.5f;

    protected override void StateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target.enemyType == EnemyType.QiJieLa)
        {
            target.AddForce(Vector3.zero);
        }
    }

    protected override void AfterDefense(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target.curHp <= 0)
        {
            target.ChangeState(Enemy.StateType.Dead);
            return;
        }

        // Random.Range on ints returns 0 to 99 and the check is inclusive, so a rate of 0.5 passes
        // for r from 0 to 50, which is 51 of 100 values.
        int r = UnityEngine.Random.Range(0, 100);
        if (r <= (setAttackOrSkillRate * 100.0f))
        {
            int r2 = UnityEngine.Random.Range(0, 100);
            if (r2 <= (setAttackRate * 100.0f) && target.attacks.Length > 0)
            {
                target.ChangeState(Enemy.StateType.Attack);
            }
            else
            {
                // A failed attack roll, or an empty attacks array, leads to a skill, and to the
                // base handling if there are no skills.
                if (target.skills.Length > 0)
                {
                    target.ChangeState(Enemy.StateType.Skill);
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
