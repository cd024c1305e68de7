/*
 * Plays the running shot. Entry activates the shootSkills.runShoot skill. Each update switches to
 * Shoot while the player is on a vehicle, and to RaceRun once the clip has played past its first
 * loop.
 */
using UnityEngine;

/// <summary>
/// 范围射门
/// </summary>
public class AnimatorPlayerRunShoot : StateMachineBehaviour
{
    NormalSkill skill;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Player.Instance.stateType = PlayerStateType.RunShoot;
        skill = Player.Instance.shootSkills.runShoot;
        skill.gameObject.SetActive(true);
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

        if (Player.Instance.isOnVehicle)
        {
            Player.Instance.SetAnimation(PlayerStateType.Shoot);
        }
        // Both checks run every frame, so on a vehicle past the clip's end both switches are
        // requested, RaceRun last.
        if (stateInfo.normalizedTime > 1)
        {
            Player.Instance.SetAnimation(PlayerStateType.RaceRun);
        }
    }
}
