using UnityEngine;

/// <summary>
/// Values are implicit, 0 to 2, in declaration order.
/// </summary>
public enum EnemyProperty
{
    /// <summary>
    /// 附带攻击
    /// </summary>
    attack, 
    /// <summary>
    /// 附带血量
    /// </summary>
    hp, 
    /// <summary>
    /// 附带蓝量
    /// </summary>
    mp
}
