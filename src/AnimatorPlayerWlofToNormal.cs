/*
 * Reverses the wolf-man transformation. Entry sets the WolfToNormal state type and shows the
 * assigned skill object. The update hides it and returns to Move once normalized time reaches 1,
 * and exit hides it if the state ends sooner.
 */
using UnityEngine;

/// <summary>
/// 变形
/// </summary>
public class AnimatorPlayerWlofToNormal : StateMachineBehaviour
{
    private NormalSkill curSkill;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Player.Instance.stateType = PlayerStateType.WolfToNormal;

        if (Player.Instance.wolfToNormalSkill != null)
        {
            curSkill = Player.Instance.wolfToNormalSkill;
            curSkill.gameObject.SetActive(true);
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (stateInfo.normalizedTime >= 1)
        {
            if (curSkill != null)
            {
                curSkill.gameObject.SetActive(false);
            }

            // Unlike the wolf-man change, this does not notify the game panel.
            Player.Instance.SetAnimation(PlayerStateType.Move);
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (curSkill != null)
        {
            curSkill.gameObject.SetActive(false);
        }
    }
}
