/*
 * Plays the player's single special skill. Entry activates specialSkill and turns gravity off.
 * Updates drive animator speed from the skill's curve, fire its interrupt once and re-enable
 * gravity after gravityAnimatime. Exit deactivates the skill if it is still active and restores
 * gravity and speed 1.
 */
using UnityEngine;

public class AnimatorPlayerSpecialSkill : StateMachineBehaviour
{
    bool isattack, beInterrupt;
    float ConstSpeedMoveTime = -1;
    NormalSkill curSkill;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Player.Instance.stateType = PlayerStateType.SpecialSkill;
        curSkill = Player.Instance.specialSkill;
        curSkill.gameObject.SetActive(true);
        Player.Instance.isGravity = false;
        beInterrupt = false;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (Player.Instance.stateType != PlayerStateType.SpecialSkill)
        {
            return;
        }
        if (beInterrupt == false
          && curSkill.interruptAnima > 0
          && curSkill.interruptAnima < stateInfo.normalizedTime)
        {
            beInterrupt = true;
            Player.Instance.SetInterrupt(curSkill.interruptTime);
        }

        animator.speed = curSkill.SkillAnimSpeed.Evaluate(stateInfo.normalizedTime);
        if (stateInfo.normalizedTime > curSkill.gravityAnimatime)
        {
            Player.Instance.isGravity = true;
        }
        // While ConstSpeedMoveTime is positive, it counts down by frame time with constant-speed
        // movement and skips DoForceMove; otherwise DoForceMove runs that frame.
        if (ConstSpeedMoveTime > 0)
        {
            Player.Instance.ConstSpeedMove();
            ConstSpeedMoveTime -= Time.deltaTime;
            return;
        }
        else
        {
            Player.Instance.DoForceMove();
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (curSkill.gameObject.activeSelf)
            curSkill.gameObject.SetActive(false);
        Player.Instance.isGravity = true;
        animator.speed = 1;
    }

}
