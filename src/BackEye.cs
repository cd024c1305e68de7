/*
 * While its animator state runs, moves the parent Enemy backwards against the camera's flight
 * speed and lets it attack, but only during the Back state type.
 */
using UnityEngine;

public class BackEye : StateMachineBehaviour
{
    private Enemy target = null;
    public float backSpeed = 0;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Enemy>();
        }
    }
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            // Retries the lookup and skips this frame's move.
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        if (target.curStateType != Enemy.StateType.Back)
        {
            return;
        }

        // For example, flyShootSpeed 10 and backSpeed 0.5 give -5.
        target.moveSpeed = -CameraManager.Instance.flyShootSpeed * backSpeed;
        target.DoMove(target.moveSpeed);
        target.SetAttack();        
    }
}
