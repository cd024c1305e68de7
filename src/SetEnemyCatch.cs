/*
 * On enable, switches the player's caught enemy to a fatal catch. It restores the player's
 * gravity, releases adsorption, sets catchedType, hands the enemy the speed curve from skill 0's
 * mid skill, and moves it into the Controlled state. catchEnemy must not be null.
 */
using UnityEngine;

/// <summary>
/// 自身抓取其他角色→设置角色被抓取
/// </summary>
public class SetEnemyCatch : MonoBehaviour {
	
	void OnEnable()
    {
        Player.Instance.isGravity = true; //之前因场面太多设置连续重力 现如果敌方死了  应回复重力设置

        Player.Instance.catchEnemy.SetAdsorption(false, null, true);

        Player.Instance.catchEnemy.catchedType = ConstData.EnemyFatalCatchedType;

        Player.Instance.catchEnemy.SetControlledCurve(Player.Instance.skills[0].MidSkill.SkillAnimSpeed);

        Player.Instance.catchEnemy.ChangeStateOut(Enemy.StateType.Controlled);
    }
}
