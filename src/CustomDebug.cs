/*
 * Mirrors the overloads of Unity's Debug Log, LogError and LogWarning families, but every body is
 * empty, so calls do nothing. Arguments are still evaluated at the call site, including any string
 * building done there.
 */
using UnityEngine;

public sealed class CustomDebug
{
    public static void Log(object message)
    {

    }

    public static void Log(object message, Object context)
    {

    }


    public static void LogErrorFormat(string format, params object[] args)
    {

    }

    public static void LogErrorFormat(Object context, string format, params object[] args)
    {

    }

    public static void LogError(object message)
    {
        
    }

    public static void LogError(object message, Object context)
    {

    }


    public static void LogWarningFormat(string format, params object[] args)
    {

    }

    public static void LogWarningFormat(Object context, string format, params object[] args)
    {

    }

    public static void LogWarning(object message)
    {

    }


    public static void LogWarning(object message, Object context)
    {

    }
}
