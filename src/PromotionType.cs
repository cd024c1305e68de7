using UnityEngine;

/// <summary>
/// ICON is pinned to 0, so it is also the default value.
/// </summary>
public enum PromotionType
{
    /// <summary>
    /// 图标推广
    /// </summary>
    ICON=0,
    Icon = ICON,
}
