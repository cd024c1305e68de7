/// <summary>
/// 状态改变
/// </summary>
/// <param name="sender">.</param>
/// <param name="newState">状态.</param>
/// <param name="oldState">我.</param>
public delegate void StateChangedEvent(object sender, EnumObjectState newState, EnumObjectState oldState);
