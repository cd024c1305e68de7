using UnityEngine;

/// <summary>
/// 物体受击部位
/// </summary>
public enum DropPosition
{
    /// <summary>
    /// 手部
    /// </summary>
    Hand,
    /// <summary>
    /// 头部
    /// </summary>
    Head,
    /// <summary>
    /// 腿部
    /// </summary>
    Leg,
    /// <summary>
    /// 身体
    /// </summary>
    Body
}
