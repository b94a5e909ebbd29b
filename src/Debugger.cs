/*
 * Static wrappers that forward messages to Unity's Debug log or into a UI Text. Each one is
 * guarded by LogControl, so that single method decides whether anything is written at all.
 */
using UnityEngine;
using UnityEngine.UI;

public class Debugger
{

    private static bool IsActive = true;


    public static void SetActive(bool active)
    {
        IsActive = active;
    }

    /// <summary>
    /// Every method here writes only when this returns true. As it always returns false, none of
    /// them produce output.
    /// </summary>
    static bool LogControl()
    {
        return false;
    }
    public static void Log(string content)
    {
        if (LogControl())
        {
            Debug.Log(content);
        }
    }

    public static void LogWarning(string content)
    {
        if (LogControl())
        {
            Debug.LogWarning(content);
        }
    }

    public static void LogError(string content)
    {
        if (LogControl())
        {
            Debug.LogError(content);
        }
    }

    public static void LogFormat(string format, params object[] args)
    {
        if (LogControl())
        {
            Debug.LogFormat(format, args);
        }
    }
    //控制台输出控制
    public static void ConsoleLog(string content, Text text)
    {
        if (LogControl())
        {
            // Appends the message and a newline, so successive calls stack lines in the Text.
            text.text += (content + "\n");
        }
    }
    public static void ConsoleClearLog(string content, Text text)
    {
        if (LogControl())
        {
            // Replaces the whole Text with this one line, dropping earlier output.
            text.text = content + "\n";
        }
    }

 
}
