/*
 * Plays the rush attack with the player's playerRushAttack skill. Entry activates the skill and
 * sets level blocking. Updates scale animator speed by the skill's curve and fire its interrupt
 * once past interruptAnima. The skill object's deactivation returns the player to Move, and exit
 * resets animator speed to 1.
 */
using UnityEngine;

public class AnimatorPlayerRushAttack : StateMachineBehaviour
{
    /// <summary>
    /// Reset on entry so that SetInterrupt runs once per rush.
    /// </summary>
    bool beInterrupt;
    NormalSkill playerRushAttack;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Player.Instance.stateType = PlayerStateType.RushAttack;
        playerRushAttack = Player.Instance.playerRushAttack;
        playerRushAttack.gameObject.SetActive(true);
        beInterrupt = false;
        LevelManger.Instance.SetBlock(true);
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (Player.Instance.stateType != PlayerStateType.RushAttack)
        {
            return;
        }
        animator.speed = playerRushAttack.SkillAnimSpeed.Evaluate(stateInfo.normalizedTime);
        if (beInterrupt == false
            && Player.Instance.playerRushAttack.interruptAnima > 0
            && Player.Instance.playerRushAttack.interruptAnima < stateInfo.normalizedTime)
        {
            beInterrupt = true;
            Player.Instance.SetInterrupt(Player.Instance.playerRushAttack.interruptTime);
        }
        if (playerRushAttack.gameObject.activeSelf == false)
        {
            Player.Instance.SetAnimation(PlayerStateType.Move);
            animator.speed = 1;
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.speed = 1;
    }
}
