/*
 * When a skill starts without isSkillEnter set, turns the player to face the opposite way.
 * Disabling clears isSkillEnter for the next skill.
 */
using UnityEngine;

/// <summary>
/// 启动技能是否变向
/// </summary>
public class SetPlayerSkillAutoChangeRotate : MonoBehaviour {
	
	void OnEnable () {
        if (!Player.Instance.isSkillEnter)
        {
            Player.Instance.ChangeRotation(!Player.Instance.isLookRight);
        }
	}

    void OnDisable()
    {
        Player.Instance.isSkillEnter = false;
    }
}
