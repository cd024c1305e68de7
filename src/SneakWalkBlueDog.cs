/*
 * The stalking loop for a BlueDog. Each update either runs an ignore phase after a wall hit or, on
 * the target's board, turns to the target, picks a move mode, sets speed, moves, then tries skill
 * and attack. Off that board it seeks a spring or walks on. Mode choice keeps search hysteresis,
 * may start a retreat inside mutexDistance, and otherwise draws Stop, Left or Right at random on a
 * cooldown. A mode heading away from the target hands off to SneakBack.
 */
using UnityEngine;

public class SneakWalkBlueDog : StateMachineBehaviour
{
    private BlueDog target;
    /// <summary>
    /// Seconds left in the ignore phase; IgnoreAction counts it down.
    /// </summary>
    protected float ignoreTime;
    /// <summary>
    /// While true, wall checks and all steering are skipped and the dog just runs.
    /// </summary>
    protected bool isIgnore;
    /// <summary>
    /// Length in seconds of each ignore phase.
    /// </summary>
    protected const float constIgnoreTime = 1.5f;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<BlueDog>();
        }
        ignoreTime = constIgnoreTime;
        isIgnore = false;
        // isBorned is set on every entry into this state.
        target.isBorned = true;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateType.SneakWalk)
            return;
        // A wall hit outside the ignore phase compares the dog's z with colliderTF's: lower z
        // turns back and sets Left, otherwise forward and Right. It then starts a fresh 1.5 s
        // ignore phase, so the same contact cannot retrigger each frame.
        if (!isIgnore && target.isCollideWall)
        {
            if (target.curTransform.position.z < target.colliderTF.position.z)
            {
                target.Rotate(Vector3.back);
                target.moveMode = Enemy.MoveMode.Left;
            }
            else
            {
                target.Rotate(Vector3.forward);
                target.moveMode = Enemy.MoveMode.Right;
            }
            isIgnore = true;
            ignoreTime = constIgnoreTime;
        }
        // The ignore phase also runs in the frame that started it.
        if (isIgnore)
        {
            IgnoreAction(animator, stateInfo, layerIndex);
        }
        else
        {
            if (target.IsOnSameBoard(target.target.curGroundBoard))
            {
                target.SetRotationToTarget();
                // false means Stop mode led to a CheckProvocative that took over; false from
                // SetMoveSpeed means the dog already switched to SneakBack.
                if (!SetSelectMove())
                    return;
                if (!SetMoveSpeed())
                    return;
                // Stop skips the move but still lets skill and attack be tried.
                if (target.moveMode != Enemy.MoveMode.Stop)
                    target.DoMove(target.moveSpeed);
                // The skill is tried first unless isIgnoreCd; a skill clears isHide directly,
                // while an attack goes through SetHide(false).
                if (!target.isIgnoreCd && target.SetSkill())
                {
                    target.isHide = false;
                    return;
                }
                if (target.SetAttack())
                    target.SetHide(false);
            }
            else
            {
                // A true result means SetFindSpring took over; otherwise the dog walks on while
                // still turned toward the target.
                if (target.SetFindSpring(target.target.curGroundBoard))
                    return;
                target.SetRotationToTarget();
                target.moveSpeed = target.walkSpeed;
                target.DoMove(target.moveSpeed);
            }
        }
    }

    private void IgnoreAction(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Runs at runSpeed for the whole phase, ignoring distance to the target.
        target.moveSpeed = target.runSpeed;
        target.DoMove(target.moveSpeed);
        ignoreTime -= Time.deltaTime;
        if (ignoreTime <= 0)
            isIgnore = false;
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Re-entry starts without a pending ignore phase, and OnStateEnter resets it as well.
        isIgnore = false;
    }

    private bool SetMoveSpeed()
    {
        // The sign of DistanceToPlayer says which mode heads toward the target: negative pairs
        // with Left, zero or positive with Right. The other mode switches to SneakBack and returns
        // false; Stop leaves the speed unchanged.
        if (target.DistanceToPlayer < 0)
        {
            if (target.moveMode == Enemy.MoveMode.Left)
            {
                // CheckIsInCamera returns false off screen, which leads to the off-screen speed
                // boost.
                if (!CameraManager.Instance.CheckIsInCamera(target.curTransform, 2f))
                {
                    OutOfCameraAction();
                } 
                else
                {
                    // On screen, a gap beyond maxSearchTargetDistance runs and a closer one walks.
                    if (Mathf.Abs(target.DistanceToPlayer) > target.maxSearchTargetDistance)
                        target.moveSpeed = target.runSpeed;
                    else
                        target.moveSpeed = target.walkSpeed;
                }
            }
            else if (target.moveMode == Enemy.MoveMode.Right)
            {
                // SneakBack copies this duration into its own countdown on entry.
                target.backTime = target.backStateTime;
                target.ChangeState(Enemy.StateType.SneakBack);
                return false;
            }
        }
        else
        {
            if (target.moveMode == Enemy.MoveMode.Left)
            {
                target.backTime = target.backStateTime;
                target.ChangeState(Enemy.StateType.SneakBack);
                return false;
            }
            else if (target.moveMode == Enemy.MoveMode.Right)
            {
                if (!CameraManager.Instance.CheckIsInCamera(target.curTransform, 2f))
                {
                    OutOfCameraAction();
                }
                else
                {
                    if (Mathf.Abs(target.DistanceToPlayer) > target.maxSearchTargetDistance)
                        target.moveSpeed = target.runSpeed;
                    else
                        target.moveSpeed = target.walkSpeed;
                }
            }
        }
        return true;
    }

    protected virtual void OutOfCameraAction()
    {
        // Off screen the dog moves at twice runSpeed; subclasses can override this.
        target.moveSpeed = 2 * target.runSpeed ;
    }

    private bool SetSelectMove()
    {
        // Hysteresis: searching turns on at or beyond maxSearchTargetDistance and off at or within
        // minSearchTargetDistance, and in between the last value holds. E.g. with min 2 and max 8,
        // a gap of 5 keeps the previous choice.
        if (Mathf.Abs(target.DistanceToPlayer) >= target.maxSearchTargetDistance)
        {
            target.isSearforPlayer = true;
        }
        else if (Mathf.Abs(target.DistanceToPlayer) <= target.minSearchTargetDistance)
        {
            target.isSearforPlayer = false;
        }
        if (target.isSearforPlayer)
        {
            // A gap of exactly zero selects Left.
            target.moveMode = target.DistanceToPlayer > 0 ? Enemy.MoveMode.Right : Enemy.MoveMode.Left;
        }
        else
        {
            // While a retreat is already set, the mode is left as it is.
            if (!target.isRetreat)
            {
                // Inside mutexDistance with no wall contact a retreat may start; otherwise a mode
                // is drawn.
                if (Mathf.Abs(target.DistanceToPlayer) <= target.mutexDistance && !target.isCollideWall)
                {
                    setRetreat();
                }
                else
                {
                    return choiceMoveMode();
                }
            }
        }

        return true;
    }



    private bool choiceMoveMode()
    {
        // A new mode is drawn only once curMoveSelectCd is at or below zero; otherwise the current
        // mode stays.
        if (target.curMoveSelectCd <= 0)
        {
            // The integer Range(0, 3) gives 0, 1 or 2, each about a third of the time.
            int moveMode = UnityEngine.Random.Range(0, 3);
            if (moveMode == 0)
            {
                target.moveMode = Enemy.MoveMode.Stop;
                // If CheckProvocative returns true, the update stops here and the cooldown is not
                // reset.
                if (target.CheckProvocative())
                    return false;
            }
            else if (moveMode == 1)
                target.moveMode = Enemy.MoveMode.Left;
            else
                target.moveMode = Enemy.MoveMode.Right;
            target.curMoveSelectCd = UnityEngine.Random.Range(target.minMoveSelectCd, target.maxMoveSelectCd);
        }
        return true;
    }

    private void setRetreat()
    {
        // A retreat starts when the roll is below backRate or isIgnoreCd is set. Otherwise the
        // cooldown is zeroed so the next choiceMoveMode call draws a mode at once. E.g. backRate
        // 0.3 and roll 0.5 cancel the retreat.
        if (target.backRate <= UnityEngine.Random.Range(0, 1f)&&!target.isIgnoreCd)
        {
            target.curMoveSelectCd = 0;
            target.isRetreat = false;
        }
        else
        {
            target.isRetreat = true;
            // The retreat mode points away from the target, so in the same update SetMoveSpeed
            // switches to SneakBack.
            target.moveMode = target.DistanceToPlayer < 0 ? Enemy.MoveMode.Right : Enemy.MoveMode.Left;
        }
        target.isSearforPlayer = false;
    }
}
