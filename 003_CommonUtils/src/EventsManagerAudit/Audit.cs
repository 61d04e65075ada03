/*
 * The audit trail of the configuration: each entry is stored as an event of the "Audit" log in
 * the events table of the main database, beside the events it collects, so the events browser and
 * the reports show who changed what.
 */
using System;
using System.Collections.Generic;
using DLib.v2;
using DLibCommon.Row;

namespace EventsManagerAudit
{
    public static class Audit
    {
        /// <summary>
        /// Stores an informational audit entry with the given event id and text. A failure is
        /// logged and does not stop the caller.
        /// </summary>
        public static void LogInfoDB(int eventId, string message)
        {
            try
            {
                DateTime now = DateTime.Now;
                DRow row = DLibAPI.MainDBaseGetRow("events");
                row.SetValue("monitored machine", Environment.MachineName);
                row.SetValue("log name", "Audit");
                row.SetValue("event id", eventId);
                row.SetValue("date", now);
                row.SetValue("time", now);
                row.SetValue("message", message);
                if (!Logic.LogicProcessor.ProcessEventsAsync(new List<DRow> { row }))
                    LANDETROLog.LogError("Audit entry not stored: {0}", message);
            }
            catch (Exception ex)
            {
                LANDETROLog.LogExceptionEx("Audit entry not stored: " + message, ex);
            }
        }
    }
}
