/*
 * Plays the standing shot. Entry activates shootSkills.standShoot. Each update switches to
 * DownShoot in race-down mode, to RunShoot on a bridge, and to Stand after the clip's first loop.
 */
using UnityEngine;

public class AnimatorPlayerShoot : StateMachineBehaviour
{
    NormalSkill skill;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Player.Instance.stateType = PlayerStateType.Shoot;
        skill = Player.Instance.shootSkills.standShoot;
        skill.gameObject.SetActive(true);

    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (Player.Instance.isRaceModeDown)
        {
            Player.Instance.SetAnimation(PlayerStateType.DownShoot);
        }
        if (Player.Instance.isOnBridge)
        {
            Player.Instance.SetAnimation(PlayerStateType.RunShoot);
        }
        // The checks are not exclusive; on a frame where several hold, each switch is requested in
        // this order.
        if (stateInfo.normalizedTime > 1)
        {
            Player.Instance.SetAnimation(PlayerStateType.Stand);
        }
    }
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
}
