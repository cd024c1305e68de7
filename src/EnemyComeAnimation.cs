using UnityEngine;
/// <summary>
/// Values are implicit, 0 to 3, so reordering members changes their numbers.
/// </summary>
public enum EnemyComeAnimation
{
    /// <summary>
    /// 来场动画位置
    /// </summary>
    ComeAnimation,
    /// <summary>
    /// 默认的待机动画 
    /// </summary>
    DefaultIdle,
    /// <summary>
    /// 攻击的动画
    /// </summary>
    Attack,
    /// <summary>
    /// 被激怒的时候的动画
    /// </summary>
    Provoke,
    Idle = DefaultIdle
}
