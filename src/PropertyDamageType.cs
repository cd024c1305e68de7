/// <summary>
/// Values are implicit, 0 to 4, with Drug last.
/// </summary>
public enum PropertyDamageType
{
    /// <summary>
    /// 冰属性伤害
    /// </summary>
    Ice,
    /// <summary>
    /// 火属性
    /// </summary>
    Fire,
    /// <summary>
    /// 电属性
    /// </summary>
    Lighting,
    /// <summary>
    /// 血量倍数
    /// </summary>
    BloodMutiple,
    /// <summary>
    /// 毒
    /// </summary>
    Drug
}
