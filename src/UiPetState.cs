using UnityEngine;

/// <summary>
/// ui界面宠物状态
/// </summary>
public enum UiPetState
{
    /// <summary>
    /// Explicit values 0 and 1, so Idle is the default.
    /// </summary>
    Idle = 0,
    Show = 1
}
