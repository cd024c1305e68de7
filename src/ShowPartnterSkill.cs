/*
 * On each activation, asks the player manager to cast the configured pet skill index with the
 * given flight position and with the projectile starting from the pet or not.
 */
using UnityEngine;


/// <summary>
/// 显示技能 触发龙的技能
/// </summary>
public class ShowPartnterSkill : MonoBehaviour
{

    #region 龙技能

    public int petSkillIndex;  //当前是龙的哪个技能
    public PetDir petDir;       //龙飞行时的位置
    public bool isPetQStart; //龙的火球从龙身上发起
    #endregion

    void OnEnable()
    {
        PlayerManager.Instance.SetWithPetSkill(petSkillIndex, petDir, isPetQStart);
    }
}
