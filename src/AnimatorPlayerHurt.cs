/*
 * Plays the hurt reaction. On entry it picks a hurt voice by hurt type, stops forward speed if
 * grounded and turns gravity on. Each update clears any running attack and applies the forced
 * move. When the clip ends it chooses the next state and resets the hurt type to None.
 */
using UnityEngine;

public class AnimatorPlayerHurt : StateMachineBehaviour
{

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Player.Instance.stateType = PlayerStateType.Hurt;
        //播放受伤的声音
        if (Player.Instance.HurtAudioClips.Length > 1)
        {
            if (Player.Instance.CurHurtType == HurtType.Hurt1)
            {
                SoundManager.self.SetPlaySpeakAC(Player.Instance.HurtAudioClips[0]);
            }
            else
            {
                SoundManager.self.SetPlaySpeakAC(Player.Instance.HurtAudioClips[1]);
            }
        }
        if (Player.Instance.isGround)
        {
            Player.Instance.CurSpeedZ = 0;
        }
        Player.Instance.isGravity = true;
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (Player.Instance.stateType != PlayerStateType.Hurt)
            return;
        if(Player.Instance.CurAttack != 0)
        {
            //清除攻击状态
            Player.Instance.CurAttack = 0;
        }
        Player.Instance.DoForceMove();
        if (stateInfo.normalizedTime > 1)
        {
            // Hurt2 and Hurt3 lead to WakeUp unless a pet is in use. Pet use and all other hurt
            // states go to Move through StateI.
            if (stateInfo.IsName("Hurt3") || stateInfo.IsName("Hurt2"))
            {
                if (!LevelManger.Instance.CurIsUsePet)
                    Player.Instance.SetAnimation(PlayerStateType.WakeUp);
                else
                    Player.Instance.SetAnimation("StateI",PlayerStateType.Move);
            }
            else
            {
                Player.Instance.SetAnimation("StateI",PlayerStateType.Move);
            }
            Player.Instance.CurHurtType = HurtType.None;
        }
    }
}
