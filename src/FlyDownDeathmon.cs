/*
 * Turns gravity back on when a Deathmon starts falling out of flight. Once it is grounded and the
 * fall clip has played through, it moves to WakeUp; both must hold, so a clip that ends in midair
 * waits for the landing.
 */
using UnityEngine;

public class FlyDownDeathmon : StateMachineBehaviour
{
    Enemy target;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<Enemy>();
        }

        target.isGravity = true;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }
        else if (target.curStateType != Enemy.StateType.FlyDown)
        {
            return;
        }

        if (target.isGround && stateInfo.normalizedTime >= 1f)
        {
            target.ChangeState(Enemy.StateType.WakeUp);
        }
    }
}
