using UnityEngine;
/// <summary>
/// 移动按钮方向
/// </summary>
public enum MoveState
{
    /// <summary>
    /// Idle is declared between Walk and Run, so its value is 1.
    /// </summary>
    Walk, //向左（或向右上）
    Idle,
    Run, //向右（或向左上）
}
