/*
 * Moves the player toward plotGoal during the scripted run, walk or roll-loop states and returns
 * the player to Move on arrival.
 */
using UnityEngine;

public class AnimatorPlayerPlot : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Player.Instance.stateType = PlayerStateType.Plot;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (Player.Instance.stateType != PlayerStateType.Plot)
        {
            return;
        }
        if (stateInfo.IsName("PlotRun") || stateInfo.IsName("PlotWalk") || stateInfo.IsName("PlotRollLoop"))
        {
            // Within 0.1 units the position snaps to the goal, and then X is reset to
            // SpecialTypeOriPos.x.
            if (Vector3.Distance(Player.Instance.curTransform.position, Player.Instance.plotGoal) <= 0.1f)
            {
                Player.Instance.curTransform.position = Player.Instance.plotGoal;
                Tool.SetPositionX(Player.Instance.curTransform, Player.Instance.SpecialTypeOriPos.x);
                Player.Instance.SetAnimation(PlayerStateType.Move);
            }
            else
            {
                // Otherwise the remaining offset, goal minus position, is passed to ClimbTheWall
                // each frame.
                Player.Instance.ClimbTheWall(Player.Instance.plotGoal - Player.Instance.curTransform.position);
            }
        }

    }

}
