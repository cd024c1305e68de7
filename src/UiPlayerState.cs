using UnityEngine;

/// <summary>
/// ui界面状态
/// </summary>
public enum UiPlayerState 
{
    /// <summary>
    /// Idle is 0 and is the default; ChangeWolf is 1.
    /// </summary>
    Idle = 0,
    ChangeWolf = 1,
    None = -1,
}
