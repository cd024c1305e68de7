/*
 * Stops forward speed on entry if the player is grounded, and returns the player to Move once the
 * wake-up clip's normalizedTime passes 1.
 */
using UnityEngine;

public class AnimatorPlayerWakeUp : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Player.Instance.stateType = PlayerStateType.WakeUp;

        if (Player.Instance.isGround)
        {
            Player.Instance.CurSpeedZ = 0;
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (stateInfo.normalizedTime > 1)
        {
            Player.Instance.SetAnimation(PlayerStateType.Move);
        }
    }
}
