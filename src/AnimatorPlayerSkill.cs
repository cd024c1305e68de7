/*
 * Runs one stage of a player skill that may be split into Pre, Middle and End animation states.
 * Entry picks the NormalSkill for the current stage, activates it, turns gravity off and blocks
 * enemies. Updates drive animator speed from the skill's curve, fire the interrupt once and
 * restore gravity after gravityAnimatime. When the skill object deactivates itself, the state
 * advances from Pre to Middle to End, or to Move. Exit tidies up only when no further skill stage
 * has taken over.
 */
using UnityEngine;

public class AnimatorPlayerSkill : StateMachineBehaviour
{
    bool isattack, beInterrupt;
    float ConstSpeedMoveTime = -1;
    NormalSkill curSkill;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Player.Instance.stateType = PlayerStateType.Skill;

        // Middle is the default; the Pre or End skill is used only when the skill has such stages
        // and the entered state's name matches, e.g. Skill2Pre for CurSkill 2.
        curSkill = Player.Instance.skills[Player.Instance.CurSkill].MidSkill;
        if (Player.Instance.skills[Player.Instance.CurSkill].isHavePre || Player.Instance.skills[Player.Instance.CurSkill].isHaveEnd)
        {
            if (stateInfo.IsName("Skill" + Player.Instance.CurSkill + "Pre"))
            {
                curSkill = Player.Instance.skills[Player.Instance.CurSkill].PreSkill;
            }
            if (stateInfo.IsName("Skill" + Player.Instance.CurSkill + "End"))
            {
                curSkill = Player.Instance.skills[Player.Instance.CurSkill].EndSkill;
            }
        }

        curSkill.gameObject.SetActive(true);
        Player.Instance.isGravity = false;
        LevelManger.Instance.SetEnemyBlock(true);
        beInterrupt = false;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (Player.Instance.stateType != PlayerStateType.Skill)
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
        // gravityAnimatime is a normalized time: with 0.5, gravity returns halfway through the
        // clip, before the skill ends.
        if (stateInfo.normalizedTime > curSkill.gravityAnimatime)
        {
            Player.Instance.isGravity = true;
        }

        if (curSkill.gameObject.activeSelf == false)
        {
            Player.Instance.isGravity = true;
            animator.speed = 1;
            // For staged skills, Pre leads to Middle, Middle leads to End if there is one and
            // otherwise to Move, and End leads to Move.
            if (Player.Instance.skills[Player.Instance.CurSkill].isHavePre || Player.Instance.skills[Player.Instance.CurSkill].isHaveEnd)
            {
                if (stateInfo.IsName("Skill" + Player.Instance.CurSkill + "Middle"))
                {
                    if (Player.Instance.skills[Player.Instance.CurSkill].isHaveEnd)
                    {
                        Player.Instance.PlayAnimation("Skill" + Player.Instance.CurSkill + "End");
                    }
                    else
                    {
                        Player.Instance.SetAnimation(PlayerStateType.Move);
                    }
                }
                else if (stateInfo.IsName("Skill" + Player.Instance.CurSkill + "Pre"))
                {
                    Player.Instance.PlayAnimation("Skill" + Player.Instance.CurSkill + "Middle");
                }
                else if (stateInfo.IsName("Skill" + Player.Instance.CurSkill + "End"))
                {
                    Player.Instance.SetAnimation(PlayerStateType.Move);
                }
            }
            else
            {
                Player.Instance.SetAnimation(PlayerStateType.Move);
            }
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Deactivates the skill even when the state is left before the skill object turned itself
        // off.
        if (curSkill.gameObject.activeSelf)
            curSkill.gameObject.SetActive(false);
        // A following skill stage has already entered and now owns gravity, speed and enemy
        // blocking.
        if (Player.Instance.stateType == PlayerStateType.Skill)
            return;
        // Runs only when leaving skills entirely: gravity is turned on, speed returns to normal,
        // enemies are unblocked and isSkillEnter is cleared.
        Player.Instance.isGravity = true;
        animator.speed = 1;
        LevelManger.Instance.SetEnemyBlock(false);
        Player.Instance.isSkillEnter = false;
    }
}
