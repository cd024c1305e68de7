/*
 * Walks a guard spider back and forth between the near and far edges of its band around the spider
 * mother. It reverses at each edge and checks for provocation when the player is within
 * minSearchTargetDistance. It pauses while the player is dead or bitten.
 */
using UnityEngine;
using DG.Tweening;

public class PatrolGuardsSpider : StateMachineBehaviour
{
    private GuardsSpider target;
    private Vector3 minPatrolPoint;
    private Vector3 maxPatrolPoint;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<GuardsSpider>();
        }

    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateType.Patrol)
        {
            return;
        }
        // While the player is dead or bitten, the spider neither walks nor turns.
        if (target.isPlayerDead || target.isPlayerBite)
        {
            return;
        }
        minPatrolPoint = target.GetTargetPos(target.minPatrolR);
        maxPatrolPoint = target.GetTargetPos(target.maxPatrolR);
        // Reversal uses a 0.2 tolerance at each edge. Between the edges it keeps its current
        // facing.
        if (Mathf.Abs(target.curTransform.position.z - maxPatrolPoint.z) <= 0.2f)
        {
            SetRotationToTarget(minPatrolPoint.z);
        }
        else if (Mathf.Abs(target.curTransform.position.z - minPatrolPoint.z) <= 0.2f)
        {
            SetRotationToTarget(maxPatrolPoint.z);
        }
        target.moveSpeed = target.walkSpeed;
        target.DoMove(target.moveSpeed);
        if (Mathf.Abs(target.DistanceToPlayer) < target.minSearchTargetDistance)
        {
            target.CheckProvocative();
        }
    }

    /// <summary>
    /// The turn needs a gap of at least 1 unit. The default edges are 2 apart, so the spider
    /// reverses as long as minPatrolR and maxPatrolR differ by at least 1.
    /// </summary>
    private void SetRotationToTarget(float targetZ)
    {
        if (Mathf.Abs(targetZ - target.curTransform.position.z) < 1)
        {
            return;
        }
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
}
