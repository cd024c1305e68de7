/*
 * Marks the player as race-running while this state plays. On every frame the player is on a
 * vehicle, it requests a switch to Stand.
 */
using UnityEngine;
/// <summary>
/// 持续运动状态
/// </summary>
public class AnimatorPlayerRaceRun : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Player.Instance.stateType = PlayerStateType.RaceRun;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (Player.Instance.isOnVehicle)
        {
            Player.Instance.SetAnimation(PlayerStateType.Stand);
        }
    }
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }

}
