/*
 * Holds the stun state until curSpecialStateContinueTm reaches zero or below, then calls
 * RemoveSpecialAttack on each such frame while the state is still Stun.
 */
using UnityEngine;

/// <summary>
/// 晕
/// </summary>
public class AnimatorPlayerStun : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Player.Instance.stateType = PlayerStateType.Stun;

    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (Player.Instance.stateType != PlayerStateType.Stun)
        {
            return;
        }
        if (Player.Instance.curSpecialStateContinueTm <= 0)
        {
            Player.Instance.RemoveSpecialAttack();
        }
    }
}
