/*
 * Animator state that drives a MeleeBlewEnemy at run speed toward its target along z, and switches
 * it to Explosion once the z gap is within explosionRadius. On every update it first turns to face
 * the target.
 */
using UnityEngine;

public class MoveToPlayerMeleeBlewEnemy : StateMachineBehaviour
{
    private MeleeBlewEnemy target;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<MeleeBlewEnemy>();

        }
    }
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            this.OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateType.MoveToPlayer)
        {
            return;
        }
        // Only the z gap counts: with radius 3, a gap of 2.5 triggers the explosion.
        if (Mathf.Abs(target.curTransform.position.z - target.target.curTransform.position.z) <= target.explosionRadius)
        {
            SetRotationToTarget(target.target.curTransform.position.z);
            target.ChangeState(Enemy.StateType.Explosion);
        }
        else
        {
            SetRotationToTarget(target.target.curTransform.position.z);
            target.moveSpeed = target.runSpeed;
            target.DoMove(target.moveSpeed);
        }
    }

    private void SetRotationToTarget(float targetZ)
    {
        // A dead zone of 1 unit keeps the facing when the two are nearly level on z.
        if (Mathf.Abs(targetZ - target.curTransform.position.z) < 1f)
        {
            return;
        }
        // Target at lower z rotates toward back only if it is looking right; target at higher z
        // rotates toward forward only if it is not.
        if (targetZ - target.curTransform.position.z < 0f)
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
