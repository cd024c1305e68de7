/// <summary>
/// ui进入界面的方式
/// </summary>
public enum EnumUIShowAnimStyle
{
    /// <summary>
    /// 直接显示，没有动画
    /// </summary>
    Normal,
    /// <summary>
    /// ui由小到大
    /// </summary>
    CenterScaleBigNormal,
    /// <summary>
    /// ui由上到下
    /// </summary>
    TopToSlide,
    /// <summary>
    /// ui由下到上
    /// </summary>
    DownToSlide,
    /// <summary>
    /// 左边进入
    /// </summary>
    LeftToSlide,
    /// <summary>
    /// 右边进入
    /// </summary>
    RightToSlide,
}
