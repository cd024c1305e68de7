using UnityEngine;
/// <summary>
/// Touch event handle.
/// </summary>
/// <param name="_listener">监听物体.</param>
/// <param name="_args">The arguments.</param>
/// <param name="_params">Parameters.</param>
public delegate void OnTouchEventHandle(GameObject _listener, object _args, params object[] _params);
