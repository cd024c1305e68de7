/*
 * Drives a guard spider during FindTarget toward the near edge of its patrol band around the
 * spider mother, running at runSpeed. Once it is there, it turns toward the far edge and switches
 * to Patrol, where PatrolGuardsSpider takes over. The band points are recomputed every frame, so
 * they follow the mother as she moves.
 */
using UnityEngine;
using DG.Tweening;

public class FindTargetGuardsSpider : StateMachineBehaviour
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
        // Works only while the spider itself reports FindTarget, whatever state the animator is
        // in.
        if (target.curStateType != Enemy.StateType.FindTarget)
        {
            return;
        }
        minPatrolPoint = target.GetTargetPos(target.minPatrolR);
        maxPatrolPoint = target.GetTargetPos(target.maxPatrolR);
        // Arrival uses a 0.2 z tolerance. The flags tell ProvocativeGuardsSpider to return to
        // Patrol instead of Move.
        if (Mathf.Abs(target.curTransform.position.z - minPatrolPoint.z) <= 0.2f)
        {
            SetRotationToTarget(maxPatrolPoint.z);
            target.isFindTarget = false;
            target.isPatrol = true;
            target.ChangeState(Enemy.StateType.Patrol);
        }
        else
        {
            SetRotationToTarget(minPatrolPoint.z);
            target.moveSpeed = target.runSpeed;
            target.DoMove(target.moveSpeed);
        }
    }

    /// <summary>
    /// Gaps under 1 unit are ignored. Otherwise the spider rotates only if it faces away, treating
    /// IsLookRight as facing increasing z.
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
