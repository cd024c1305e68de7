/*
 * Drives the player's ground movement state from the Animator. Entry resets the player to
 * Move/Idle with WalkSpeed 0 and clears level blocking, and exit sets the blocking again. Each
 * update compares the run and ground flags with CurMoveState, so WalkSpeed and the audio timers
 * are reset only when that state changes. A footstep clip then loops once startPlayTm seconds have
 * passed. Leaving the ground hands control to the Jump state.
 */
using UnityEngine;

public class AnimatorPlayerMove : StateMachineBehaviour
{
    public AudioClip RunAudio;

    public AudioClip WalkAudio;


    /// <summary>
    /// Time.time when the current run began; the footstep delay is measured from it.
    /// </summary>
    float beginMoveTm;

    /// <summary>
    /// Length in seconds of the clip chosen when the run starts, used to reload the countdown; it
    /// keeps its old value if that clip is null.
    /// </summary>
    float audioContinueTm;

    /// <summary>
    /// Countdown until the clip plays again; zero or less means it plays on the next eligible
    /// frame.
    /// </summary>
    float tempAudioContinueTm;


    /// <summary>
    /// Seconds of running before the first footstep; with the default 1, a run that starts at
    /// Time.time 10 first plays on the first frame at or after 11.
    /// </summary>
    public float startPlayTm = 1;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Player.Instance.stateType = PlayerStateType.Move;
        Player.Instance.isGravity = true;
        Player.Instance.CurMoveState = MoveState.Idle;

        animator.SetFloat("WalkSpeed", 0);

        LevelManger.Instance.SetBlock(false);
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Skips frames where another behaviour has already changed the player's state while this
        // Move state is still the one reported.
        if (Player.Instance.stateType != PlayerStateType.Move && stateInfo.IsName("Move"))
            return;
        if (Player.Instance.isRun && Player.Instance.isGround)
        {
            // Only the first running frame resets the timers and WalkSpeed: forward uses +1 with
            // the run clip, and any other move mode uses -1 with the walk clip.
            if (Player.Instance.CurMoveState != MoveState.Run)
            {
                beginMoveTm = Time.time;
                tempAudioContinueTm = 0;
                if (Player.Instance.moveMode == PlayerMoveMode.Forward)
                {
                    animator.SetFloat("WalkSpeed", 1);
                    if (RunAudio != null)
                        audioContinueTm = RunAudio.length;
                }
                else
                {
                    animator.SetFloat("WalkSpeed", -1);
                    if (WalkAudio != null)
                        audioContinueTm = WalkAudio.length;
                }
                Player.Instance.CurMoveState = MoveState.Run;
                // A pending back jump is consumed once and taken as soon as running starts.
                if (Player.Instance.willBeBackJump)
                {
                    Player.Instance.willBeBackJump = false;
                    Player.Instance.SetAnimation(PlayerStateType.BackJump);
                    return;
                }
            }
            else
            {
                if (Time.time - beginMoveTm >= startPlayTm)
                {
                    if (Player.Instance.curSpecialType == SpecialType.None)
                    {
                        // Example: a 0.5 s clip plays and reloads the countdown to 0.5, which
                        // drops by frame time until it is no longer above zero, and then the clip
                        // plays again.
                        if (tempAudioContinueTm <= 0)
                        {
                            if (Player.Instance.moveMode == PlayerMoveMode.Forward)
                            {
                                if (RunAudio != null)
                                    SoundManager.self.SetEffectAC(RunAudio);
                            }
                            else
                            {
                                if (WalkAudio != null)
                                    SoundManager.self.SetEffectAC(WalkAudio);
                            }
                            tempAudioContinueTm = audioContinueTm;
                        }
                        else
                        {
                            tempAudioContinueTm -= Time.deltaTime;
                        }
                    }
                }
            }
        }
        else
        {
            // Stopping or running while airborne resets to idle once, not every frame.
            if (Player.Instance.CurMoveState != MoveState.Idle)
            {
                animator.SetFloat("WalkSpeed", 0);
                Player.Instance.CurMoveState = MoveState.Idle;
            }
        }
        // Runs after the branch above, so losing the ground forces the Jump state even on the
        // frame a run began.
        if (!Player.Instance.isGround)
        {
            Player.Instance.jumpCount = 0;
            Player.Instance.CurSpeedZ = 0;
            Player.Instance.AfterJumpAttack = true;
            Player.Instance.isGravity = true;
            Player.Instance.SetAnimation(PlayerStateType.Jump);
        }
    }
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        LevelManger.Instance.SetBlock(true);
    }
}
