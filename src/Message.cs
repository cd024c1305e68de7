/// <summary>
/// Payload handed to a MessageEvent handler.
/// </summary>
public class Message
{
}
