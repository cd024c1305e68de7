using UnityEngine;

/// <summary>
/// Runs the chosen skill: the "SkillPre" stage first when the skill has one, then the "Skill"
/// stage, and picks the next action when that clip ends.
/// </summary>
public class SkillNormalEnemy : StateMachineBehaviour {

    protected Enemy target;

    private NormalSkill skill;
    private bool isPre;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (target == null) {
            target = animator.transform.parent.GetComponent<Enemy>();
        }
        // The Pre skill runs only while the state is named "SkillPre" + CurSkill; the Middle skill
        // is the default, as the enemy's isNameWithCurStateStype expects.
        CommonSkill commonSkill = target.skills[target.CurSkill];
        isPre = commonSkill.isHavePre && stateInfo.IsName("SkillPre" + target.CurSkill);
        skill = isPre ? commonSkill.PreSkill : commonSkill.MidSkill;
        skill.gameObject.SetActive(true);
        StateEnter(animator, stateInfo, layerIndex);
    }

    protected virtual void StateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (target == null) {//二次之后重连
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateType.Skill)
            return;
        animator.speed = skill.SkillAnimSpeed.Evaluate(stateInfo.normalizedTime);
        if (stateInfo.normalizedTime >= 1) {
            animator.speed = 1f;
            if (isPre) {
                // The Pre stage is over; the Middle stage follows.
                target.isOverPreSkill = true;
                animator.Play("Skill" + target.CurSkill, -1, 0);
            }
            else {
                AfterSkill();
            }
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        animator.speed = 1f;
        if (skill != null && skill.gameObject.activeSelf) {
            skill.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// After a skill the enemy may taunt (provocativeRateAfterSkill); otherwise SetBack decides.
    /// </summary>
    protected virtual void AfterSkill() {
        if (!target.ProvocativeAfterSkill()) {
            target.SetBack();
        }
    }
}
