/// <summary>
/// 关卡模式
/// 0：全部杀死
/// 1：消灭boss
/// </summary>
public enum LevelType
{
    /// <summary>
    /// KillAllEnemy is 0 and KillBoss is 1, matching the numbers in the summary.
    /// </summary>
    KillAllEnemy, 
    KillBoss,
    Normal = KillAllEnemy
}
