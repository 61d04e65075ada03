// Stand-in for the outside service's rule engine (Logic.LogicProcessor). The engine ran each new event through the
// processing rules before storing it; this one stores the rows in their table (the events table of the main database,
// where DLibAPI.MainDBaseGetRow made them) at once, on the caller's thread, so the caller may reuse its list. The syslog
// black and white lists come from renrorel's ComputersManager.GetBlackWhiteListForSyslog, reached by reflection.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using DLibCommon.Row;

namespace Logic
{
    public static class LogicProcessor
    {
        /// <summary>Stores the rows; false when they could not be stored.</summary>
        public static bool ProcessEventsAsync(List<DRow> rows)
        {
            try
            {
                foreach (IGrouping<DLib.v2.DTable, DRow> table in rows.Where(r => r != null).GroupBy(r => r.Table))
                    table.Key.Insert(table);
                return true;
            }
            catch (Exception ex)
            {
                Trace.TraceError("LogicProcessor: the events could not be stored: {0}", ex);
                return false;
            }
        }

        /// <summary>
        /// False when the sender (an address, or a name) is on the black list only: it belongs to a computer whose syslog
        /// messages are not processed (its group or itself disabled, or syslog processing off). True for a sender on the
        /// white list and for the others, unknown senders included.
        /// </summary>
        public static bool TestWhiteBlackListForSyslog(string computer)
        {
            Type manager = Type.GetType("renrorel.ComputersSettings.ComputersManager, renrorel");
            if (manager == null || string.IsNullOrEmpty(computer))
                return true;
            object[] lists = { new List<string>(), new List<string>() };
            try
            {
                manager.GetMethod("GetBlackWhiteListForSyslog", BindingFlags.Public | BindingFlags.Static).Invoke(null, lists);
            }
            catch (TargetInvocationException ex)
            {
                Trace.TraceError("LogicProcessor: the syslog lists could not be read: {0}", ex.InnerException);
                return true;
            }
            Func<string, bool> isSender = c => string.Equals(c, computer, StringComparison.OrdinalIgnoreCase);
            return ((List<string>)lists[0]).Any(isSender) || !((List<string>)lists[1]).Any(isSender);
        }
    }
}
