/*
 * Animator state behaviour for free flight of a FlyEnemy. On entry it picks a random horizontal
 * offset from the player, turns gravity off, picks a target point and registers with the formation
 * manager. Each update first travels along z to that point, rising instead when the next ground
 * board is too high. Once there, it drifts vertically with a random choice every thinkCd seconds.
 * It re-aims when the player moves a unit in z or ground blocks the line to the player, and it
 * yields to a skill or attack when the enemy allows.
 */
using UnityEngine;
using DG.Tweening;

public class FlyFlyEnemy : StateMachineBehaviour
{
    /// <summary>
    /// 艾灵哥控制脚本
    /// </summary>
    private FlyEnemy target;
    /// <summary>
    /// 最大水平距离
    /// </summary>
    public float maxDistanceZ = 6f;
    /// <summary>
    /// 最小水平距离
    /// </summary>
    public float minDistanceZ = 3f;
    /// <summary>
    /// 水平距离
    /// </summary>
    private float distanceZ;
    /// <summary>
    /// 到达目标点
    /// </summary>
    private bool isReachTarget;
    /// <summary>
    /// 上浮或下沉速度
    /// </summary>
    public float ySpeed = 2f;
    /// <summary>
    /// 垂直速度
    /// </summary>
    private float speedY;
    /// <summary>
    /// 思考时间
    /// </summary>
    public float thinkCd = 1f;
    /// <summary>
    /// Starts at 0 and is not reset on entry, so a decision is made on the first think and the
    /// countdown carries across entries.
    /// </summary>
    private float curThinkCd = 0;
    /// <summary>
    /// 记录玩家上一帧坐标，用于判断是否需要重新寻找位置
    /// </summary>
    private Vector3 lastPlayerPos = Vector3.zero;
    /// <summary>
    /// 水平最近的目标位置
    /// </summary>
    private Vector3 targetPoint = Vector3.zero;
    private GroundBoard targetBoard;
    private bool isMoveYing;
    public float maxY = 4.5f;
    public float minY  = 0.3f;


    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if(target == null)
        {
            target = animator.transform.parent.GetComponent<FlyEnemy>();
        }
        // The float Random.Range gives an offset between 3 and 6 with the defaults, fixed for this
        // entry.
        distanceZ = Random.Range(minDistanceZ, maxDistanceZ);
        isReachTarget = false;
        // A nonzero start makes the first think roll a random vertical speed rather than try a
        // provocative check.
        speedY = 1f;
        target.isGravity = false;
        FindTarget(false);
        target.RegisterToMgr();
    }
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if(target == null)
        {
            // If the update runs before entry cached the enemy, entry runs now and this frame is
            // skipped.
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        // Updates are ignored unless the enemy is actually in Fly, and while the player is dead or
        // bitten.
        if (target.curStateType != Enemy.StateType.Fly)
        {
            return;
        }
        if (target.isPlayerDead || target.isPlayerBite)
        {
            return;
        }
        if (isReachTarget)
        {
            // False means CheckProvocative succeeded, so nothing else runs this frame.
            if (!ThinkToMoveY())
            {
                return;
            }
            // The speed is reversed only at the edges of the allowed height band, then applied.
            CheckSpeedY();
            target.DomoveY(speedY);
            //当玩家在前进方向上变换位置时，重新找寻新的位置
            if(target.target.curTransform.position.z - lastPlayerPos.z >= 1f || target.target.curTransform.position.z - lastPlayerPos.z <= -1f)
            {
                // The target is re-aimed once the player has moved at least 1 in z since the last
                // FindTarget. For example, lastPlayerPos.z 10 and now 11.2 gives a change of 1.2.
                FindTarget(false);
            }
            if (CheckObstacle())
            {
                // If ground blocks the ray to the player, the enemy switches to the mirrored spot
                // on the player's other side.
                FindTarget(true);
            }
            // A skill is tried before an attack, and either one ends this frame's work.
            if(target.SetSkill())
            {
                return;
            }
            if(target.SetAttack())
            {
                return;
            }
        }
        else
        {
            // The enemy's own targetBoard, read below, is filled from the board this behaviour
            // found by raycast.
            target.FindNextBoard(targetBoard);
            isMoveYing = false;
            if(target.targetBoard != null)
            {
                // The enemy rises only when its height above the next board's left point is under
                // minY and it is within 2 in z of that board's near edge.
                if(target.curTransform.position.y - target.targetBoard.pointLeft.y < minY)
                {
                    if (target.targetBoard.index > target.curGroundBoard.index)
                    {
                        // A higher index uses the board's left edge. With the enemy at z 8 and
                        // pointLeft.z 9.5, the gap is 1.5, so it rises.
                        if (target.targetBoard.pointLeft.z - target.curTransform.position.z <= 2f)
                        {
                            isMoveYing = true;
                        }
                    }
                    else
                    {
                        // For a lower index the near edge is pointRight, measured the other way.
                        if (target.curTransform.position.z - target.targetBoard.pointRight.z <= 2f)
                        {
                            isMoveYing = true;
                        }
                    }
                }
            }
            if(isMoveYing)
            {
                // While rising, the horizontal movement is skipped this frame.
                speedY = ySpeed;
                target.DomoveY(speedY);
            }
            else
            {
                // The enemy faces the target and sets the speed sign, then moves. Arrival is
                // checked on z alone, with a 0.2 tolerance.
                target.SetRotationToTarget();
                SetMoveSpeed();
                target.DoMove(target.moveSpeed);
                if(Mathf.Abs(targetPoint.z - target.curTransform.position.z) <= 0.2f)
                {
                    target.LookTarget();
                    isReachTarget = true;
                }
            }
        }
    }
    /// <summary>
    /// The point is the player's position shifted by distanceZ in z. Without symmetry it is on the
    /// enemy's side; with symmetry it is on the far side. For example, with the player at z 10, the
    /// enemy at 4 and distanceZ 5, the point is 5 normally and 15 mirrored.
    /// </summary>
    private void FindTarget(bool isSymmetry)
    {
        lastPlayerPos = target.target.curTransform.position;
        targetPoint = target.target.curTransform.position;
        if (isSymmetry)
        {
            //与之前对称的坐标
            if (target.target.curTransform.position.z >= target.curTransform.position.z)
            {
                targetPoint.z += distanceZ;
            }
            else
            {
                targetPoint.z -= distanceZ;
            }
        }
        else
        {
            //直接距离玩家distance点
            if (target.target.curTransform.position.z >= target.curTransform.position.z)
            {
                targetPoint.z -= distanceZ;
            }
            else
            {
                targetPoint.z += distanceZ;
            }
        }
        // The z is corrected against the level doors before the ground is probed.
        targetPoint.z = CorrectPointZ(targetPoint.z);
        RaycastHit hitInfo;
        //从目标点上方向下发射射线并检测地面，得到地面边界点，用于上浮或下沉
        if (Physics.Raycast(new Vector3(target.curTransform.position.x, 20f, targetPoint.z), Vector3.down, out hitInfo, 30f, ConstData.GroundLayerMask))
        {
            // The ray starts at y 20 above the target z and goes down 30 units on the ground mask.
            // The board component is fetched only when a different object is hit. On a miss the
            // previous board is kept.
            if(targetBoard== null || targetBoard.gameObject != hitInfo.collider.gameObject)
            {
                targetBoard = hitInfo.collider.gameObject.GetComponent<GroundBoard>();
            }
        }
        isReachTarget = false;
    }
    /// <summary>
    /// 当目标点越过空气墙，重新选择方向
    /// </summary>
    /// <param name="pointZ"></param>
    /// <returns></returns>
    private float CorrectPointZ(float pointZ)
    {
        float newPoint = pointZ;
        // Whichever door is nearer decides the test. A point within 1 of door 0 or beyond it is
        // pushed 2×distanceZ toward +z. For example, door 0 at z 0, point 0.5 and distanceZ 4 give
        // 8.5. Door 1 mirrors this toward −z.
        if(Mathf.Abs(pointZ - LevelManger.Instance.doorTFs[0].position.z) <= Mathf.Abs(LevelManger.Instance.doorTFs[1].position.z - pointZ))
        {
            //说明判断条件为靠近左侧出口坐标
            if (pointZ - LevelManger.Instance.doorTFs[0].position.z <= 1f)
            {
                newPoint = pointZ + 2f * distanceZ;
            }
        }
        else
        {
            //靠近右侧出口坐标
            if (LevelManger.Instance.doorTFs[1].position.z - pointZ <= 1f)
            {
                newPoint = pointZ - 2f * distanceZ;
            }
        }
        return newPoint;
    }

    private void SetMoveSpeed()
    {
        // A target in front gives +walkSpeed and one behind gives −walkSpeed, so the enemy can
        // back up without turning.
        if(Vector3.Angle(targetPoint - target.curTransform.position, target.curTransform.forward) < 90f)
        {
            target.moveSpeed = target.walkSpeed;
        }
        else
        {
            target.moveSpeed = -target.walkSpeed;
        }
    }
    /// <summary>
    /// 对垂直速度进行修正
    /// </summary>
    private void CheckSpeedY()
    {
        // The band is measured above the current board's left point. With a board at y 1, the
        // defaults keep the enemy between 1.3 and 5.5. Inside the band the speed is left
        // unchanged.
        if(target.curTransform.position.y >= maxY + target.curGroundBoard.pointLeft.y)
        {
            speedY = -ySpeed;
        }
        else if(target.curTransform.position.y <= minY + target.curGroundBoard.pointLeft.y)
        {
            speedY = ySpeed;
        }
    }
    /// <summary>
    /// true：思考完成
    /// </summary>
    /// <returns></returns>
    private bool ThinkToMoveY()
    {
        // This decides once every thinkCd seconds. A hovering enemy tries a provocative check; a
        // moving one re-rolls its vertical speed.
        curThinkCd -= Time.deltaTime;
        //计算思考时间
        if (curThinkCd <= 0f)
        {
            curThinkCd = thinkCd;
            //当垂直速度为0时检查玩家并尝试喊话，当垂直速度不为0时根据随即结果改变垂直速度(优先上浮)
            if (speedY == 0f)
            {
                if(target.CheckProvocative())
                {
                    return false;
                }
            }
            else
            {
                // The three results, hover, rise and sink, are equally likely.
                int random = Random.Range(0, 3);
                if(random == 0)
                {
                    speedY = 0f;
                }
                else if(random == 1)
                {
                    speedY = ySpeed;
                }
                else
                {
                    speedY = -ySpeed;
                }
            }
        }
        return true;
    }
    /// <summary>
    /// These fields are reused by CheckObstacle on each call.
    /// </summary>
    RaycastHit hitInfo2;
    Vector3 rayDir;
    /// <summary>
    /// 当靠近玩家时，检查是否碰到空气墙，碰到空气墙则重新改变目标位置
    /// </summary>
    /// <returns></returns>
    private bool CheckObstacle()
    {
        // The ray goes from the controller center toward the player with no length limit. It
        // reports true only if the first hit is on the ground layer.
        rayDir = (target.target.curTransform.position - target.curTransform.position).normalized;
        if (Physics.Raycast(target.curTransform.position + target.characterControllerCenter, rayDir, out hitInfo2))
        {
            if (hitInfo2.collider.gameObject.layer.Equals(ConstData.GroundLayer))
            {
                return true;
            }
        }
        return false;
    }
}
