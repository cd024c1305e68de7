/*
 * Drives a tentacle's attack animation state. On entry it enables the current attack object and
 * faces the target. While in the attack state it sets animator speed from the skill's curve and
 * fades the tentacle's colour in and then out. When the clip ends it disables the tentacle or
 * switches it to Hurt.
 */
using System;
using UnityEngine;

public class AttackTentacle : StateMachineBehaviour
{
    
    private Tentacle target;

    private NormalSkill attack;

    [Range(0,1)]
    public float endShowTm;
    [Range(0, 1)] 
    public float startHideTm;
    [Range(0,1)]
    public float endHideTm;

    private Color color;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target==null)
        {
            target = animator.transform.parent.GetComponent<Tentacle>();
        }
        // CurAttack must be a valid index into attacks, or this throws.
        attack = target.attacks[target.CurAttack];
        attack.gameObject.SetActive(true);
        target.LookTarget();
        color = target.hideColor;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target==null)
        {
            OnStateEnter(animator,stateInfo,layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateType.Attack)
        {
            return;
        }
        animator.speed = attack.SkillAnimSpeed.Evaluate(stateInfo.normalizedTime);
        // Lerp at 3.3 × deltaTime closes about 5.5% of the remaining colour gap per frame at 60
        // fps, so the fade eases out instead of ending at a fixed time.
        if (stateInfo.normalizedTime<=endShowTm&&target.isAttackCall)
        {
            color = Color.Lerp(color, target.normalColor, 3.3f * Time.deltaTime);
            target.SetColor(color);
        }else if (stateInfo.normalizedTime>=startHideTm&&stateInfo.normalizedTime<=endHideTm
                 &&target.isAttackCall)
        {
            color = Color.Lerp(color, target.hideColor, 3f * Time.deltaTime);
            target.SetColor(color);
        }
        else if (stateInfo.normalizedTime>=1)
        {
            animator.speed = 1;
            target.curSkillCD += 2;
            if (target.isAttackCall)
            {
                target.gameObject.SetActive(false);
            }
            else
            {
                target.ChangeState(Enemy.StateType.Hurt);
            }
            
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // This turns off the attack object that was enabled on entry.
        if (attack.gameObject.activeSelf)
        {
            attack.gameObject.SetActive(false);
        }
    }
}
