// Engine stand-in: Debug, the engine's console. Each line goes to Engine.LogHandler (the host prints it).
using System;
using System.Reflection;

namespace UnityEngine
{
    public enum LogType
    {
        Error,
        Assert,
        Warning,
        Log,
        Exception
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Write(LogType.Log, message == null ? "Null" : message.ToString());
        }

        public static void LogWarning(object message)
        {
            Engine.Write(LogType.Warning, message == null ? "Null" : message.ToString());
        }

        public static void LogError(object message)
        {
            Engine.Write(LogType.Error, message == null ? "Null" : message.ToString());
        }

        public static void LogException(Exception exception)
        {
            // Unlike Unity, which logs the exception it is given, this logs the one inside any
            // TargetInvocationException wrappers.
            while (exception is TargetInvocationException && exception.InnerException != null)
            {
                exception = exception.InnerException;
            }
            Engine.Write(LogType.Exception, exception.ToString());
        }
    }
}
