using UnityEngine;

/// <summary>
/// 机关类型
/// </summary>
public enum OrganType
{
    /// <summary>
    /// 入侵
    /// </summary>
    SlidingDoor,
    /// <summary>
    /// 入
    /// </summary>
    WinDoor,
    /// <summary>
    /// 冰冻
    /// </summary>
    IceOrgan,
    /// <summary>
    /// 镭射
    /// </summary>
    LaserOrgan,
    /// <summary>
    /// 移动 
    /// </summary>
    MoveOrgan
}
