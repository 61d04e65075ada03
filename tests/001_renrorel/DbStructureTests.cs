using System;
using System.Collections.Generic;
using renrorel.DbStructure;
using Xunit;

namespace Tests.Renrorel
{
    public class DbStructureTests
    {
        [Fact]
        public void LogsTreeHoldsTheShippedWindowsAndServicesLogs()
        {
            LogTableInfo tree = DbStructureInfo.GetLogsTree();

            Dictionary<string, LogTableInfo> windows = tree.Children["Windows Logs"].Children;
            foreach (string log in new[] { "Application", "Security", "System", "Directory Service", "DNS Server", "File Replication Service" })
                Assert.Equal(log, windows[log].DisplayString);
            Assert.Equal("system_events", windows["System"].TableName);

            Dictionary<string, LogTableInfo> services = tree.Children["Applications and Services Logs"].Children;
            Assert.Equal(LogType.VistaEventLogs, services["Hardware Events"].Type);
            Assert.Equal("Operational", services["Microsoft"].Children["Microsoft\\Windows\\PowerShell\\Operational"].DisplayString);
            Assert.Equal("SNMP Traps", Assert.Single(DbStructureInfo.GetLogTablesInfo(LogType.LogTypeSnmp)).LogName);
        }

        [Fact]
        public void AddedLogTableIsFoundByNameAndTypeUntilDeleted()
        {
            string table = "text_" + Guid.NewGuid().ToString("N");
            LogTableInfo info = new LogTableInfo();
            info.Type = LogType.CustomTextLog;
            info.LogName = table + " log";
            info.TableName = table;
            DbStructureInfo.AddLogTableInfo(info);
            info.Index = 3;
            DbStructureInfo.UpdateLogTableInfo(info);

            Assert.Equal(3, DbStructureInfo.GetLogTableInfoByName(table).Index);
            Assert.Equal(LogType.CustomTextLog, DbStructureInfo.GetLogTypeFromTableName(table));
            Assert.True(DbStructureInfo.GetWindowsLogTree().ContainsKey(table + " log"));
            info.LogName = "IDS_LOG_" + table;
            DbStructureInfo.UpdateLogTableInfo(info);
            Assert.Equal(table, DbStructureInfo.GetLogNameFromId(info.Id));

            DbStructureInfo.DeleteLogTableInfo(info);
            Assert.Null(DbStructureInfo.GetLogTableInfoById(info.Id));
            Assert.Equal(LogType.None, DbStructureInfo.GetLogTypeFromTableName(table));
        }

        [Fact]
        public void SchemaTablesHaveTheirColumnsWithDisplayNames()
        {
            TableDefinition syslog = DbStructureInfo.GetTableDefinition(LogType.Syslog);
            ColumnDefinition facility = syslog.ColumnsNameHash["facility"] as ColumnDefinition;
            Assert.Equal("Facility", facility.DisplayName);
            Assert.True(((ColumnDefinition)syslog.Columns[0]).IsPrimaryKey);
            Assert.Equal("Monitored machine", ((ColumnDefinition)DbStructureInfo.GetTableDefinition("events").ColumnsNameHash["monitored_x0020_machine"]).DisplayName);
            Assert.Contains("message", DbStructureInfo.TextColumns);

            Assert.Equal("Community", DbStructureInfo.GetStringForColumn(LogType.SNMPTraps, "Community"));
            Assert.Equal("Client IP", DbStructureInfo.GetStringForColumn(LogType.W3CELFF, "c-ip"));
        }
    }
}
