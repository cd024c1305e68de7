/*
 * Animator state behaviour for the Move state of the parent Enemy. Each update stops the Enemy
 * while the player is dead or bitten. A wall hit turns it around and starts a timed run during
 * which decisions are suspended. On the player's board, SetSelectMove picks moveMode and
 * SetMoveSpeed turns it into a speed or leaves for Back; the Enemy then moves and tries a skill
 * and then an attack. On another board it heads for a spring.
 */
using UnityEngine;

public class MoveNormalEnemy : StateMachineBehaviour {

    protected const float constIgnoreTime = 1.5f;

    protected Enemy target;

    protected float ignoreTime;
    protected bool isIgnore;

    protected float maxAnimatorSpeed;


    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (target == null) {
            target = animator.transform.parent.GetComponent<Enemy>();
        }
        ignoreTime = constIgnoreTime;
        isIgnore = false;
        target.isBorned = true;
        StateEnter(animator, stateInfo, layerIndex);
    }

    protected virtual void StateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        maxAnimatorSpeed = 2f;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (target == null) {//二次之后重连
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateType.Move)
            return;

        if (target.isPlayerDead||target.isPlayerBite) {
            target.moveMode = Enemy.MoveMode.Stop;
            target.animator.SetFloat("Forward", 0f);
            return;
        }

        if (!isIgnore && target.isCollideWall) {
            // The side of colliderTF decides the way out: with the collider at a larger z, the
            // Enemy turns to Vector3.back and moves Left; otherwise it turns to Vector3.forward
            // and moves Right.
            if (target.curTransform.position.z < target.colliderTF.position.z)
            {
                target.Rotate(Vector3.back);
                target.moveMode = Enemy.MoveMode.Left;
            }
            else {
                target.Rotate(Vector3.forward);
                target.moveMode = Enemy.MoveMode.Right;
            }
            isIgnore = true;
            ignoreTime = constIgnoreTime;
            // A hit on the ground layer ahead shortens the run after the wall from 1.5 s to 0.5 s.
            if (CheckWall()) {
                ignoreTime = 0.5f;
            }
        }

        if (isIgnore) {
            if (!IgnoreAction(animator, stateInfo, layerIndex)) {
                return;
            }
        }
        else {
            if (target.IsOnSameBoard(target.target.curGroundBoard)) {

                target.SetRotationToTarget();

                if (!SetSelectMove()) {
                    return;
                }

                if (!SetMoveSpeed()) {
                    return;
                }

                if (target.moveMode != Enemy.MoveMode.Stop) {
                    target.DoMove(target.moveSpeed);
                }

                // With isIgnoreCd set, the skill is never tried and only SetAttack runs; a true
                // return from SetSkill skips SetAttack for this frame.
                if (!target.isIgnoreCd && target.SetSkill()) {
                    return;
                }
                target.SetAttack();
            }
            else {
                // On another board, a true return from SetFindSpring ends the update; otherwise
                // the Enemy plays the run animation value but moves toward the target at
                // walkSpeed.
                if (target.SetFindSpring(target.target.curGroundBoard)) {
                    return;
                }
                target.animator.SetFloat("Forward", maxAnimatorSpeed);
                target.SetRotationToTarget();
                target.moveSpeed = target.walkSpeed;
                target.DoMove(target.moveSpeed);
            }
        }
    }

    /// <summary>
    /// The Enemy runs at runSpeed with Forward 2 for ignoreTime seconds, counted down by frame
    /// time; e.g. 1.5 s at 60 fps is about 90 updates. This version always returns true; an
    /// override returning false ends the update.
    /// </summary>
    protected virtual bool IgnoreAction(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        target.animator.SetFloat("Forward", 2f);
        if(target.roleBaseType == RoleBaseType.Boss) {
            target.playMoveAudio();
        }
        target.moveSpeed = target.runSpeed;
        target.DoMove(target.moveSpeed);
        ignoreTime -= Time.deltaTime;
        if (ignoreTime <= 0) {
            isIgnore = false;
        }
        return true;
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        isIgnore = false;
        target.animator.SetFloat("Forward", 1f);
    }

    /// <summary>
    /// Positive DistanceToPlayer pairs with Left as going toward the player. Moving the other way
    /// goes to Back and returns false. Toward the player: off screen, OutOfCameraAction sets
    /// the speed; beyond maxSearchTargetDistance it runs; otherwise it walks.
    /// </summary>
    private bool SetMoveSpeed() {
        if (target.DistanceToPlayer > 0) {
            if (target.moveMode == Enemy.MoveMode.Left) {
                if (!CameraManager.Instance.CheckIsInCamera(target.curTransform,2f)) {
                    if (!OutOfCameraAction()) {
                        return false;
                    }
                }
                else if (Mathf.Abs(target.DistanceToPlayer) > target.maxSearchTargetDistance) {
                    target.animator.SetFloat("Forward", maxAnimatorSpeed);
                    if(target.roleBaseType == RoleBaseType.Boss) {
                        target.playMoveAudio();
                    }
                    target.moveSpeed = target.runSpeed;
                }
                else {
                    target.animator.SetFloat("Forward", 1f);
                    if (target.roleBaseType == RoleBaseType.Boss) {
                        target.playMoveAudio();
                    }
                    target.moveSpeed = target.walkSpeed;
                }
            }
            else if (target.moveMode == Enemy.MoveMode.Right) {
                // Back is the path taken whenever moveMode points away from the player, e.g. a
                // retreat chosen by setRetreat or a random Right while the distance is positive.
                target.backTime = target.backStateTime;
                target.ChangeState(Enemy.StateType.Back);
                return false;
            }
        }
        else {
            if (target.moveMode == Enemy.MoveMode.Left) {
                target.backTime = target.backStateTime;
                target.ChangeState(Enemy.StateType.Back);
                return false;
            }
            else if (target.moveMode == Enemy.MoveMode.Right) {
                if (!CameraManager.Instance.CheckIsInCamera(target.curTransform,2f)) {
                    if (!OutOfCameraAction()) {
                        return false;
                    }
                }
                else if (Mathf.Abs(target.DistanceToPlayer) > target.maxSearchTargetDistance) {
                    target.animator.SetFloat("Forward", maxAnimatorSpeed);
                    if (target.roleBaseType == RoleBaseType.Boss) {
                        target.playMoveAudio();
                    }
                    target.moveSpeed = target.runSpeed;
                }
                else {
                    target.animator.SetFloat("Forward", 1f);
                    if (target.roleBaseType == RoleBaseType.Boss) {
                        target.playMoveAudio();
                    }
                    target.moveSpeed = target.walkSpeed;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// The off-screen catch-up speed is twice runSpeed with the run animation value, e.g. runSpeed
    /// 5 gives 10. Overrides may return false to end the update.
    /// </summary>
    protected virtual bool OutOfCameraAction() {
        target.animator.SetFloat("Forward", maxAnimatorSpeed);
        target.moveSpeed = 2 * target.runSpeed;
        return true;
    }
    
    /// <summary>
    /// The distance test has hysteresis. At or beyond maxSearchTargetDistance chasing starts, and
    /// it lasts until the Enemy is within minSearchTargetDistance; between the two, the previous
    /// isSearforPlayer value is kept. For example, with max 8 and min 3, the Enemy chases at 10,
    /// still chases at 5 and stops at 2.
    /// </summary>
    private bool SetSelectMove() {
        if (Mathf.Abs(target.DistanceToPlayer) >= target.maxSearchTargetDistance) {
            target.isSearforPlayer = true;
        }
        else if (Mathf.Abs(target.DistanceToPlayer) <= target.minSearchTargetDistance) {
            target.isSearforPlayer = false;
        }
        if (target.isSearforPlayer) {
                target.moveMode = target.DistanceToPlayer > 0 ? Enemy.MoveMode.Left : Enemy.MoveMode.Right;
        }
        else if (!target.isRetreat) {
            if (Mathf.Abs(target.DistanceToPlayer) <= target.mutexDistance && !target.isCollideWall) {
                setRetreat();
            }
            else {
                return choiceMoveMode();
            }
        }
        return true;
    }

    /// <summary>
    /// A roll happens only once curMoveSelectCd has run down. The integer Random.Range(0, 3)
    /// excludes 3, so Stop, Left and Right each have a one-in-three chance. A true CheckProvocative
    /// on Stop returns before the new cooldown is drawn.
    /// </summary>
    private bool choiceMoveMode() {
        if (target.curMoveSelectCd <= 0) {
            int i = UnityEngine.Random.Range(0, 3);
            if (i == 0) {
                target.moveMode = Enemy.MoveMode.Stop;
                target.animator.SetFloat("Forward", 0f);
                if (target.CheckProvocative()) {
                    return false;
                }
            }
            else if (i == 1) {
                target.moveMode = Enemy.MoveMode.Left;
            }
            else {
                target.moveMode = Enemy.MoveMode.Right;
            }
            target.curMoveSelectCd = UnityEngine.Random.Range(target.minMoveSelectCd, target.maxMoveSelectCd);
        }
        return true;
    }
    

    /// <summary>
    /// The float Random.Range(0, 1f) gives a roll in [0, 1], and the Enemy retreats when the roll
    /// is below backRate or when isIgnoreCd is set; e.g. backRate 0.3 retreats on rolls below 0.3.
    /// Declining zeroes curMoveSelectCd so the random choice is not delayed.
    /// </summary>
    private void setRetreat() {
        if (target.backRate <= UnityEngine.Random.Range(0, 1f) && !target.isIgnoreCd) {
            target.curMoveSelectCd = 0f;
            target.isRetreat = false;
        }
        else {
            target.isRetreat = true;
            target.moveMode = target.DistanceToPlayer < 0 ? Enemy.MoveMode.Left : Enemy.MoveMode.Right;
        }
        target.isSearforPlayer = false;
    }

    /// <summary>
    /// The ray starts 0.3 above groundPoint, points along the facing direction and is as long as a
    /// full run after a wall plus 2; e.g. runSpeed 4 gives 1.5·4+2 = 8.
    /// </summary>
    private bool CheckWall() {
        if (Physics.Raycast(target.groundPoint.position+Vector3.up*0.3f, target.curTransform.forward, constIgnoreTime*target.runSpeed+2f, (int)ConstData.GroundLayerMask)) {
            return true;
        }
        return false;
    }
}
