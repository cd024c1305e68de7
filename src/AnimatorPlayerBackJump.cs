/*
 * Drives the back-jump animator state. Entering marks the state and activates the player's
 * back-jump skill object. Each frame the player's force movement is applied until the clip
 * finishes; then the player returns to Move, the dodge action ends and the level manager's enemy
 * block flag is cleared.
 */
using MonsterLove.StateMachine;
using UnityEngine;

public class AnimatorPlayerBackJump : StateMachineBehaviour
{
    private NormalSkill backJump;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Player.Instance.stateType = PlayerStateType.BackJump;
        backJump = Player.Instance.playerBackJump;
        backJump.gameObject.SetActive(true);
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (Player.Instance.stateType != PlayerStateType.BackJump)
        {
            return;
        }


        // Force movement is applied only while the clip is still short of its end.
        if (stateInfo.normalizedTime < 1)
        {
            Player.Instance.DoForceMove();
        }
        else
        {
            Player.Instance.SetAnimation(PlayerStateType.Move);
            Player.Instance.SetDodgeActionEnd();
            LevelManger.Instance.SetEnemyBlock(false);
        }
    }
}
