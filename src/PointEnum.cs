/// <summary>
/// Point kinds: ground, boss, sky and special, numbered 0 to 3.
/// </summary>
public enum PointEnum
{
    GroundPoint,
    BossPoint,
    SkyPoint,
    SpecialPoint
};
