/// <summary>
/// 物体状态
/// </summary>
public enum EnumObjectState
{
    /// <summary>
    /// None is 0, so it is the value of an unset field of this type.
    /// </summary>
    None,
    Initial,
    Loading,
    Ready,
    Disabled,
    Closing
}
