/*
 * Drives a commanded defense enemy to a guard spot beside its target. On each update in
 * FindTarget, it places the spot 3 units from the target toward the remote enemy and raycasts down
 * to find the board under it. If that board differs from the enemy's own, the enemy may be sent to
 * a spring first. Otherwise it runs toward the spot on z and switches to DefenseState once within
 * 0.2.
 */
using UnityEngine;

public class FindTargetDefenseEnemy : StateMachineBehaviour
{

    private DefenseEnemy target;
    private Vector3 targetPos;
    private GroundBoard targetBoard;
    private RaycastHit hit;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<DefenseEnemy>();
        }
    }
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Recovers from a missing reference; movement starts on the next update.
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        // Acts only while the enemy's own state is FindTarget; in any other state the update does
        // nothing.
        if (target.curStateType != Enemy.StateType.FindTarget)
        {
            return;
        }
        GetTargetPos();
        CheckBoard();
        //传送带
        if (!target.IsOnSameBoard(targetBoard))
        {
            // When the spot lies on another board, SetFindSpring may redirect the enemy, and a
            // true result skips this frame's movement.
            if (target.SetFindSpring(targetBoard))
            {
                return;
            }
        }

        // Arrival compares z only with a 0.2 tolerance, e.g. enemy at z 5.15 and spot at z 5.0
        // counts as arrived.
        if (Mathf.Abs(target.curTransform.position.z - targetPos.z)<=0.2f)
        {
            // An enemy that is already guarding gets no new command or state change.
            if (!target.isDefenseState)
            {
                target.SetOverCommand();
                target.LookTarget();
                target.ChangeState(DefenseEnemy.StateType.DefenseState);
            }
        }
        else
        {
            // Not there yet: face the spot and move at runSpeed.
            SetRotationToTarget(targetPos.z);
            target.moveSpeed = target.runSpeed;
            target.DoMove(target.moveSpeed);
        }
    }
    /// <summary>
    /// 设置向量方向数值
    /// </summary>
    /// <param name="targetZ"></param>
    private void SetRotationToTarget(float targetZ)
    {
        // Within 1 unit on z the facing is left unchanged, so small overshoots near the spot do
        // not turn the enemy back and forth.
        if (Mathf.Abs(targetZ - target.curTransform.position.z) < 1)
        {
            return;
        }
        // Spot behind on z: rotate to back only if facing right; spot ahead: rotate to forward
        // only if facing left.
        if (targetZ - target.curTransform.position.z < 0)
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
    private void GetTargetPos()
    {
        // Example: target at z 10 and remote enemy at z 4 give a spot at z 7; with the remote
        // enemy at z 12 the spot is at z 13.
        targetPos = target.target.curTransform.position;
        if (target.target.curTransform.position.z >= target.remoteEnemy.curTransform.position.z)
        {
            targetPos.z -= 3;
        }
        else
        {
            targetPos.z += 3;
        }
    }
    private void CheckBoard()
    {
        // The ray starts 8 above the spot and reaches 10 down, so it finds ground from 8 above to
        // 2 below the spot.
        if (Physics.Raycast(targetPos + Vector3.up * 8f, Vector3.down, out hit, 10f, ConstData.GroundLayerMask))
        {
            // The previous board is kept when nothing is hit, when the same collider is hit again,
            // or when the hit has no GroundBoard.
            if (targetBoard == null || targetBoard.gameObject != hit.collider.gameObject)
            {
                if (hit.collider.GetComponent<GroundBoard>())
                {
                    targetBoard = hit.collider.GetComponent<GroundBoard>();
                    if (targetBoard == null)
                    {
                        Debug.Log(hit.collider.name);
                    }
                }
            }
        }
    }
}
