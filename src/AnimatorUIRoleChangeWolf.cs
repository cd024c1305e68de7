/*
 * Shows the parent UIRole's changeWolfSkill object when the animation state starts. Once the
 * ChangeWolf clip reaches its end, it sets the role to Idle, marks it as changed to wolf and hides
 * that object again. OnStateUpdate relies on the role that OnStateEnter cached.
 */
using UnityEngine;

public class AnimatorUIRoleChangeWolf : StateMachineBehaviour
{
    private UIRole curUiRole;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        curUiRole = animator.GetComponentInParent<UIRole>();
        if (curUiRole.changeWolfSkill != null)
        {
            curUiRole.changeWolfSkill.gameObject.SetActive(true);
        }
        
    }
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (stateInfo.IsName("ChangeWolf") && stateInfo.normalizedTime >= 1.0f)
        {
            curUiRole.SetAnimParam(UiPlayerState.Idle);
            curUiRole.SetChangeWolf(true);
            if (curUiRole.changeWolfSkill != null)
            {
                curUiRole.changeWolfSkill.gameObject.SetActive(false);
            }
        }
    }
}
