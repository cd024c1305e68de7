using UnityEngine;
/// <summary>
/// Values are implicit: Equipment 0, Goods 1, Other 2.
/// </summary>
public enum GoodType
{
    /// <summary>
    /// 装备
    /// </summary>
    Equipment,
    /// <summary>
    /// 物品货币
    /// </summary>
    Goods,
    /// <summary>
    /// 其他
    /// </summary>
    Other
}
