using UnityEngine;
/// <summary>
/// None takes 0 implicitly, and the rest are set explicitly from 1 to 5.
/// </summary>
public enum HurtEffectType
{
    /// <summary>
    /// 普通受击效果
    /// </summary>
    None,
    /// <summary>
    /// 火烧受击效果
    /// </summary>
    Fire = 1,
    /// <summary>
    /// 冰雪冰冻受击效果
    /// </summary>
    Freeze = 2,
    /// <summary>
    /// 雷电受击效果
    /// </summary>
    Thunder = 3,
    /// <summary>
    /// 普通受击
    /// </summary>
    Hit = 4,
    /// <summary>
    /// 砍劈受击
    /// </summary>
    Hack = 5,
}
