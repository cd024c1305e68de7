/*
 * Plays the revive state. Entry plays the optional revive voice clip and spawns the optional
 * revive effect from the resource pool at the player's position.
 */
using UnityEngine;
/// <summary>
/// 复活
/// </summary>
public class AnimatorPlayerRelive : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Player.Instance.stateType = PlayerStateType.Relive;
        if (Player.Instance.ReviveAudioClip != null)
            SoundManager.self.SetPlaySpeakAC(Player.Instance.ReviveAudioClip);
        if (Player.Instance.ReviveEffectObj != null)
        {
            ResourcePool.Instance.Spawn(Player.Instance.ReviveEffectObj, Player.Instance.curTransform.position, Quaternion.identity);
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // After the first full play of the clip, the player returns to Move and enemies are
        // notified with false.
        if (stateInfo.normalizedTime > 1)
        {
            Player.Instance.SetAnimation(PlayerStateType.Move);
            LevelManger.Instance.NoticeEnemy(false);
        }
    }
}
