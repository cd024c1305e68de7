using UnityEngine;
/// <summary>
/// 兰伊翔朝向
/// </summary>
public enum PlayerMoveMode
{
    /// <summary>
    /// 朝向右跑 2018 - 05 - 29原来的跑动模式，人物朝向右跑 因为原来没有解决跑动向后 所以就用转身了
    /// </summary>
    RunMode,

    /// <summary>
    /// 现在的跑动方式 它属于走动，但采用的是跑动的动画
    /// </summary>
    WalkMode,
    Forward = RunMode,
}
