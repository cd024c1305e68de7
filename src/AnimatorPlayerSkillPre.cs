/*
 * Handles a simple skill lead-in and ending. Entry marks the player as in Skill. After one full
 * play, a Pre state moves to the plain state named Skill plus CurSkill, and an End state returns
 * to Move.
 */
using UnityEngine;

public class AnimatorPlayerSkillPre : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Player.Instance.stateType = PlayerStateType.Skill;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (stateInfo.normalizedTime > 1)
        {
            if (stateInfo.IsName("Skill" + Player.Instance.CurSkill + "Pre"))
            {
                Player.Instance.PlayAnimation("Skill" + Player.Instance.CurSkill);
            }
            else if (stateInfo.IsName("Skill" + Player.Instance.CurSkill + "End"))
            {
                Player.Instance.SetAnimation(PlayerStateType.Move);
            }
        }
    }
}
