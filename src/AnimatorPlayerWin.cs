/*
 * When the win state is entered, the player's state type is set to Win, the win clip plays and the
 * win camera is shown when each is assigned, and movement is switched off.
 */
using UnityEngine;

public class AnimatorPlayerWin : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Player.Instance.stateType = PlayerStateType.Win;
        if (Player.Instance.WinAudioClip != null)
        {
            SoundManager.self.SetEffectAC(Player.Instance.WinAudioClip);
        }
        if (Player.Instance.WinCameraTF != null)
        {
            Player.Instance.WinCameraTF.gameObject.SetActive(true);
        }
        Player.Instance.SetMove(false);
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if(stateInfo.normalizedTime > 1)
        {

        }
    }
}
