/*
 * Wake-up state for a Deathmon. When the clip finishes, two rolls choose an attack, a skill or
 * AfterWakeUp, which picks Dead, Down or Fly from HP and gravity.
 */
using UnityEngine;

public class WakeUpDeathmon : StateMachineBehaviour
{
    protected Enemy target;

    public float setAttackOrSkillRate = 0.5f;
    public float setAttackRate = 0.5f;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Enemy>();
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        else if (target.curStateType != Enemy.StateType.WakeUp)
        {
            return;
        }

        if (stateInfo.normalizedTime >= 1f)
        {
            // Both checks are inclusive on 0 to 99, so a rate of 0.5 passes 51 of 100 rolls. At
            // the default rates that gives about 26% attack, 25% skill and 49% AfterWakeUp.
            int r = UnityEngine.Random.Range(0, 100);
            if (r <= (setAttackOrSkillRate * 100.0f))
            {
                int r2 = UnityEngine.Random.Range(0, 100);
                if (r2 <= (setAttackRate * 100.0f))
                {
                    // With no attacks or no skills, the chosen branch falls back to AfterWakeUp.
                    if (target.attacks.Length > 0)
                    {
                        target.ChangeState(Enemy.StateType.Attack);
                        return;
                    }
                    else
                    {
                        AfterWakeUp();
                    }
                }
                else
                {
                    if (target.skills.Length > 0)
                    {
                        target.ChangeState(Enemy.StateType.Skill);
                    }
                    else
                    {
                        AfterWakeUp();
                    }
                }
            }
            else
            {
                AfterWakeUp();
            }
        }
    }

    private void AfterWakeUp()
    {
        // Death takes priority at zero HP or below. Otherwise gravity on, as FlyDownDeathmon
        // leaves it, leads to Down, and gravity off leads back to Fly.
        if (target.curHp <= 0)
        {
            target.ChangeState(Enemy.StateType.Dead);
        }
        else if (target.isGravity)
        {
            target.ChangeState(Enemy.StateType.Down);
        }
        else
        {
            target.ChangeState(Enemy.StateType.Fly);
        }
    }
}
