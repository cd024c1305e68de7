using UnityEngine;

/// <summary>
/// 攻击Buff
/// </summary>
public enum AttackBuff
{
    /// <summary>
    /// None is 0, so a default-initialized field means no buff; every value is set explicitly.
    /// </summary>
    None = 0,
    /// <summary>
    /// 火焰伤害:持续x秒，每秒扣除x%最大血量
    /// </summary>
    AttackFire = 1,
    /// <summary>
    /// 毒系伤害::持续x秒，每秒扣除x%最大血量
    /// </summary>
    AttackTosic = 2,
    /// <summary>
    /// 冰冻伤害:冰冻x秒
    /// </summary>
    AttackIce = 3,
    /// <summary>
    /// 雷系伤害:麻痹x秒
    /// </summary>
    AttackThunder = 4,
    /// <summary>
    /// 减速:速度降低x%
    /// </summary>
    AttackSlowDown = 5,
    /// <summary>
    /// 攻击眩晕状态:被击中后头顶出现昏死的小星星特效，站立不动，受到伤害x倍
    /// </summary>
    Dizziness = 6,
    // Other names the files use for the values above.
    NULL = None, NUll = None, burn = AttackFire, poison = AttackTosic, fire = AttackThunder, sand = AttackSlowDown, bleed = Dizziness
}
