using System;
using System.Collections.Generic;

namespace renrorel.DbStructure
{
    /// <summary>
    /// The kinds of logs, stored as int in the event logs settings.
    /// </summary>
    public enum LogType
    {
        None = -1,
        WindowsEvents = 0,
        Syslog = 1,
        W3CELFF = 2,
        SqlServerAudit = 3,
        CustomTextLog = 4,
        SNMPTraps = 5,
        OracleAudit = 6,
        VistaEventLogs = 7,
        OtherLogs = 8,
        // the spellings the report program uses
        LogTypeBasic = WindowsEvents,
        LogTypeSnmp = SNMPTraps
    }

    /// <summary>
    /// One monitored log and the table its events go to; also a node of the logs tree.
    /// </summary>
    public class LogTableInfo
    {
        private Dictionary<string, LogTableInfo> m_children = new Dictionary<string, LogTableInfo>();
        private string m_treeName;

        public Guid Id { get; set; }
        public LogType Type { get; set; }
        public int Index { get; set; }
        public string LogName { get; set; }
        public string TableName { get; set; }
        public string DisplayString { get; set; }
        public string DisplayStringId { get; set; }

        /// <summary>
        /// The path of the log in the logs tree ('\' between levels); the log name unless set.
        /// </summary>
        public string TreeName
        {
            get { return m_treeName ?? LogName; }
            set { m_treeName = value; }
        }

        public Dictionary<string, LogTableInfo> Children
        {
            get { return m_children; }
            set { m_children = value; }
        }

        public void AddChild(LogTableInfo child)
        {
            m_children[child.TreeName] = child;
        }
    }
}
