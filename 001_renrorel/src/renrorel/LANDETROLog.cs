using System;
using System.IO;
using System.Threading;

/// <summary>
/// Kind of a log entry written through LANDETROLog.LogEntry.
/// </summary>
public enum LANDETROLogType
{
    Error,
    Debug,
    Info,
    Information
}

/// <summary>
/// The program's log: every part writes through it to one file per process under the Data folder's debug folder.
/// </summary>
public static class LANDETROLog
{
    private static readonly object s_lock = new object();
    private static string s_logFile;

    public static void LogInfo(string format, params object[] args)
    {
        LogEntry(LANDETROLogType.Info, format, args);
    }

    public static void LogWarning(string format, params object[] args)
    {
        Write("WARNING", format, args);
    }

    public static void LogError(string format, params object[] args)
    {
        LogEntry(LANDETROLogType.Error, format, args);
    }

    public static void LogException(Exception ex)
    {
        Write("ERROR", "{0}", ex);
    }

    public static void LogExceptionAsWarning(Exception ex)
    {
        Write("WARNING", "{0}", ex);
    }

    public static void LogExceptionEx(string message, Exception ex)
    {
        Write("ERROR", "{0}{1}", message, ex);
    }

    public static void LogEntry(LANDETROLogType type, string format, params object[] args)
    {
        Write(type.ToString().ToUpperInvariant(), format, args);
    }

    private static void Write(string kind, string format, params object[] args)
    {
        string text = (args == null || args.Length == 0) ? format : string.Format(format, args);
        string line = string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2} {3}", DateTime.Now, Thread.CurrentThread.ManagedThreadId, kind, text);
        lock (s_lock)
        {
            try
            {
                if (s_logFile == null)
                {
                    Directory.CreateDirectory(renrorel.Config.DebugFolder);
                    string module = Path.GetFileNameWithoutExtension(AppDomain.CurrentDomain.FriendlyName);
                    s_logFile = Path.Combine(renrorel.Config.DebugFolder, module + ".log");
                }
                File.AppendAllText(s_logFile, line + Environment.NewLine);
            }
            catch (Exception)
            {
                // The log must never stop the caller.
            }
        }
    }
}
