using System;

using UnityEngine;
/// <summary>
/// Unity saves enum fields as integer values, so add new members only at the end.
/// </summary>
[Serializable]
public enum AnimatorShowType
{
    /// <summary>
    /// 一直显示
    /// </summary>
    ALWAYS,
    /// <summary>
    /// 间隔播放一次
    /// </summary>
    INTERVAL_PLAY,
    /// <summary>
    /// 间隔触发
    /// </summary>
    INTERVAL_APPEAR,
    PLAY = ALWAYS,
}
