public enum HurtType
{
    /// <summary>
    /// 普通受击效果
    /// </summary>
    NormalHurt,
    /// <summary>
    /// 浮空受击效果
    /// </summary>
    FlyHurt,
    /// <summary>
    /// 旋转受击效果
    /// </summary>
    RotHurt,
    /// <summary>
    /// 空中浮空效果
    /// </summary>
    InFlyHurt,
    /// <summary>
    /// 处决捉取
    /// </summary>
    FatalCatchedHurt,
    /// <summary>
    /// 技能捉取
    /// </summary>
    SkillCatchedHurt,
    /// <summary>
    /// None is -1 and is declared last; the other members still take 0 to 5 by position.
    /// </summary>
    None=-1,
    HaveHurt = NormalHurt, Hurt1 = NormalHurt,
}
