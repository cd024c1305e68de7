/*
 * When a skill is entered with isSkillEnter set, turns the player toward ChangeAttackRight if
 * BeChangeAttackDir is set, and otherwise reapplies its current isLookRight. Disabling clears both
 * flags so the next skill starts without them.
 */
using UnityEngine;
/// <summary>
/// 技能朝向设置
/// </summary>
public class SkillChangeRotate : MonoBehaviour {

    void OnEnable()
    {
        if (Player.Instance.isSkillEnter)
        {
            if (Player.Instance.BeChangeAttackDir)
            {
                Player.Instance.ChangeRotation(Player.Instance.ChangeAttackRight);
            }
            else
            {
                Player.Instance.ChangeRotation(Player.Instance.isLookRight);
            }
        }
    }
    void OnDisable()
    {
        Player.Instance.isSkillEnter = false;
        Player.Instance.BeChangeAttackDir = false;
    }

}
