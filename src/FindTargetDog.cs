/*
 * Drives a Dog along z to its target, then turns it and picks Bite or Move. Entry fixes a goal
 * point next to the target and faces it. Each update hands off to a spring when the target is on
 * another board, otherwise runs until within 0.2 of the goal.
 */
using UnityEngine;

public class FindTargetDog : StateMachineBehaviour
{
    private Dog target;
    private Vector3 targetPos = Vector3.zero;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            // The Dog sits on the animator's parent and is cached on first entry.
            target = animator.transform.parent.GetComponent<Dog>();
        }
        targetPos = target.target.curTransform.position;
        // The goal is 0.2 past the target on the side away from the dog, e.g. dog z 0 and target z
        // 3 give 3.2, so the 0.2 stop check is met at the target rather than short of it.
        targetPos.z += targetPos.z > target.curTransform.position.z ? 0.2f : -0.2f;
        // Only the z component is given, signed toward the goal.
        target.Rotate(new Vector3(0,0, targetPos.z-target.curTransform.position.z));
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            // An update before any entry only initialises and skips this frame.
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        // Nothing happens once the dog's logical state is no longer FindTarget.
        if (target.curStateType != Enemy.StateType.FindTarget)
            return;
        if (!target.IsOnSameBoard(target.target.curGroundBoard))
        {
            // A true result means SetFindSpring took over this frame; otherwise the chase goes on
            // toward the fixed goal.
            if(target.SetFindSpring(target.target.curGroundBoard))
                return;
        }
        if (Mathf.Abs(target.curTransform.position.z - targetPos.z) <= 0.2f)
        {
            // The turn depends on whether the target's rotation is exactly zero; Rotate is called
            // only when the current facing differs.
            if (target.target.curTransform.eulerAngles == Vector3.zero)
            {
                if (target.IsLookRight)
                    target.Rotate(Vector3.back);
            }
            else
            {
                if (!target.IsLookRight)
                    target.Rotate(Vector3.forward);
            }
            target.isFindTarget = false;
            // Bite is chosen only while the player is in the BeBitten special state.
            if (Player.Instance.curSpecialType == SpecialType.BeBitten)
            {
                target.ChangeState(Enemy.StateType.Bite);        
            }
            else
                target.ChangeState(Enemy.StateType.Move);
        }
        else
        {
            // Until then it runs at runSpeed; the goal does not follow a target that moves after
            // entry.
            target.moveSpeed = target.runSpeed;
            target.DoMove(target.moveSpeed);
        }
    }
}
