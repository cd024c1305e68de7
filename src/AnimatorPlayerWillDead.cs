/*
 * Enters the pre-death state. Entry stops player movement, notifies enemies with true and starts
 * the game panel's pre-death charging; updates do nothing beyond checking the state.
 */
using UnityEngine;

public class AnimatorPlayerWillDead : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Player.Instance.stateType = PlayerStateType.WillDead;
        Player.Instance.SetMove(false);
        LevelManger.Instance.NoticeEnemy(true);
        Singleton<UIManager>.mInstance.panelGame.ChargingBeforeDead();
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (Player.Instance.stateType != PlayerStateType.WillDead)
        {
            return;
        }
    }

}
