/// <summary>
/// Empty component that hosts coroutines started through Tool.SetCoroutine.
/// </summary>
public class CoroutineController : DDOLSingleton<CoroutineController>
{
}
