using System;

using UnityEngine;
/// <summary>
/// Stored as integer values, so add new skills only at the end.
/// </summary>
[Serializable]
public enum PetSkillType
{
    /// <summary>
    /// 待机
    /// </summary>
    Idle,
    /// <summary>
    /// 技能 这里的技能，包括普通攻击，旋转旋风
    /// </summary>
    Skill,
    /// <summary>
    /// 特殊技能 吸收魔兽
    /// </summary>
    SpecialSkill,
    /// <summary>
    /// 返回飞行待机 的技能
    /// </summary>
    BackFly,
    /// <summary>
    /// 来场待机技能
    /// </summary>
    Come,
}
