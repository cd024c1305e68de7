/*
 * Plays the wolf-man transformation. On entry it sets the state type and shows the transformation
 * skill object if one is assigned. Once normalized time reaches 1, it hides that object, returns
 * the player to Move and tells the game panel that the player has changed. Exit hides the object
 * again in case the state is left before the clip ends.
 */
using UnityEngine;

/// <summary>
/// 变形
/// </summary>
public class AnimatorPlayerWlofMan : StateMachineBehaviour
{
    private NormalSkill curSkill;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Player.Instance.stateType = PlayerStateType.ChangeWolfMan;

        if(Player.Instance.wolfManChangeSkill != null)
        {
            curSkill = Player.Instance.wolfManChangeSkill;
            curSkill.gameObject.SetActive(true);
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // A value of 1 means one full pass of the clip has finished.
        if(stateInfo.normalizedTime >= 1)
        {
            if (curSkill != null)
            {
                curSkill.gameObject.SetActive(false);
            }
            Player.Instance.SetAnimation(PlayerStateType.Move);
            //安全验证
            if (UIManager.mInstance.panelGame != null)
            {
                UIManager.mInstance.panelGame.SetChangePlayer(true);
            }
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
