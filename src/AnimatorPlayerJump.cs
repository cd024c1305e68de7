/*
 * Drives the jump chain through state names built from jumpCount: JumpUpN while rising,
 * JumpFly(N-1) while falling, and JumpDown on landing. Entry enables the jump-up skill for the
 * current count and restarts the timer used to sample the rise and fall gravity curves. Updates
 * track take-off with IsPlayerAlreadUp, so a landing counts only after the player has left the
 * ground. A queued isNextJump allows a second jump from the first rise or fall. On landing, a
 * sound plays and the player is nudged along Z if nothing is ahead. The end of JumpDown resets the
 * jump and attack counters and picks the next state by game mode.
 */
using UnityEngine;

public class AnimatorPlayerJump : StateMachineBehaviour
{
    /// <summary>
    /// Jump-up skill for the current count, indexed by jumpCount - 1, so JumpUp1 uses element 0.
    /// </summary>
    private NormalSkill playerJumpUp;
    /// <summary>
    /// Landing sound played by both landing checks in OnStateUpdate.
    /// </summary>
    public AudioClip DropGroundAudio;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Player.Instance.stateType = PlayerStateType.Jump;
        // Only a JumpUp state matching the current count resets the take-off flag and enables its
        // skill; JumpFly and JumpDown entries skip this.
        if (stateInfo.IsName("JumpUp" + Player.Instance.jumpCount))
        {
            Player.Instance.IsPlayerAlreadUp = false;
            playerJumpUp = Player.Instance.playerJumpUp[Player.Instance.jumpCount - 1];
            playerJumpUp.gameObject.SetActive(true);
        }

        // Both values reset on every state entry, so the gravity curves are sampled from the start
        // of the current JumpUp or JumpFly state.
        jump1FlyTm = 0;
        startCureTm = Time.time;

        Player.Instance.curGravity = Player.Instance.gravity;
    }
    /// <summary>
    /// Time spent hovering in the second jump before gravity is turned back on.
    /// </summary>
    private float jump1FlyTm = 0;
    /// <summary>
    /// Time.time at entry; both gravity curves are evaluated at Time.time minus this value.
    /// </summary>
    private float startCureTm = 0;
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (Player.Instance.stateType != PlayerStateType.Jump)
            return;
        if (stateInfo.IsName("JumpUp" + Player.Instance.jumpCount))
        {
            // While grounded in a JumpUp state, a landing is accepted only after IsPlayerAlreadUp
            // shows the player has left the ground, so the take-off frame is not read as a
            // landing.
            if (Player.Instance.isGround)
            {
                if (Player.Instance.IsPlayerAlreadUp)
                {
                    if (Player.Instance.jumpMoveZ != 0)
                    {
                        Player.Instance.jumpMoveZ = 0;
                    }
                    Player.Instance.isGravity = true;
                    Player.Instance.PlayAnimation("JumpDown");
                    Player.Instance.curSpeedY = 0;
                    //落地的音效
                    SoundManager.self.SetEffectAC(DropGroundAudio);
                    Player.Instance.CurJumpAttack = 0;
                    {
                        // Casts forward from the hand point over the controller radius plus half
                        // the absolute X scale. If nothing on the listed layers is hit, the player
                        // moves 0.5 along Z, signed by the scale. Example: scale X of -2 casts
                        // radius + 1 and moves by -0.5.
                        if (!Physics.Raycast(Player.Instance.HandPoint.position, Player.Instance.curTransform.forward
                            , Player.Instance.characterControllerRadius + Mathf.Abs(animator.transform.localScale.x) * 0.5f
                            , ConstData.GroundLayerMask | ConstData.DefaultLayerMask|ConstData.BoardLayerMask|ConstData.VehicleLayerMask|ConstData.ShieldLayerMask))
                        {
                            Tool.SetPositionZ(Player.Instance.curTransform, Player.Instance.curTransform.position.z
                                + Mathf.Sign(animator.transform.localScale.x) * 0.5f);
                        }
                    }
                }
            }
            else
            {
                if (!Player.Instance.IsPlayerAlreadUp)
                {
                    Player.Instance.IsPlayerAlreadUp = true;
                }
                // On the first jump, the top of the arc (vertical speed at zero or less) is where
                // a queued second jump starts. Without a queued jump, the fall state begins if
                // gravity is on.
                if (Player.Instance.jumpCount == 1)
                {
                    if (Player.Instance.curSpeedY <= 0)
                    {
                        if (Player.Instance.jumpMoveZ != 0)
                        {
                            Player.Instance.jumpMoveZ = 0;
                        }
                        if (Player.Instance.isNextJump)
                        {
                            Player.Instance.jumpCount += 1;
                            Player.Instance.PlayAnimation("JumpUp" + Player.Instance.jumpCount);
                            Player.Instance.isNextJump = false;
                        }
                        else if (Player.Instance.isGravity)//重力下降匹配Fly状态
                        {
                            Player.Instance.PlayAnimation("JumpFly" + (Player.Instance.jumpCount - 1));
                            if (playerJumpUp.gameObject.activeSelf)
                            {
                                playerJumpUp.gameObject.SetActive(false);
                            }
                        }
                    }
                }
                else if (Player.Instance.jumpCount == 2)
                {
                    // The second jump can start with gravity off. It then hovers until jump1FlyTm
                    // seconds pass, clears forward jump movement and turns gravity on. Falling
                    // begins once vertical speed drops to zero.
                    if (Player.Instance.isGravity)
                    {
                        if (Player.Instance.CurSpeedY <= 0)
                        {
                            Player.Instance.PlayAnimation("JumpFly" + (Player.Instance.jumpCount - 1));
                            if (playerJumpUp.gameObject.activeSelf)
                            {
                                playerJumpUp.gameObject.SetActive(false);
                            }
                        }
                    }
                    else
                    {
                        if (jump1FlyTm >= Player.Instance.jump1FlyTm)
                        {
                            Player.Instance.jumpMoveZ = 0;
                            Player.Instance.isGravity = true;

                        }
                        else
                            jump1FlyTm += Time.deltaTime;
                    }
                }
            }
            // Rising gravity is the base gravity scaled by the up curve at the time since entry;
            // for example, a curve value of 0.5 with gravity 20 gives 10.
            Player.Instance.curGravity = Player.Instance.gravityCureUp.Evaluate(Time.time - startCureTm) * Player.Instance.gravity;
        }
        if (stateInfo.IsName("JumpFly" + (Player.Instance.jumpCount - 1)) && (!Player.Instance.isGround))
        {
            // From the first fall state, a queued jump starts the second jump only if
            // IsCanJumpAttack allows it.
            if (Player.Instance.jumpCount == 1 && Player.Instance.IsCanJumpAttack() && Player.Instance.isNextJump)
            {
                Player.Instance.jumpCount += 1;
                Player.Instance.PlayAnimation("JumpUp" + Player.Instance.jumpCount);
                Player.Instance.isNextJump = false;
            }
            Player.Instance.curGravity = Player.Instance.gravityCureDown.Evaluate(Time.time - startCureTm) * Player.Instance.gravity;
        }    //落地检测
        // A landing from a fall needs ground contact, vertical speed of at most 0.1, and a
        // take-off recorded earlier.
        if (stateInfo.IsName("JumpFly" + (Player.Instance.jumpCount - 1))
          && Player.Instance.isGround && Player.Instance.CurSpeedY <= 0.1f
          && !stateInfo.IsName("JumpDown") && Player.Instance.IsPlayerAlreadUp)
        {
            Player.Instance.PlayAnimation("JumpDown");
            Player.Instance.CurJumpAttack = 0;
            SoundManager.self.SetEffectAC(DropGroundAudio);
            if (!Physics.Raycast(Player.Instance.HandPoint.position, Player.Instance.curTransform.forward, Player.Instance.characterControllerRadius + Mathf.Abs(animator.transform.localScale.x) * 0.5f, ConstData.GroundLayerMask | ConstData.DefaultLayerMask | ConstData.BoardLayerMask | ConstData.VehicleLayerMask | ConstData.ShieldLayerMask))
            {
                Tool.SetPositionZ(Player.Instance.curTransform, Player.Instance.curTransform.position.z
                    + Mathf.Sign(animator.transform.localScale.x) * 0.5f);
            }
        }
        if (stateInfo.IsName("JumpDown"))
        {
            if (stateInfo.normalizedTime > 1)
            {
                // Attack mode returns to Move; other modes go to RaceRun on a bridge and to Stand
                // elsewhere. The jump and attack counters are reset afterwards.
                if (LevelManger.Instance.curGameMode == GameMode.Attack)
                {
                    Player.Instance.SetAnimation(PlayerStateType.Move);
                }
                else
                {
                    if (Player.Instance.isOnBridge)
                        Player.Instance.SetAnimation(PlayerStateType.RaceRun);
                    else
                        Player.Instance.SetAnimation(PlayerStateType.Stand);
                }
                Player.Instance.jumpCount = 0;
                Player.Instance.curJumpAtkTime = 0;
                Player.Instance.CurJumpAttack = 0;
                Player.Instance.SetDodgeActionEnd();
            }
        }
    }
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Exit clears leftover forward jump movement and hides the jump-up skill, whichever state
        // comes next.
        if (Player.Instance.jumpMoveZ != 0)
        {
            Player.Instance.jumpMoveZ = 0;
        }
        if (playerJumpUp != null)
        {
            playerJumpUp.gameObject.SetActive(false);
        }
    }

}
