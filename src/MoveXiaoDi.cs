/*
 * Movement state for XiaoDi minions. Until the minion is born it moves along x until it lines up
 * with its target's x. After that, each update reads the z gap to the target. A wall hit makes it
 * run in a direction chosen by which of two doors is nearer, ignoring the target for four seconds.
 * On the target's board it picks a move mode, a speed and an attack. On another board it looks for
 * a spring path to the next board. The ignore timer lives on this behaviour and is reset on entry.
 */
using UnityEngine;

public class MoveXiaoDi : StateMachineBehaviour
{
    /// <summary>
    /// Seconds the minion keeps running after a wall hit before it tracks the target again.
    /// </summary>
    private const float constIgnoreTime = 4f;

    protected XiaoDi target;
    private float distanceZ;
    private float ignoreTime;
    private bool isIgnore;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<XiaoDi>();
        }

        ignoreTime = constIgnoreTime;
        isIgnore = false;

        target.LookTarget();
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            this.OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateType.Move)
        {
            return;
        }

        // Positive means the target is at a higher z.
        distanceZ = target.target.curTransform.position.z - target.curTransform.position.z;

        //是否出场
        if (target.isBorned)
        {
            //首先处理碰撞墙壁
            if (target.isCollideWall)
            {
                isIgnore = true;

                // The doors are compared by z distance: 5 from door 0 and 2 from door 1 gives back
                // and Left.
                if (Mathf.Abs(target.curTransform.position.z - target.doorTFs[0].position.z) > Mathf.Abs(target.curTransform.position.z - target.doorTFs[1].position.z))
                {
                    target.Rotate(Vector3.back);
                    target.moveMode = Enemy.MoveMode.Left;
                }
                else
                {
                    target.Rotate(Vector3.forward);
                    target.moveMode = Enemy.MoveMode.Right;
                }
            }
            // The timer counts down only while ignoring and refills to four seconds when it runs
            // out.
            if (isIgnore)
            {
                target.animator.SetFloat("Forward",1f);
                target.moveSpeed = target.runSpeed;
                target.DoMove(target.moveSpeed);

                ignoreTime -= Time.deltaTime;
                if (ignoreTime <= 0f)
                {
                    isIgnore = false;
                    ignoreTime = constIgnoreTime;
                }
            }
            else
            {
                if (target.IsOnSameBoard(target.target.curGroundBoard))
                {
                    SetRotationToPlayer();

                    SetSelectMove();
                    // A false result means the state already switched to Back, so there is no move
                    // or attack this frame.
                    if (SetMoveSpeed() == false)
                    {
                        return;
                    }
                    if (target.moveMode != Enemy.MoveMode.Stop)
                    {
                        target.DoMove(target.moveSpeed);
                    }

                    target.SetAttack();
                }
                else
                {
                    // A true result means the state already changed to MoveToSpring.
                    if (SetFindBoard())
                    {
                        return;
                    }
                    SetRotationToPlayer();

                    target.moveSpeed = target.walkSpeed;
                    target.DoMove(target.moveSpeed);
                }
            }
        }
        else
        {
            SetMoveBeforeBorned();
        }


    }
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        this.isIgnore = false;
    }


    private void SetRotationToPlayer()
    {
        // Within 2 units on z the facing is kept, which stops it turning back and forth when level
        // with the target.
        if (Mathf.Abs(distanceZ) <= 2f)
        {
            return;
        }
        if (distanceZ < 0f)
        {
            if (target.IsLookRight)
            {
                target.Rotate(Vector3.back);
            }
        }
        else
        {
            if (!target.IsLookRight)
            {
                target.Rotate(Vector3.forward);
            }
        }
    }
    /// <summary>
    /// Moving toward the target sets run speed, doubled through OutOfCameraAction when the minion
    /// is outside the camera with a margin of 1. Moving away sets backTime, switches to Back and
    /// returns false. Stop mode changes nothing and returns true. A zero gap takes the else branch.
    /// </summary>
    private bool SetMoveSpeed()
    {
        if (distanceZ < 0f)
        {
            if (target.moveMode == Enemy.MoveMode.Left)
            {
                // Off screen, OutOfCameraAction gives double run speed.
                if (CameraManager.Instance.CheckIsInCamera(target.curTransform, 1f)==false)
                {
                    OutOfCameraAction();
                }
                else if (Mathf.Abs(distanceZ) > target.maxSearchTargetDistance)
                {
                    target.animator.SetFloat("Forward", 1f);
                    target.moveSpeed = target.runSpeed;
                }
                else
                {
                    target.animator.SetFloat("Forward", 1f);
                    target.moveSpeed = target.runSpeed;
                }
            }
            else if (target.moveMode == Enemy.MoveMode.Right)
            {
                target.backTime = target.backStateTime;
                target.ChangeState(Enemy.StateType.Back);
                return false;
            }
        }
        else
        {
            if (target.moveMode == Enemy.MoveMode.Left)
            {
                target.backTime = target.backStateTime;
                target.ChangeState(Enemy.StateType.Back);
                return false;
            }
            else if (target.moveMode == Enemy.MoveMode.Right)
            {
                if (CameraManager.Instance.CheckIsInCamera(target.curTransform, 1f)==false)
                {
                    OutOfCameraAction();
                }
                else if (Mathf.Abs(distanceZ) > target.maxSearchTargetDistance)
                {
                    target.animator.SetFloat("Forward", 1f);
                    target.moveSpeed = target.runSpeed;
                }
                else
                {
                    target.animator.SetFloat("Forward", 1f);
                    target.moveSpeed = target.runSpeed;
                }
            }
        }
        return true;
    }
    /// <summary>
    /// Overridable off-camera catch-up; the default is twice the run speed.
    /// </summary>
    protected virtual void OutOfCameraAction()
    {
        target.animator.SetFloat("Forward", 1f);
        target.moveSpeed = 2f*target.runSpeed;
    }

    private void SetSelectMove()
    {
        // Hysteresis: searching starts at maxSearchTargetDistance or more and stops at
        // minSearchTargetDistance or less; in between, the previous flag is kept.
        if (Mathf.Abs(distanceZ) >= target.maxSearchTargetDistance)
        {
            target.isSearforPlayer = true;
        }
        else if (Mathf.Abs(distanceZ) <= target.minSearchTargetDistance)
        {
            target.isSearforPlayer = false;
        }

        if (target.isSearforPlayer)
        {
            // While searching, the minion heads straight at the target.
            target.moveMode = distanceZ > 0f ? Enemy.MoveMode.Right : Enemy.MoveMode.Left;
        }
        else
        {
            // While retreating, the mode set by setRetreat is kept as long as isRetreat stays
            // true.
            if (!target.isRetreat)
            {
                if (Mathf.Abs(distanceZ) <= target.mutexDistance && !target.isCollideWall)
                {
                    setRetreat();
                }
                else
                {
                    choiceMoveMode();
                }
            }
        }
    }
    private void choiceMoveMode()
    {
        // A mode is picked only when the cooldown has run out. The int Random.Range excludes 3, so
        // Stop, Left and Right each get one chance in three. The float overload used for the new
        // cooldown includes both ends.
        if (target.curMoveSelectCd <= 0f)
        {
            int rand = Random.Range(0, 3);
            if (rand == 0)
            {
                target.moveMode = Enemy.MoveMode.Stop;
                target.animator.SetFloat("Forward", 0f);
            }
            else if (rand == 1)
            {
                target.moveMode = Enemy.MoveMode.Left;
            }
            else
            {
                target.moveMode = Enemy.MoveMode.Right;
            }
            target.curMoveSelectCd = Random.Range(target.minMoveSelectCd, target.maxMoveSelectCd);
        }
    }
    private void setRetreat()
    {
        // The minion retreats with probability backRate: with backRate 0.3 and a roll of 0.5, 0.3
        // <= 0.5 means no retreat. The cooldown is then zeroed, so the next choiceMoveMode call
        // picks a mode at once.
        if (target.backRate <= Random.Range(0f, 1f))
        {
            target.curMoveSelectCd = 0f;
            target.isRetreat = false;
        }
        else
        {
            target.isRetreat = true;
            // A retreat moves away from the target: a target at lower z gives Right.
            target.moveMode = distanceZ < 0f ? Enemy.MoveMode.Right : Enemy.MoveMode.Left;
        }
        target.isSearforPlayer = false;
    }

    private void SetMoveBeforeBorned()
    {
        // Within 0.2 on x, the minion snaps exactly onto the target's x and counts as born, so
        // this branch is skipped while isBorned stays true.
        if (Mathf.Abs(target.curTransform.position.x- target.target.curTransform.position.x) <= 0.2f)
        {
            Vector3 temp = target.curTransform.position;
            temp.x = target.target.curTransform.position.x;
            target.curTransform.position = temp;
            //已出场
            target.isBorned = true;
            target.moveMode = Enemy.MoveMode.Stop;
            target.animator.SetFloat("Forward", 0f);
        }
        else
        {
            Vector3 temp = target.target.curTransform.position - target.curTransform.position;
            // Only the x part of the gap is passed to Rotate.
            target.Rotate(new Vector3(temp.x, 0f, 0f));

            target.moveSpeed = target.runSpeed;
            target.DoMove(target.moveSpeed);
        }
    }

    private bool SetFindBoard()
    {
        if (!target.isGround)
        {
            return false;
        }

        if (target.IsOnSameBoard(target.target.curGroundBoard))
        {
            return false;
        }

        // When the target's board has a higher index, the next board up is used with its left
        // spring path; otherwise the next board down with its right path.
        if (target.target.curGroundBoard.index > target.curGroundBoard.index)
        {
            target.targetBoard = LevelManger.Instance.groundBoards[target.curGroundBoard.index + 1];
            target.targetPath = target.targetBoard.springPathLeft;
        }
        else
        {
            target.targetBoard = LevelManger.Instance.groundBoards[target.curGroundBoard.index - 1];
            target.targetPath = target.targetBoard.springPathRight;
        }

        // Without a path, the caller keeps walking the minion toward the target on its own board.
        if (target.targetPath != null)
        {
            target.ChangeState(Enemy.StateType.MoveToSpring);
            return true;
        }
        return false;
    }
}
