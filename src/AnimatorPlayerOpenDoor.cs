/*
 * Plays the door-opening state. Entry activates the optional door skill and may play the organ's
 * switch sound. Once the clip has played through, the player returns to Move, the organ is
 * activated and the door skill is hidden.
 */
using UnityEngine;

public class AnimatorPlayerOpenDoor : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Player.Instance.stateType = PlayerStateType.OpenDoor;
        if (Player.Instance.OpenDoorSkill)
        {
            Player.Instance.OpenDoorSkill.gameObject.SetActive(true);
        }
        if (Player.Instance.organTf.isStartAnimaPlayAudio)
        {
            SoundManager.self.SetEffectAC(Player.Instance.organTf.kaiGuanAudio);
        }
    }
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (Player.Instance.stateType != PlayerStateType.OpenDoor)
        {
            return;
        }

        // normalizedTime reaches 1 at the end of the clip's first loop.
        if (stateInfo.normalizedTime >= 1)
        {
            Player.Instance.SetAnimation(PlayerStateType.Move);
            animator.speed = 1;
            Player.Instance.organTf.SetOrganActive();
            Player.Instance.OpenDoorSkill.gameObject.SetActive(false);
        }
    }

}
