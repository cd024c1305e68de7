using UnityEngine;


public enum SpecialType
{
    /// <summary>
    /// None is 0 and BindStart is last at 6.
    /// </summary>
    None,
    /// <summary>
    /// 被撕咬
    /// </summary>
    BeBitten,
    /// <summary>
    /// 眩晕
    /// </summary>
    Stun,
    /// <summary>
    /// 冰冻
    /// </summary>
    Ice,
    /// <summary>
    /// 吸引
    /// </summary>
    Attract,
    /// <summary>
    /// 被捆绑
    /// </summary>
    Bind,
    BindStart
}
