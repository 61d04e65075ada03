// Stand-in for the outside monitor library (monitorop): the notifications that the program's parts send to the monitor
// (Message) and the statistics that the monitoring service keeps of what it scanned on each machine (MachineStats).
// XMLStatisticsWriter keeps both as XML files under <Data>/Monitor.
using System;

namespace monitorop
{
    public class MonitorData
    {
        public enum MessageSource
        {
            Collectors,
            Syslog,
            NSM_CHECKS
        }

        public enum MessageType
        {
            Informational,
            Error,
            Error_Report
        }

        public class Message
        {
            public DateTime TimeStamp { get; set; }
            public MessageType Type { get; set; }
            public string Machine { get; set; }
            public MessageSource Source { get; set; }
            public string JobId { get; set; }
            public string LogName { get; set; }
            public string MessageText { get; set; }
        }

        /// <summary>What was scanned in one log of one machine; LogName is the log kind (windows logs by their name).</summary>
        public class MachineStats
        {
            public string Machine { get; set; }
            public string LogName { get; set; }
            public int ScannedMessages { get; set; }
            public DateTime TimeStamp { get; set; }
        }
    }
}
