/// <summary>
/// Enums for combat input: which plane an attack uses, the steps of being bitten and struggling,
/// the kind of creature, and camera follow modes.
/// </summary>
public enum AttackPlane
{
    StaticPlane = 0,//静止平面
    MovePlane = 1,
}

public enum BeBittenStep
{
    /// <summary>
    /// With no explicit values, these steps number from 0 in the order listed.
    /// </summary>
    Start,
    Struggle,
    StruggleDead,
    StruggleOver,       // 挣脱成功结束
    StruggleDivorce,
}

public enum BiontType
{
    Player,
    NormalEnemy,
    Boss,
    Pet,
}

public enum CameraFollowType
{
    None = 0,
    ///技能中相机要跟随的类型
    SkillFollow = 1,
    ///正常战斗中相机要跟随的类型
    NormalFollw = 2,
    //锁定屏幕
    LockScreen = 3,
}
