/*
 * Runs the player's bitten sequence as a chain of animator states. In "BittenStart" it waits until
 * the biter is within 0.2 units on z, then plays "Struggle" and starts a looping sound. During
 * "Struggle" the animator speed follows the player's special speed, and one of three exits is
 * chosen in priority order: death, timeout, or enough clicks after a minimum struggle time. Each
 * exit tells the Dog component how the bite ended and stops the loop. The end clips remove the
 * special attack when they finish, and the death clip then moves the player to WillDead.
 */
using MonsterLove.StateMachine;
using UnityEngine;

public class AnimatorPlayerBeBitten : StateMachineBehaviour
{
    public AudioClip beBittenAudio;
    public AudioClip bittenDivorceAudio;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Player.Instance.stateType = PlayerStateType.BeBitten;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (Player.Instance.stateType != PlayerStateType.BeBitten)
        {
            return;
        }

        if (stateInfo.IsName("BittenStart"))
        {
            if (Mathf.Abs(Player.Instance.curSpecialAttack.specialObj.transform.position.z-Player.Instance.curTransform.position.z) <= 0.2f)
            {
                Player.Instance.PlayAnimation("Struggle");
                SoundManager.self.SetPlayloopAC(beBittenAudio);
            }
        }
        else if (stateInfo.IsName("Struggle"))
        {
            animator.speed = Player.Instance.specialAnimatorSpeed;
            // Death is tested first, so a player at zero HP dies even if the click goal is met in
            // the same frame.
            if (Player.Instance.curHp <= 0)
            {
                Player.Instance.PlayAnimation("StruggleDead");
                Player.Instance.curSpecialAttack.specialObj.GetComponent<Dog>().SetBiteOver();
                SoundManager.self.SetPlayloopAC(false);
            }
            else if (Player.Instance.curSpecialStateContinueTm <= 0)
            {
                Player.Instance.PlayAnimation("StruggleOver");
                Player.Instance.curSpecialAttack.specialObj.GetComponent<Dog>().SetBiteOver();
                SoundManager.self.SetPlayloopAC(false);
            }
            else if (Player.Instance.CurMaxClickNum>=Player.Instance.curSpecialAttack.maxClickNum && 
                     Player.Instance.curSpecialAttack.continueTm-Player.Instance.curSpecialStateContinueTm >= Player.Instance.curSpecialAttack.divorceMinTm)
            {
                Player.Instance.PlayAnimation("StruggleDivorce");
                Player.Instance.curSpecialAttack.specialObj.GetComponent<Dog>().SetBiteHurt();
                SoundManager.self.SetPlayloopAC(false);
                SoundManager.self.SetEffectAC(bittenDivorceAudio);
            }
        }
        else if (stateInfo.IsName("StruggleDivorce"))
        {
            if (stateInfo.normalizedTime >= 1)
            {
                Player.Instance.RemoveSpecialAttack();
            }
        }
        else if (stateInfo.IsName("StruggleOver"))
        {
            if (stateInfo.normalizedTime >= 1)
            {
                Player.Instance.RemoveSpecialAttack();
            }
        }
        else if (stateInfo.IsName("StruggleDead"))
        {
            if (stateInfo.normalizedTime >= 1)
            {
                Player.Instance.RemoveSpecialAttack();
                Player.Instance.SetAnimation(PlayerStateType.WillDead);
            }
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Struggle changes animator.speed, so it is reset here whichever path leaves the state.
        animator.speed = 1;
    }
}
