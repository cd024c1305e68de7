/*
 * Controls a flying Deathmon in the Fly state, with gravity off while it flies. Each update first
 * gives way to a pending FlyDown, then turns the creature around after a wall hit and keeps it
 * running for a fixed time. Otherwise it moves on the target's board, or heads for the next board
 * when the target stands elsewhere. On the target's board it checks its height once per entry and
 * picks a move mode from the target distance. It then sets its speed and may hand off to Down,
 * Back, Attack or Skill.
 */
using UnityEngine;

public class FlyDeathmon : StateMachineBehaviour
{
    // 碰到墙壁后 不检测转身的时间
    protected const float constIgnoreTime = 1.5f;

    Deathmon target;

    // 碰到墙壁后 不检测转身的时间
    protected float ignoreTime;
    // 是否正在转身（碰到墙壁后）
    protected bool isIgnore;
    // 是否在调整高度
    bool isMoveYing;
    // 是否已经检查过高度了
    bool isCheckHOnce;

    // 离地面间高度
    public float minY = 0.3f;
    // 调整高度速度
    public float ySpeed = 2f;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Deathmon>();
        }

        // Resetting these on every entry means each Fly entry starts with no turn in progress and
        // checks the height again.
        ignoreTime = constIgnoreTime;
        isIgnore = false;
        isCheckHOnce = false;

        // FlyDownDeathmon turns gravity back on when the creature leaves flight.
        target.isGravity = false;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        else if (target.curStateType != Enemy.StateType.Fly)
        {
            return;
        }
        else if (target.isQteRun || target.isPlayerDead || target.isPlayerBite)
        {
            return;
        }
        else if (target.isCanSetFlyDown)
        {
            target.isCanSetFlyDown = false;
            target.ChangeState(Enemy.StateType.FlyDown);
            return;
        }
        // 碰撞墙壁后进入 转身
        else if (!isIgnore && target.isCollideWall)
        {
            // A wall collider at higher z than the creature turns it toward -z (Vector3.back) with
            // mode Left; otherwise it turns toward +z with mode Right.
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
            // The timer is restarted, so every wall hit buys a full constIgnoreTime of running.
            ignoreTime = constIgnoreTime;
        }
        // 转身
        if (isIgnore)
        {
            IgnoreAction(animator, stateInfo, layerIndex);
        }
        // 常规移动
        else if (target.IsOnSameBoard(target.target.curGroundBoard))
        {
            // 检查是否要调整高度 只需要检查一次
            if (!isCheckHOnce && IsCanCheckH())
            {
                isCheckHOnce = true;
                // 如果需要调整高度 下落
                if (!CheckH())
                {
                    target.ChangeState(Enemy.StateType.Down);
                    return;
                }
            }

            target.SetRotationToTarget();

            SetSelectMove();

            // SetMoveSpeed returns false only after switching to Back; the move, attack and skill
            // checks are then skipped for this update.
            if (!SetMoveSpeed())
            {
                return;
            }

            if (target.moveMode != Enemy.MoveMode.Stop)
            {
                target.DoMove(target.moveSpeed);
            }

            // An attack is tried before a skill, so a skill is chosen only when no attack starts.
            if (target.SetAttack())
            {
                return;
            }
            else if (target.SetSkill())
            {
                return;
            }
        }
        // 调整高度到下一个平面
        else
        {
            target.FindNextBoard(target.target.curGroundBoard);

            // Reset every frame, so vertical movement lasts only while the conditions below still
            // hold.
            isMoveYing = false;

            if (target.targetBoard != null)
            {
                // 如果小怪在高处
                if (target.curTransform.position.y - target.targetBoard.pointLeft.y < target.normalHeight)
                {
                    // 如果要去的目标在更右侧（在左侧道路）
                    if (target.targetBoard.index > target.curGroundBoard.index)
                    {
                        // 距离平面右边界还远 说明 还没有移动到平面上 此时再移动一会 调整到平面上
                        if (target.targetBoard.pointLeft.z - target.curTransform.position.z <= 2f)
                        {
                            isMoveYing = true;
                        }
                    }
                    else
                    {
                        if (target.curTransform.position.z - target.targetBoard.pointRight.z <= 2f)
                        {
                            isMoveYing = true;
                        }
                    }
                }
            }

            // Without vertical movement, the creature walks horizontally toward its target until
            // it is close enough to the next board.
            if (isMoveYing)
            {
                target.DomoveY(ySpeed);
            }
            else
            {
                target.SetRotationToTarget();
                target.moveSpeed = target.walkSpeed;
                target.DoMove(target.moveSpeed);
            }
        }
    }

    // 继续移动直到 不能移动
    protected virtual void IgnoreAction(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // The countdown uses deltaTime, so with constIgnoreTime at 1.5 the turn ends after about
        // 1.5 seconds of Fly updates.
        target.moveSpeed = target.runSpeed;
        target.DoMove(target.moveSpeed);
        ignoreTime -= Time.deltaTime;
        if (ignoreTime <= 0f)
        {
            isIgnore = false;
        }
    }

    // 设置移动速度
    private bool SetMoveSpeed()
    {
        // A positive DistanceToPlayer pairs with Left, and a negative or zero one with Right, as
        // the way toward the player, the same pairing SetSelectMove uses when chasing. Moving the
        // other way restarts backTime and switches to Back. With mode Stop, the speed is left
        // unchanged.
        if (target.DistanceToPlayer > 0)
        {
            if (target.moveMode == Enemy.MoveMode.Left)
            {
                // More than 2 units outside the camera view the creature catches up at double run
                // speed; beyond maxSearchTargetDistance it runs; otherwise it walks.
                if (!CameraManager.Instance.CheckIsInCamera(target.curTransform, 2f))
                {
                    OutOfCameraAction();
                }
                else if (Mathf.Abs(target.DistanceToPlayer) > target.maxSearchTargetDistance)
                {
                    target.moveSpeed = target.runSpeed;
                }
                else
                {
                    target.moveSpeed = target.walkSpeed;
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
                if (!CameraManager.Instance.CheckIsInCamera(target.curTransform, 2f))
                {
                    OutOfCameraAction();
                }
                else if (Mathf.Abs(target.DistanceToPlayer) > target.maxSearchTargetDistance)
                {
                    target.moveSpeed = target.runSpeed;
                }
                else
                {
                    target.moveSpeed = target.walkSpeed;
                }
            }
        }

        return true;
    }

    protected virtual void OutOfCameraAction()
    {
        // Twice runSpeed, so a runSpeed of 3 gives 6.
        target.moveSpeed = 2f * target.runSpeed;
    }

    // 选仇恨移动方式
    private void SetSelectMove()
    {
        // Searching turns on at or beyond maxSearchTargetDistance and off at or within
        // minSearchTargetDistance, and between the two the last value stays. With 8 and 3, a
        // distance of 5 keeps whatever was set before.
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
            target.moveMode = target.DistanceToPlayer > 0 ? Enemy.MoveMode.Left : Enemy.MoveMode.Right;
        }
        else if (!target.isRetreat)
        {
            // Being within mutexDistance and not against a wall triggers the retreat roll;
            // otherwise the creature takes a random move choice.
            if (Mathf.Abs(target.DistanceToPlayer) <= target.mutexDistance && !target.isCollideWall)
            {
                setRetreat();
            }
            else
            {
                choiceMoveMode();
            }
        }
    }

    // 随机选择移动项目
    private void choiceMoveMode()
    {
        // A new choice is made only when curMoveSelectCd is at or below zero. The int
        // Random.Range(0, 3) gives 0, 1 or 2, so Stop, Left and Right each have a one-in-three
        // chance, and the new cooldown is a float between minMoveSelectCd and maxMoveSelectCd.
        if (target.curMoveSelectCd <= 0)
        {
            int r = UnityEngine.Random.Range(0, 3);
            if (r == 0)
            {
                target.moveMode = Enemy.MoveMode.Stop;
            }
            else if (r == 1)
            {
                target.moveMode = Enemy.MoveMode.Left;
            }
            else
            {
                target.moveMode = Enemy.MoveMode.Right;
            }

            target.curMoveSelectCd = UnityEngine.Random.Range(target.minMoveSelectCd, target.maxMoveSelectCd);
        }
    }

    // 设置撤退
    private void setRetreat()
    {
        // The creature retreats when a roll in [0, 1] falls below backRate; a backRate of 0.3
        // retreats on about 30% of rolls. A failed roll clears the move cooldown so the next
        // choiceMoveMode call rerolls at once.
        if (target.backRate <= UnityEngine.Random.Range(0f, 1f))
        {
            target.curMoveSelectCd = 0;
            target.isRetreat = false;
        }
        else
        {
            target.isRetreat = true;
            // The retreat direction is the opposite of the chase direction used in SetSelectMove.
            target.moveMode = target.DistanceToPlayer > 0 ? Enemy.MoveMode.Right : Enemy.MoveMode.Left;
        }

        target.isSearforPlayer = false;
    }

    // 检查是否需要调整高度
    private bool CheckH()
    {
        // 需要调整高度
        if (Mathf.Abs(target.normalHeight - target.curTransform.position.y) > 0.2f)
        {
            return false;
        }
        return true;
    }

    // 检查下落阻挡（场地右侧顶到墙壁 或者 场地左侧顶到树木）
    private bool IsCanCheckH()
    {
        // The edge checked is the one on the creature's side of the board's centre on z, and the
        // creature must be at least 2 units inside it.
        if (target.curTransform.position.z > target.curGroundBoard.transform.position.z)
        {
            if (target.curGroundBoard.pointRight.z - target.curTransform.position.z >= 2f)
            {
                return true;
            }
        }
        else
        {
            if(target.curTransform.position.z - target.curGroundBoard.pointLeft.z >= 2f)
            {
                return true;
            }
        }
        return false;
    }
}
