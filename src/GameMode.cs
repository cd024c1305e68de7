public enum GameMode
{
    /// <summary>
    /// None is 0, so it is the default for an unset field.
    /// </summary>
    None,
    /// <summary>
    /// 飞行射击
    /// </summary>
    FlyShoot,
    /// <summary>
    /// 战斗模式
    /// </summary>
    Attack
}
