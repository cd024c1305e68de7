/*
 * On entry, unless a pet is in use, stops movement and pauses the game. It always sets the Dead
 * state, turns gravity on and clears the jump count. After the clip finishes it goes to WillDead
 * if the death came from health, then clears BeDeadByHp.
 */
using UnityEngine;

public class AnimatorPlayerDead : StateMachineBehaviour
{
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if(!LevelManger.Instance.CurIsUsePet)
        {
            Player.Instance.SetMove(false);
            GameManager.Instance.gamestate = GameState.Pause;
        }
        Player.Instance.stateType = PlayerStateType.Dead;

        if (!Player.Instance.isGravity)
        {
            Player.Instance.isGravity = true;
        }
        Player.Instance.jumpCount = 0;
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if(stateInfo.normalizedTime > 1)
        {
            if (Player.Instance.BeDeadByHp)
            {
                Player.Instance.SetAnimation(PlayerStateType.WillDead);
            }
            else
            {
            }
            Player.Instance.BeDeadByHp = false;
        }
    }
 
}
