/*
 * Sets the player to ShowTime on entry and returns to Move once normalizedTime passes 1, after one
 * full play.
 */
using UnityEngine;

public class AnimatorPlayerShowTime : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Player.Instance.stateType = PlayerStateType.ShowTime;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (stateInfo.normalizedTime > 1)
        {
            Player.Instance.SetAnimation(PlayerStateType.Move);
        }
    }
}
