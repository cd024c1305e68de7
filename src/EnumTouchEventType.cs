using UnityEngine;

/// <summary>
/// 单击、下、上，当在ui界面上操作时
/// </summary>
public enum EnumTouchEventType
{
    /// <summary>
    /// OnClick is the event that both Msg and TestUI subscribe to.
    /// </summary>
    OnClick,
    OnDown,
    OnUp,
    OnEnter,
    OnExit
}
