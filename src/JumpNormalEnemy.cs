/*
 * Animator state behaviour for Jump. Entering calls DoJump and shows jumpEffect. Each update moves
 * the Enemy by jumpSpeedZ, then StateUpdate decides when the jump is over. Exit hides jumpEffect
 * again.
 */
using UnityEngine;

public class JumpNormalEnemy : StateMachineBehaviour {
    private Enemy target;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (target == null) {
            target = animator.transform.parent.GetComponent<Enemy>();
        }
        // DoJump runs before the StateEnter hook, so an override of StateEnter sees the jump
        // already started.
        target.DoJump();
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
        if (target.curStateType != Enemy.StateType.Jump)
            return;
        target.DoMove(target.jumpSpeedZ);
        StateUpdate(animator, stateInfo, layerIndex);
    }

    protected virtual void StateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        // Because && binds before ||, the jump ends either on landing while still falling
        // (grounded with a negative vertical speed) or when the clip has fully played, whichever
        // comes first.
        if (target.isGround && target.curSpeedY < 0 || stateInfo.normalizedTime >= 1) {
            // This is the same choice as after Guide: MoveToAttack when isIgnoreCd is set,
            // otherwise Attack and then Skill if in range and off cooldown, otherwise Move. Being
            // on a different board always means Move.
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
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (target.jumpEffect) {
            target.jumpEffect.gameObject.SetActive(false);
        }
    }
}
