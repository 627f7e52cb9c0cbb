/*
 * Wraps Unity's Debug logging and adds asserts that throw. Because of the Conditional attributes,
 * the compiler drops every call, argument evaluation included, unless the calling code defines
 * DEBUG for the log and warning methods or ASSERT for the assert methods. Nothing may rely on the
 * side effects of these calls in builds without those symbols.
 */
using System.Diagnostics;
using UnityEngine;

public class Common
{
    [Conditional("DEBUG")]
    public static void Log(object message)
    {
        UnityEngine.Debug.Log(message);
    }

    [Conditional("DEBUG")]
    public static void Log(string format, params object[] args)
    {
        UnityEngine.Debug.Log(string.Format(format, args));
    }

    [Conditional("DEBUG")]
    public static void LogWarning(object message, Object context)
    {
        UnityEngine.Debug.LogWarning(message, context);
    }

    [Conditional("DEBUG")]
    public static void LogWarning(Object context, string format, params object[] args)
    {
        UnityEngine.Debug.LogWarning(string.Format(format, args), context);
    }

    /// <summary>
    /// Logs only when the condition fails, so callers state what should hold, like an assert that
    /// warns instead of throwing.
    /// </summary>
    [Conditional("DEBUG")]
    public static void Warning(bool condition, object message)
    {
        if (!condition)
        {
            UnityEngine.Debug.LogWarning(message);
        }
    }

    [Conditional("DEBUG")]
    public static void Warning(bool condition, object message, Object context)
    {
        if (!condition)
        {
            UnityEngine.Debug.LogWarning(message, context);
        }
    }

    [Conditional("DEBUG")]
    public static void Warning(bool condition, Object context, string format, params object[] args)
    {
        if (!condition)
        {
            UnityEngine.Debug.LogWarning(string.Format(format, args), context);
        }
    }

    /// <summary>
    /// Throws a UnityException on a false condition, which ends the calling method unless something
    /// catches it.
    /// </summary>
    [Conditional("ASSERT")]
    public static void Assert(bool condition)
    {
        if (!condition)
            throw new UnityException();
    }

    [Conditional("ASSERT")]
    public static void Assert(bool condition, string message)
    {
        if (!condition)
            throw new UnityException(message);
    }

    [Conditional("ASSERT")]
    public static void Assert(bool condition, string format, params object[] args)
    {
        if (!condition)
        {
            throw new UnityException(string.Format(format, args));
        }
    }
}
