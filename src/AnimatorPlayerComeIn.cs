/*
 * Plays the player's entry at level start. On enter it shows the body, plays an optional entry
 * voice, enables an optional entry camera and entry skill, and resets the jump count. When the
 * clip has played past its end, it calls LookAllEnemy, picks the game mode once, and chooses the
 * next animation from that mode. It may also start a one-time pet tip and teaching step.
 */
using UnityEngine;
using System;
public class AnimatorPlayerComeIn : StateMachineBehaviour
{
    static Action fb;
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Player.Instance.stateType = PlayerStateType.ComeIn;
        Player.Instance.SetBody(true);
        if(Player.Instance.ComeStartAudioClip != null)
        {
           SoundManager.self.SetManSpeakAC(Player.Instance.ComeStartAudioClip);
        }

        if (Player.Instance.ComeInCameraTF != null)
        {
            Player.Instance.ComeInCameraTF.gameObject.SetActive(true);
        }
        // Resets the counter that AnimatorPlayerJump uses to build its JumpUp and JumpFly state
        // names.
        Player.Instance.jumpCount = 0;

        if (Player.Instance.CominSkill != null)
        {
            Player.Instance.CominSkill.gameObject.SetActive(true);
        }
    }
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (stateInfo.normalizedTime > 1)
        {
            LevelManger.Instance.LookAllEnemy(); 
            // The mode is chosen only while IsInit is set, and IsInit is then cleared so later
            // passes keep the mode. A negative chapter index falls back to Attack; a racing
            // chapter uses FlyShoot.
            if (Player.Instance.IsInit)
            {
                if (DataManager.Instance.selectChapterI < 0)
                    LevelManger.Instance.curGameMode = GameMode.Attack;
                else if (LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].IsRacingMode)
                    LevelManger.Instance.curGameMode = GameMode.FlyShoot;
                else
                    LevelManger.Instance.curGameMode = GameMode.Attack;
                Player.Instance.IsInit = false;
            }
            // Attack mode goes to UpSky if the player has it, otherwise to Move; every other mode
            // goes to Stand.
            if (LevelManger.Instance.curGameMode == GameMode.Attack)
            {
                if (Player.Instance.isHaveUpSky)
                    animator.Play("UpSky");
                else
                    Player.Instance.SetAnimation(PlayerStateType.Move);
            }
            else
                Player.Instance.SetAnimation(PlayerStateType.Stand);
            //播放操作指引
            if (DataManager.Instance.isCanSetPetTip)
            {
                // The flag is cleared first so this block runs once. The callback passed to
                // Tool.SetCoroutine with 3f sets isNoHpChangePet, saves, and ends the teaching.
                DataManager.Instance.isCanSetPetTip = false;
                Singleton<UIManager>.mInstance.panelGame.SetPetTime();
                Tool.SetCoroutine(DDOLSingleton<CoroutineController>.mInstance, () =>
                            {
                                DataManager.Instance.isNoHpChangePet = true;
                                DataManager.Instance.SetSaveData();
                                DataManager.Instance.SetEndTeach();
                            }, 3f, true);
            }
        }
    }
}
