using UnityEngine;

/// <summary>
/// 射击关卡移动的方式
/// </summary>
public enum ShootCameraMoveType
{
    /// <summary>
    /// 横向移动
    /// </summary>
    ParallelMove,
    /// <summary>
    /// 向上移动
    /// </summary>
    UpMove,
    /// <summary>
    /// 向下移动
    /// </summary>
    DownMove
}
