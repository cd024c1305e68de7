using UnityEngine;

/// <summary>
/// Log lines with a switch: a line is written only when its isShow argument is true.
/// </summary>
public static class DebugUtil
{
    public static void Debug(string msg, bool isShow)
    {
        Log(E_LogLevel.DEBUG, msg, isShow);
    }

    /// <summary>
    /// Without isShow the line stays off.
    /// </summary>
    public static void Info(string msg, bool isShow = false)
    {
        Log(E_LogLevel.INFO, msg, isShow);
    }

    public static void Warning(string msg, bool isShow)
    {
        Log(E_LogLevel.WARNING, msg, isShow);
    }

    public static void Error(string msg, bool isShow)
    {
        Log(E_LogLevel.ERROR, msg, isShow);
    }

    private static void Log(E_LogLevel level, string msg, bool isShow)
    {
        if (!isShow)
        {
            return;
        }
        switch (level)
        {
            case E_LogLevel.WARNING:
                UnityEngine.Debug.LogWarning(msg);
                break;
            case E_LogLevel.ERROR:
                UnityEngine.Debug.LogError(msg);
                break;
            default:
                UnityEngine.Debug.Log(msg);
                break;
        }
    }
}
