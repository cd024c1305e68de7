/*
 * Steers a BirdonBoss in its Fly state along the z axis relative to its player target, for at most
 * 15 seconds per entry before switching to FlyDown. Entering right after FlyAttack first lifts the
 * boss to height 3. After that, each frame either runs a window of constIgnoreTime seconds at
 * walkSpeed without re-aiming, or re-aims, picks a move mode and speed, moves and tries an attack
 * and then a skill. When the mode is Stop, the boss bobs vertically between 0.3 and 4.5 instead.
 */
using UnityEngine;
using DG.Tweening;

public class FlyBirdon : StateMachineBehaviour
{
    private const float constIgnoreTime = 4f;
    private BirdonBoss target = null;
    private float ignoreTime;
    private bool isIgnore = false;
    public float ySpeed = 2f;
    private float flyTime = 15f;
    /// <summary>
    /// Player z minus boss z, refreshed each steering frame and read by every helper below.
    /// </summary>
    private float distanceZ;

    private float speedY = 0;
    private bool isPreAttack;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<BirdonBoss>();
        }

        // The state is still FlyAttack here when flight resumes after an air attack, so the boss
        // climbs before steering.
        if (target.curStateType == Enemy.StateType.FlyAttack)
        {
            isPreAttack = true;
        }
        else
        {
            isPreAttack = false;
        }

        target.isGravity = false;
        flyTime = 15; 
        target.ChoseNextAttack();
        target.ChoseNextSkill();
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }

        // Frames in which the current state is not Fly are skipped entirely, so the flight
        // countdown pauses too.
        if (target.curStateType != Enemy.StateType.Fly) return;

        flyTime -= Time.deltaTime;

        if (flyTime <= 0)
        {
            target.ChangeState(Enemy.StateType.FlyDown);
            return;
        }

        if (isPreAttack)
        {
            target.DomoveY(2f * ySpeed);

            if (target.curTransform.position.y >= 3)
            {
                isPreAttack = false;
            }
        }
        else
        {
            distanceZ = target.target.curTransform.position.z - target.curTransform.position.z;

            // While the wall contact lasts, this resets the window to 4 seconds every frame; being
            // farther from door 0 than from door 1 (for example 5 against 2) gives
            // Rotate(Vector3.back) and Left, otherwise forward and Right.
            if (target.isCollideWall)
            {
                isIgnore = true;
                ignoreTime = constIgnoreTime;
                //先往别的方向走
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

            if (isIgnore)
            {
                target.moveSpeed = target.walkSpeed;
                target.DoMove(target.moveSpeed);

                // When the window expires, isRetreat is cleared too, so SetSelectMove may start a
                // new retreat or move choice.
                ignoreTime -= Time.deltaTime;

                if (ignoreTime <= 0)
                {
                    isIgnore = false;
                    target.isRetreat = false;
                }

            }
            else
            {
                SetRotationToPlayer();

                SetSelectMove();

                SetMoveSpeed();

                // The attack is checked before the skill, and either one succeeding ends the
                // frame; neither is tried while stopped.
                if (target.moveMode != Enemy.MoveMode.Stop)
                {
                    target.DoMove(target.moveSpeed);
                    if (SetAttack())
                    {
                        return;
                    }
                    if (target.SetSkill())
                    {
                        return;
                    }

                }
                else
                {
                    CheckSpeedY();
                    target.DomoveY(speedY);
                }

            }
        }
    }

    /// <summary>
    /// Fires FlyAttack only when the player is within attackRadius in z, AttackCDjudge passes and
    /// both stand on the same ground board.
    /// </summary>
    public bool SetAttack()
    {
        if (Mathf.Abs(distanceZ) < target.attackRadius && target.AttackCDjudge())
        {

            if (!target.IsOnSameBoard(target.target.curGroundBoard)) return false;

            target.ChangeState(Enemy.StateType.FlyAttack);
            return true;
        }

        return false;
    }


    /// <summary>
    /// The vertical direction holds between the bounds and flips only at them, so a descent started
    /// at 4.6 continues until y is 0.3 or lower.
    /// </summary>
    private void CheckSpeedY()
    {
        if (target.curTransform.position.y >= 4.5f)
        {
            speedY = -ySpeed;
        }
        else if (target.curTransform.position.y <= 0.3f)
        {
            speedY = ySpeed;
        }
    }

    //朝向玩家
    private void SetRotationToPlayer()
    {
        if (Mathf.Abs(distanceZ) <= 2) return;

        // Negative distanceZ means the player has the lower z; no turn is made within 2 units, and
        // a turn happens only when the facing does not already match.
        if (distanceZ < 0)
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

    //选择移动模式
    private void SetSelectMove()
    {
        //搜寻玩家模式移动方向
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
            target.moveMode = distanceZ > 0 ? Enemy.MoveMode.Right : Enemy.MoveMode.Left;
        }
        else if (!target.isRetreat)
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

    private void setRetreat()
    {
        // backRate is the retreat chance. With 0.3, a roll of 0.5 refuses and clears
        // curMoveSelectCd so the next choiceMoveMode call picks at once, while a roll of 0.2
        // retreats away from the player.
        if (target.backRate <= Random.Range(0.0f, 1.0f))
        {
            target.curMoveSelectCd = 0;
            target.isRetreat = false;
        }
        else
        {
            target.isRetreat = true;
            target.moveMode = distanceZ < 0 ? Enemy.MoveMode.Right : Enemy.MoveMode.Left;
        }
        target.isSearforPlayer = false;
    }

    private void choiceMoveMode()
    {
        // Picks only when curMoveSelectCd is at or below zero; this method never decrements it.
        if (target.curMoveSelectCd <= 0)
        {
            // Integer Random.Range excludes 3, so Stop, Left and Right each get one third; Stop
            // also picks up or down with equal odds.
            int selectMoveMode = Random.Range(0, 3);
            if (selectMoveMode == 0)
            {
                target.moveMode = Enemy.MoveMode.Stop;
                int upOrdown = Random.Range(0, 2);
                if (upOrdown == 0)
                {
                    speedY = ySpeed;
                }
                else
                {
                    speedY = -ySpeed;
                }
            }
            else if (selectMoveMode == 1)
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
    private void SetMoveSpeed()
    {
        // Moving toward the player uses runSpeed beyond maxSearchTargetDistance, else walkSpeed;
        // moving away goes through SetBack; Stop leaves moveSpeed as it is.
        if (distanceZ < 0)
        {
            if (target.moveMode == Enemy.MoveMode.Left)
            {
                if (Mathf.Abs(distanceZ) > target.maxSearchTargetDistance)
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
                SetBack();
            }
        }
        else
        {
            if (target.moveMode == Enemy.MoveMode.Left)
            {
                SetBack();
            }
            else if (target.moveMode == Enemy.MoveMode.Right)
            {
                if (Mathf.Abs(distanceZ) > target.maxSearchTargetDistance)
                {
                    target.moveSpeed = target.runSpeed;
                }
                else
                {
                    target.moveSpeed = target.walkSpeed;
                }
            }
        }
    }
    /// <summary>
    /// Turns to match moveMode and opens the ignore window, so the following frames move at
    /// walkSpeed without re-aiming for constIgnoreTime seconds.
    /// </summary>
    private void SetBack()
    {
        if (target.moveMode == Enemy.MoveMode.Left)
        {
            target.Rotate(Vector3.back);
        }
        else if (target.moveMode == Enemy.MoveMode.Right)
        {
            target.Rotate(Vector3.forward);
        }
        isIgnore = true;
        ignoreTime = constIgnoreTime;
    }
}
