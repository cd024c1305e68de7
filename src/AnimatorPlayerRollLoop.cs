/*
 * Keeps the player in RollLoop while a path is set. When pathTF becomes null, and the state has
 * not changed elsewhere, the player returns to Move.
 */
using UnityEngine;

public class AnimatorPlayerRollLoop : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Player.Instance.stateType = PlayerStateType.RollLoop;

    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (Player.Instance.stateType != PlayerStateType.RollLoop)
        {
            return;
        }
        if (Player.Instance.pathTF == null)
        {
            Player.Instance.SetAnimation(PlayerStateType.Move);

        }
    }
}
