/*
 * Animator state behaviour for the Guide state that shows the Enemy's jumpEffect while the state
 * is active and hides it on exit. Each update waits until isGuiding is false and the Enemy is
 * grounded, then AfterGuide picks the next state.
 */
using UnityEngine;

public class GuideNormalEnemy : StateMachineBehaviour {
    private Enemy target;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (target == null) {
            target = animator.transform.parent.GetComponent<Enemy>();
        }
        StateEnter(animator, stateInfo, layerIndex);
    }

    protected virtual void StateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (target.jumpEffect) {
            target.jumpEffect.gameObject.SetActive(true);
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (target == null) {//二次之后重连
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateType.Guide)
            return;

        if (!target.isGuiding && target.isGround) {
            AfterGuide(animator, stateInfo, layerIndex);
        }
    }

    /// <summary>
    /// On the target's board, isIgnoreCd goes straight to MoveToAttack. Otherwise Attack is tried
    /// before Skill, and each needs the player inside its radius and its cooldown check to return
    /// true, with Move as the fallback. Off the target's board the result is always Move. For
    /// example, at distance 1.5 with attackRadius 2 but the attack on cooldown, and skillRadius 5
    /// with the skill ready, the result is Skill.
    /// </summary>
    protected virtual void AfterGuide(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (target.IsOnSameBoard(target.target.curGroundBoard)) {
            if (target.isIgnoreCd) {
                target.ChangeState(Enemy.StateType.MoveToAttack);
                return;
            }
            if (Mathf.Abs(target.DistanceToPlayer) < target.attackRadius && target.AttackCDjudge()) {
                target.ChangeState(Enemy.StateType.Attack);
            }
            else if (Mathf.Abs(target.DistanceToPlayer) < target.skillRadius && target.SkillCDjudge()) {
                target.ChangeState(Enemy.StateType.Skill);
            }
            else {
                target.ChangeState(Enemy.StateType.Move);
            }
        }
        else {
            target.ChangeState(Enemy.StateType.Move);
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (target.jumpEffect) {
            target.jumpEffect.gameObject.SetActive(false);
        }
    }
}
