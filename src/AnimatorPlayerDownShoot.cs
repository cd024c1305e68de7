/*
 * Activates the down-shoot skill object on entry. Each update returns to Shoot if the race-mode
 * down flag has been cleared. When the clip passes one full play, it goes back to Down.
 */
using UnityEngine;

public class AnimatorPlayerDownShoot : StateMachineBehaviour
{
    private NormalSkill skill;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Player.Instance.stateType = PlayerStateType.DownShoot;
        skill = Player.Instance.shootSkills.downShoot;
        skill.gameObject.SetActive(true);
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if(!Player.Instance .isRaceModeDown )
        {
            Player.Instance.SetAnimation(PlayerStateType.Shoot);
        }  
        if (stateInfo.normalizedTime > 1)
        {
            Player.Instance.SetAnimation(PlayerStateType.Down);
        }
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }
}
