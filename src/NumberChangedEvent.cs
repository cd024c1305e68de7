/// <summary>
/// 数量改变
/// </summary>
/// <param name="sender">发送者 .</param>
/// <param name="newNumber">新数量.</param>
/// <param name="oldNumber">旧数量.</param>
public delegate void NumberChangedEvent(object sender, object newNumber, object oldNumber);
