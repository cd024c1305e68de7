/*
 * Enables the jump-shoot skill on entry. Each update returns to Jump once the clip passes one full
 * play. Being on a vehicle switches to Shoot and being on a bridge to RunShoot, each clearing the
 * jump count. The checks run in this order in the same frame, so a later SetAnimation call comes
 * after an earlier one.
 */
using UnityEngine;

public class AnimatorPlayerJumpShoot : StateMachineBehaviour
{
    private NormalSkill skill;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Player.Instance.stateType = PlayerStateType.JumpShoot;
        skill = Player.Instance.shootSkills.jumpShoot;
        skill.gameObject.SetActive(true);
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (stateInfo.normalizedTime > 1)
        {
            Player.Instance.SetAnimation(PlayerStateType.Jump);
        }
        if(Player.Instance.isOnVehicle)
        {
            Player.Instance.SetAnimation(PlayerStateType.Shoot);
            Player.Instance.jumpCount = 0;
        }
        if(Player.Instance.isOnBridge)
        {
            Player.Instance.SetAnimation(PlayerStateType.RunShoot);
            Player.Instance.jumpCount = 0;
        }
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }
}
