/*
 * Runs a BlueDog along z toward its target at runSpeed, keeping it turned toward the target.
 * Within 0.2 on z, it clears isHide and switches to Skill.
 */
using UnityEngine;

public class MoveToPlayerBlueDog : StateMachineBehaviour
{
    private BlueDog target;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<BlueDog>();
        }
        // The facing is set once on entry and again on every update.
        SetRotationToTarget(target.target.curTransform.position.z);
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateType.MoveToPlayer)
            return;
        // The arrival check uses the target's current z, so a moving target is followed.
        if (Mathf.Abs(target.curTransform.position.z - target.target.curTransform.position.z) <= 0.2f)
        {
            SetRotationToTarget(target.target.curTransform.position.z);
            target.isHide = false;
            target.ChangeState(Enemy.StateType.Skill);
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
        // Gaps under 1 leave the facing unchanged, e.g. a gap of 0.5 keeps the current direction.
        if (Mathf.Abs(targetZ - target.curTransform.position.z) < 1f)
            return;

        // A target at lower z calls Rotate(back), otherwise Rotate(forward), and only when
        // IsLookRight shows the other facing.
        if (targetZ - target.curTransform.position.z < 0)
        {
            if (target.IsLookRight)
                target.Rotate(Vector3.back);
        }
        else
        {
            if (!target.IsLookRight)
                target.Rotate(Vector3.forward);
        }
    }
}
