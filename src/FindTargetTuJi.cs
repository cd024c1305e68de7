/*
 * Moves an enemy along z to a point supplied by CameraManager. It moves at flyShootSpeed scaled by
 * speed and keeps facing the point. Within 0.2 it turns toward the player and calls ReachTarget,
 * which by default starts an attack. StateEnter and ReachTarget are virtual hooks that subclasses
 * can override to add entry work or choose a different follow-up state.
 */
using UnityEngine;
using DG.Tweening;

public class FindTargetTuJi : StateMachineBehaviour
{
    protected Enemy target;
    /// <summary>
    /// Multiplier on flyShootSpeed. For example, a flyShootSpeed of 4 and the default 1.5 give a
    /// moveSpeed of 6.
    /// </summary>
    public float speed = 1.5f;

   override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
   {
       if (target == null)
       {
           target = animator.transform.parent.GetComponent<Enemy>();
       }
       // The hook runs after the enemy reference is set, so overrides can use target.
       StateEnter(animator, stateInfo, layerIndex);
       SetRotationToTarget(GetTargetZ().z);
	}

    protected virtual void StateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateType.FindTarget)
        {
            return;
        }
        // Arrival is judged on z only, with a 0.2 tolerance. Height is not checked.
        if (Mathf.Abs(target.curTransform.position.z - GetTargetZ().z) <= 0.2f)
        {
            SetRotationToTarget(target.target.curTransform.position.z);
            ReachTarget(animator, stateInfo, layerIndex);
        }
        else
        {
            SetRotationToTarget(GetTargetZ().z);
            target.moveSpeed = CameraManager.Instance.flyShootSpeed * speed;
            target.DoMove(target.moveSpeed);
        }
    }

    protected virtual void ReachTarget(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        target.ChangeState(Enemy.StateType.Attack);
    }

    /// <summary>
    /// Gaps under 1 unit cause no turn. Otherwise the enemy rotates only when it faces away from
    /// targetZ.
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

    private Vector3 GetTargetZ()
    {
        return CameraManager.Instance.GetTargetPos(target.curTransform, target.targetPos);
    }
}
