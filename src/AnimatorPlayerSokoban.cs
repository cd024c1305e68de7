/*
 * Drives box pushing with two Animator states, SokobanReady and SokobanMove, switched by the isRun
 * flag. The sword is hidden on entry and on any update where it shows, and it is shown again on
 * exit. When the box needs climbing, the player switches to ClimbWall once the box's high point is
 * within the first climb property's height. isNoSokoban ends pushing by removing the box and
 * returning to Move.
 */
using UnityEngine;

public class AnimatorPlayerSokoban : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Player.Instance.stateType = PlayerStateType.Sokoban;
        if (Player.Instance.isSwordShow)
        {
            Player.Instance.SetShowSword(false);
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (Player.Instance.stateType != PlayerStateType.Sokoban)
        {
            return;
        }

        if (Player.Instance.isSwordShow)
        {
            Player.Instance.SetShowSword(false);
        }
        if (stateInfo.IsName("SokobanReady"))
        {
            if (Player.Instance.isRun)
            {
                if (Player.Instance.SokobanBox != null)
                {
                    if (Player.Instance.SokobanBox.isNeedClimb)
                    {
                        // Example: a high point of 2.0, feet at 1.2 and ClimbHight 1.0 give a gap
                        // of 0.8, so the player climbs; with feet at 0.5 the gap of 1.5 is too
                        // high, and pushing starts instead.
                        if (((Player.Instance.SokobanBox.TheHighPointPos - Player.Instance.curTransform.position.y) <= Player.Instance.ClimbWallPropertys[0].ClimbHight))
                        {
                            Player.Instance.SetAnimation(PlayerStateType.ClimbWall);
                        }
                        else
                        {
                            Player.Instance.PlayAnimation("SokobanMove");
                        }
                    }
                    else
                    {
                        Player.Instance.PlayAnimation("SokobanMove");
                    }
                }
                else
                {
                    Player.Instance.PlayAnimation("SokobanMove");
                }

            }
        }
        else if (stateInfo.IsName("SokobanMove"))
        {
            // In the move state, releasing run goes back to Ready; climbing is checked only while
            // still running.
            if (!Player.Instance.isRun)
            {
                 Player.Instance.PlayAnimation("SokobanReady");
            }
            else if (Player.Instance.SokobanBox != null)
            {
                if (Player.Instance.SokobanBox.isNeedClimb)
                {
                    if (((Player.Instance.SokobanBox.TheHighPointPos - Player.Instance.curTransform.position.y) <= Player.Instance.ClimbWallPropertys[0].ClimbHight))
                    {
                        Player.Instance.SetAnimation(PlayerStateType.ClimbWall);
                    }
                }
            }
        }

        // Checked after the state branches, so on the same frame this switch to Move is requested
        // last.
        if (Player.Instance.isNoSokoban)
        {
            Player.Instance.SetRemoveSokobanBox();
            Player.Instance.SetAnimation(PlayerStateType.Move);
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (Player.Instance.isSwordShow == false)
        {
            Player.Instance.SetShowSword(true);
        }
    }

}
