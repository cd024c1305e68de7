/*
 * Animator state behaviour for the Hurt state of the parent Enemy. Entering resets the per-entry
 * bounce flag and shows the hurtSkills entry at curHurtI when there are at least four entries. It
 * then runs the StateEnter hook, adds one to the combo and calls SetHurtAC. Updates apply forced
 * movement and bounce the Enemy once off a screen edge; when the clip finishes, AfterHurt picks
 * the next state.
 */
using UnityEngine;

public class HurtNormalEnemy : StateMachineBehaviour {

    protected Enemy target;

    /// <summary>
    /// This local guard lets BoundRebound run at most once per entry into Hurt, and it is separate
    /// from the Enemy's own isBoundced.
    /// </summary>
    private bool isBoundced;
    private NormalSkill hurtSkill;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (target == null) {
            target = animator.transform.parent.GetComponent<Enemy>();
        }

        isBoundced = false;
        if (target.hurtSkills.Length >= 4) {
            hurtSkill = target.hurtSkills[target.curHurtI];
            hurtSkill.gameObject.SetActive(true);
        }
        StateEnter(animator, stateInfo, layerIndex);
        LevelManger.Instance.SetAddCombo();//连击数加1
        target.SetHurtAC();
    }

    protected virtual void StateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        target.LookTarget();
    }


    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (target == null) {//二次之后重连
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateType.Hurt)
            return;
        if (!target.isDefenseState) {
            target.DoForceMove();
        }
        if(!isBoundced&&target.isBoundced&&Camera.main!=null) {
            if(Camera.main.WorldToScreenPoint(target.nextPosition).x > Screen.width-4
              || Camera.main.WorldToScreenPoint(target.nextPosition).x<4) {
                target.BoundRebound();
                isBoundced = true;
            }
        }
        if (stateInfo.normalizedTime >= 1) {
            AfterHurt(animator, stateInfo, layerIndex);
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (hurtSkill != null && hurtSkill.gameObject.activeSelf) {
            hurtSkill.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// This is called on every update after the clip ends, so it keeps waiting until the Enemy is
    /// grounded. Caught, fly and rot hurts end in SetDeadEffect or WakeUp, and every other hurt
    /// type ends in Dead or SetBack; which of each pair applies depends on whether curHp has
    /// reached 0.
    /// </summary>
    protected virtual void AfterHurt(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (!target.isGround) {
            return;
        }
        if (target.CurHurtType != HurtType.FatalCatchedHurt 
            && target.CurHurtType != HurtType.SkillCatchedHurt  
            &&target.CurHurtType != HurtType.FlyHurt 
            && target.CurHurtType != HurtType.RotHurt) {
            if (target.curHp <= 0) {
                target.ChangeState(Enemy.StateType.Dead);
            }
            else {
                target.SetBack();
            }
        }
        else {
            if (target.curHp <= 0) {
                target.SetDeadEffect();
            }
            else {
                target.ChangeState(Enemy.StateType.WakeUp);
            }
        }
    }
}
