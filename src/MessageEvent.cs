/// <summary>
/// Callback shape for any handler that takes a single Message argument.
/// </summary>
public delegate void MessageEvent(Message message);
