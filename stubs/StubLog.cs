// Helper of the stand-ins (no outside code): writes their errors to the program's log, renrorel's LANDETROLog, reached by
// reflection since this library can't reference renrorel; without it they go to the trace listeners.
using System;
using System.Diagnostics;

static class StubLog
{
    public static void Error(string format, params object[] args)
    {
        Type log = Type.GetType("LANDETROLog, renrorel");
        if (log != null)
            log.GetMethod("LogError").Invoke(null, new object[] { format, args });
        else
            Trace.TraceError(format, args);
    }
}
