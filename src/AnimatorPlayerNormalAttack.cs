/*
 * Runs one step of the player's attack chain. Entry activates the NormalSkill at index CurAttack
 * and blocks enemies, and each update scales animator speed by that skill's curve and fires its
 * interrupt once. When the skill object deactivates itself, the update chains into the next
 * attack, a queued skill, or back to Move. Exit restores speed 1 and unblocks enemies.
 */
using UnityEngine;

public class AnimatorPlayerNormalAttack : StateMachineBehaviour
{
    /// <summary>
    /// Reset on entry so that SetInterrupt runs at most once per attack.
    /// </summary>
    bool beInterrupt;
    float ConstSpeedMoveTime = -1;

    NormalSkill curAttack;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Player.Instance.stateType = PlayerStateType.Attack;
        beInterrupt = false;
        curAttack = Player.Instance.attacks[Player.Instance.CurAttack];
        curAttack.gameObject.SetActive(true);
        LevelManger.Instance.SetEnemyBlock(true);
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (Player.Instance.stateType != PlayerStateType.Attack)
        {
            return;
        }
        if (Player.Instance.curSpecialType != SpecialType.None)
        {
            return;
        }
        if (Player.Instance.isGround)
        {
            Player.Instance.CurSpeedZ = 0;
        }

        // Ignores frames where the playing state does not match the current index, e.g. a state
        // other than Attack3 while CurAttack is 3.
        if (!stateInfo.IsName("Attack" + Player.Instance.CurAttack))
        {
            return;
        }
        // interruptAnima is a normalized time: with 0.6 the interrupt fires on the first frame
        // past 60% of the clip, and a value of 0 or less disables it.
        if (beInterrupt == false
           && curAttack.interruptAnima > 0
           && curAttack.interruptAnima < stateInfo.normalizedTime)
        {
            beInterrupt = true;
            Player.Instance.SetInterrupt(curAttack.interruptTime);
        }
        animator.speed = curAttack.SkillAnimSpeed.Evaluate(stateInfo.normalizedTime);

        // The inactive skill object marks the end of the attack; a queued skill takes precedence
        // over a queued attack.
        if (curAttack.gameObject.activeSelf == false)
        {
            if (Player.Instance.willDoSkill == false)
            {
                if (Player.Instance.willAttack)
                {
                    Player.Instance.nextAttack();
                }
                else
                {
                    animator.speed = 1;
                    Player.Instance.AfterJumpAttack = false;
                    Player.Instance.SetAnimation("StateI", PlayerStateType.Move);
                }
            }
            else
            {
                animator.speed = 1;
                Player.Instance.SetSkill(Player.Instance.CurSkill);
            }
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.speed = 1;
        base.OnStateExit(animator, stateInfo, layerIndex);
        LevelManger.Instance.SetEnemyBlock(false);
    }
}
