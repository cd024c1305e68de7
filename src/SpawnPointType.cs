using UnityEngine;
/// <summary>
/// 刷新怪点的枚举
/// </summary>
public enum SpawnPointType
{
    /// <summary>
    /// 默认:从此点出生
    /// </summary>
    SpawnPoint,
    
    /// <summary>
    /// 和当前点同时出现的怪点
    /// </summary>
    WithPoint,

    /// <summary>
    /// 和角色同时出现的怪物
    /// </summary>
    WithPlayer,
    /// <summary>
    /// 飞机射击的怪
    /// </summary>
    FlyShoot,
    // Other names EnemyClass uses for the values above.
    AutoPosition = SpawnPoint, GroundPosition = WithPoint, FallingPosition = WithPlayer, SkyDemoPosition = FlyShoot
}
