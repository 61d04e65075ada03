/*
 * The monitoring library's log: it writes through the program's log, LANDETROLog.
 */
using System;

namespace landetro.NSM
{
    public static class NSMLog
    {
        public static void LogInfo(string format, params object[] args)
        {
            LANDETROLog.LogInfo(format, args);
        }

        public static void LogWarning(string format, params object[] args)
        {
            LANDETROLog.LogWarning(format, args);
        }

        public static void LogError(string format, params object[] args)
        {
            LANDETROLog.LogError(format, args);
        }

        public static void LogException(Exception ex)
        {
            LANDETROLog.LogException(ex);
        }
    }
}
