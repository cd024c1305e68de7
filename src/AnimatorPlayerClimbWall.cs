/*
 * Runs the wall climb. On entry it picks climb settings by state name, slot 0 for ClimbWallHigh
 * and slot 1 for anything else. It then sets a climb velocity, turns gravity off and hides the
 * sword. Updates keep the sword hidden; when the clip finishes they restore gravity, hide the
 * climb skill, return to Move and release the Sokoban box. Exit shows the sword again.
 */
using UnityEngine;

public class AnimatorPlayerClimbWall : StateMachineBehaviour
{
    private NormalSkill ClimbWallMove;
    private float highSpeedAdd;
    private float horizanSpeedAdd;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Player.Instance.stateType = PlayerStateType.ClimbWall;
        if(stateInfo.IsName("ClimbWallHigh"))
        {
            ClimbWallMove = Player.Instance.ClimbWallPropertys[0].ClimbWallMove;
            highSpeedAdd = Player.Instance.ClimbWallPropertys[0].ClimbHighWallSpeedAdd;
            horizanSpeedAdd = Player.Instance.ClimbWallPropertys[0].ClimbHoriWallSpeedAdd;
        }
        else
        {
            ClimbWallMove = Player.Instance.ClimbWallPropertys[1].ClimbWallMove;
            highSpeedAdd = Player.Instance.ClimbWallPropertys[1].ClimbHighWallSpeedAdd;
            horizanSpeedAdd = Player.Instance.ClimbWallPropertys[1].ClimbHoriWallSpeedAdd;
        }

        // The vertical speed is the height gap up to the box's top, scaled by highSpeedAdd.
        // Example: a top at 3, a stand height of 1 and highSpeedAdd 2 give 4. The Z part is
        // horizanSpeedAdd as given.
        Player.Instance.CurMoveClimbSpeed = new Vector3(
            0, (Player.Instance.SokobanBox.TheHighPointPos - Player.Instance.GetPlayerRealStandPos().y) * highSpeedAdd, horizanSpeedAdd );
        ClimbWallMove.gameObject.SetActive(true);
        Player.Instance.isGravity = false;
        if (Player.Instance.isSwordShow)
        {
            Player.Instance.SetShowSword(false);
        }
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (stateInfo.IsName("ClimbWallHigh") || stateInfo.IsName("ClimbWallLow"))
        {
            if (Player.Instance.isSwordShow)
            {
                Player.Instance.SetShowSword(false);
            }
            // Gravity must be restored here because OnStateEnter turned it off for the climb.
            if (stateInfo.normalizedTime >= 1)
            {
                Player.Instance.isGravity = true;
                ClimbWallMove.gameObject.SetActive(false);
                Player.Instance.SetAnimation(PlayerStateType.Move);
                Player.Instance.SetRemoveSokobanBox();
            }
        }
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (!Player.Instance .isSwordShow)
        {
            Player.Instance .SetShowSword (true );
        }
    }

}
