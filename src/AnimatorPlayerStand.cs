/*
 * Marks the player as standing. Each frame it switches to Down in race-down mode or to RaceRun on
 * a bridge; if both hold, both switches are requested, RaceRun last.
 */
using UnityEngine;

/// <summary>
/// 站立
/// </summary>
public class AnimatorPlayerStand : StateMachineBehaviour
{

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Player.Instance.stateType = PlayerStateType.Stand;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (Player.Instance.isRaceModeDown)
        {
            Player.Instance.SetAnimation(PlayerStateType.Down);
        }
        if (Player.Instance.isOnBridge)
        {
            Player.Instance.SetAnimation(PlayerStateType.RaceRun);
        }
    }

}
