/*
 * Runs the air attack combo, using CurJumpAttack as the index into Jumpattacks. Entry turns
 * gravity off and enables the attack object, except in JumpAttackDown. For attacks flagged
 * beJumpDownGround, it pushes the player down and forward with gravity on. An attack counts as
 * finished when its object deactivates. Then a queued skill runs, a queued jump attack advances
 * the combo, the last attack lands through JumpAttackDown, and any other attack ends the combo in
 * Move or Jump.
 */
using UnityEngine;

/// <summary>
/// 跳跃攻击。
/// </summary>
public class AnimatorPlayerJumpAttack : StateMachineBehaviour
{
    private bool isattack = false;
    private bool beInterrupt = false;
    private NormalSkill curAttack;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        isattack = false;
        Player.Instance.isGravity = false;
        Player.Instance.stateType = PlayerStateType.JumpAttack;
        // CurJumpAttack must be a valid index into Jumpattacks; within this behaviour it only
        // grows when willJumpAttack has queued the next hit.
        curAttack = Player.Instance.Jumpattacks[Player.Instance.CurJumpAttack];
        if (!stateInfo.IsName("JumpAttackDown"))
        {
            curAttack.gameObject.SetActive(true);
        }
        if (curAttack.beJumpDownGround)
        {
            //给角色一个向下的速度
            Player.Instance.AddForce(Vector3.down * curAttack.downSpeed
                + Player.Instance.curTransform.forward * curAttack.frontSpeed);
            Player.Instance.isGravity = true;
        }
        beInterrupt = false;
    }
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (Player.Instance.stateType != PlayerStateType.JumpAttack)
            return;
        //下落攻击
        if (stateInfo.IsName("JumpAttackDown"))
        {
            // When the landing clip ends, speed, the jump counters and the attack timer are reset,
            // gravity is turned on, and the player returns to Move.
            if (stateInfo.normalizedTime > 1)
            {
                Player.Instance.CurSpeedZ = 0;
                Player.Instance.AddForce(Vector3.zero);
                Player.Instance.AfterJumpAttack = true;
                Player.Instance.isGravity = true;
                Player.Instance.CurJumpAttack = 0;
                Player.Instance.jumpCount = 0;
                Player.Instance.curJumpAtkTime = 0;
                Player.Instance.SetAnimation(PlayerStateType.Move);
                Player.Instance.SetDodgeActionEnd();
            }
            return;
        }

        // Only the state matching the current combo index is handled; updates for other states
        // return early.
        if (!stateInfo.IsName("JumpAttack" + Player.Instance.CurJumpAttack))
            return;
        //下落攻击
        if (curAttack.beJumpDownGround)
        {
            // Downward attacks keep applying the forced move until the player touches ground.
            if (!Player.Instance.isGround)
            {
                Player.Instance.DoForceMove();
            }
            else
            {
                //结束强制下落
                Player.Instance.isGravity = true;
            }
        }
        
        if (!curAttack.gameObject.activeSelf)
        {
            //设置攻击打断时间
            if (!Player.Instance.willDoSkill)
            {
                // Whenever an attack ends without a queued skill, curJumpAtkTime is set to
                // AttackBreakTime.
                Player.Instance.curJumpAtkTime = Player.Instance.AttackBreakTime;
                if (Player.Instance.willJumpAttack)
                {
                    Player.Instance.CurJumpAttack++;
                    Player.Instance.SetAnimation(PlayerStateType.JumpAttack);
                    Player.Instance.willJumpAttack = false;
                }
                else if (Player.Instance.CurJumpAttack == Player.Instance.Jumpattacks.Length - 1)//攻击4直接播放下落接直系方法，避免撞击
                {
                    // The last attack in the array waits for ground contact, then plays
                    // JumpAttackDown directly.
                    if (Player.Instance.isGround)
                    {
                        Player.Instance.PlayAnimation("JumpAttackDown");
                    }
                }
                else
                {
                    // Any other attack ends the combo: a grounded player goes to Move with the
                    // counters reset, and an airborne one falls back into Jump.
                    Player.Instance.jumpCount = 0;
                    Player.Instance.CurSpeedZ = 0;

                    Player.Instance.AfterJumpAttack = true;
                    Player.Instance.isGravity = true;
                    if (Player.Instance.isGround)
                    {
                        Player.Instance.CurJumpAttack = 0;
                        Player.Instance.curJumpAtkTime = 0;
                        Player.Instance.SetAnimation(PlayerStateType.Move);
                        Player.Instance.SetDodgeActionEnd();
                    }
                    else
                    {
                        Player.Instance.SetAnimation(PlayerStateType.Jump);
                    }
                }
            }
            else
            {
                //队列中的技能  //使用技能
                Player.Instance.SetSkill(Player.Instance.CurSkill);
            }
        }
    }
}
