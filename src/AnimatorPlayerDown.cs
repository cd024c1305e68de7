/*
 * Handles the Down state for race mode. While isRaceModeDown is false, every update asks for
 * Stand. Once the clip passes one full play, it replays Down if the flag is still set and goes to
 * Stand otherwise.
 */
using UnityEngine;

public class AnimatorPlayerDown : StateMachineBehaviour
{

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Player.Instance.stateType = PlayerStateType.Down;
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if(!Player.Instance .isRaceModeDown )
        {
            Player.Instance.SetAnimation(PlayerStateType.Stand);
        }
        if (stateInfo.normalizedTime > 1)
        {
            if(Player.Instance .isRaceModeDown )
            {
                Player.Instance.SetAnimation(PlayerStateType.Down);
            } 
            else
            {
                Player.Instance.SetAnimation(PlayerStateType.Stand);
            }

        }
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
     
    }
}
