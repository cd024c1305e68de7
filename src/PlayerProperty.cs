using UnityEngine;

/// <summary>
/// Each base value is followed by its coefficient; values run 0 to 5 by position.
/// </summary>
public enum PlayerProperty
{
    /// <summary>
    /// 玩家攻击基础值
    /// </summary>
    AttackBase,

    /// <summary>
    /// 玩家攻击系数
    /// </summary>
    AtkCoefficient,

    /// <summary>
    /// 玩家hp基础值
    /// </summary>
    HpBase,

    /// <summary>
    /// 玩家 hp系数
    /// </summary>
    HpCoefficient,

    /// <summary>
    /// 玩家蓝量基础值
    /// </summary>
    MpBase,

    /// <summary>
    /// 玩家蓝量系数
    /// </summary>
    MpCoefficient,
}
