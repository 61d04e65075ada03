using System;
using System.Collections.Generic;
using System.Linq;
using NSESMSettings.NSEventSources.NSSQLServerGroups;
using renrorel.SQLServerAudit;
using Xunit;

namespace Tests.Renrorel
{
    public class SqlAuditTests
    {
        [Fact]
        public void SqlServerAndOracleGroupsAreSavedWithEncryptedCredentialsAndLoadedBack()
        {
            string sqlName = "SQL audit " + Guid.NewGuid().ToString("N"), oracleName = "Oracle audit " + Guid.NewGuid().ToString("N");
            DateTime before = SQLServerAuditSettingsMgr.GetLastModTime();
            SQLServerAuditSettings settings = SQLServerAuditSettingsMgr.LoadSettings();
            SQLGroupInfo sql = new SQLGroupInfo { Name = sqlName, Enabled = true, SqlServerType = SQLServerType.SQLServer, SqlServerAuth = true, Username = "auditor", Password = "pw1", ScanIntervalInMinutes = 15 };
            string host = "db" + Guid.NewGuid().ToString("N");
            SQLServerInfo server = new SQLServerInfo { Name = host + "\\sales", Enabled = true, InheritCredentials = true };
            server.Databases.Add(new SQLDatabaseInfo { Name = "orders", ScanEnabled = true });
            sql.Servers.Add(server);
            SQLGroupInfo oracle = new SQLGroupInfo { Name = oracleName, SqlServerType = SQLServerType.OracleServer };
            oracle.Servers.Add(new SQLServerInfo { Name = "ora" + host, Port = 1521, IsSID = true, OracleSIDorServiceName = "ORCL", UserName = "system", Password = "pw2" });
            settings.Groups.Add(sql);
            settings.Groups.Add(oracle);
            SQLServerAuditSettingsMgr.SaveSettings(settings);
            try
            {
                Assert.NotEqual("pw1", new C_SQLServerGroupInfo(sqlName).InternalPassword);
                Assert.True(SQLServerAuditSettingsMgr.GetLastModTime() > before);

                SQLServerAuditSettings loaded = SQLServerAuditSettingsMgr.LoadSettings();
                SQLGroupInfo sqlBack = loaded.LookupGroupByName(sqlName.ToUpperInvariant());
                Assert.Equal("auditor", sqlBack.Username);
                Assert.Equal("pw1", sqlBack.Password);
                Assert.Equal(15, sqlBack.ScanIntervalInMinutes);
                SQLServerInfo serverBack = Assert.Single(sqlBack.Servers);
                Assert.Equal("orders", Assert.Single(serverBack.Databases).Name);
                Assert.Same(serverBack, loaded.LookupServerStartingWith(host.ToUpperInvariant()));

                SQLServerInfo oracleBack = loaded.LookupGroupByServerName("ora" + host).Servers[0];
                Assert.Equal(SQLServerType.OracleServer, loaded.LookupGroupByName(oracleName).SqlServerType);
                Assert.Equal(1521, oracleBack.Port);
                Assert.True(oracleBack.IsSID);
                Assert.Equal("ORCL", oracleBack.OracleSIDorServiceName);
                Assert.Equal("system", oracleBack.UserName);
                Assert.Equal("pw2", oracleBack.Password);
            }
            finally
            {
                settings.Groups.Remove(sql);
                settings.Groups.Remove(oracle);
                SQLServerAuditSettingsMgr.SaveSettings(settings);
            }
            Assert.Null(SQLServerAuditSettingsMgr.LoadSettings().LookupGroupByName(sqlName));
        }

        [Fact]
        public void SaveThatFailsOnAGroupThrowsAndLeavesTheGroupsStoredBefore()
        {
            SQLServerAuditSettings settings = SQLServerAuditSettingsMgr.LoadSettings();
            SQLGroupInfo stored = new SQLGroupInfo { Name = "SQL audit " + Guid.NewGuid().ToString("N"), ScanIntervalInMinutes = 20 };
            settings.Groups.Add(stored);
            SQLServerAuditSettingsMgr.SaveSettings(settings);
            // a group, first in the list, with a server whose list of databases was left unset
            SQLGroupInfo failing = new SQLGroupInfo { Name = "SQL audit " + Guid.NewGuid().ToString("N"), ScanIntervalInMinutes = 30 };
            failing.Servers.Add(new SQLServerInfo { Name = "db" + Guid.NewGuid().ToString("N"), Databases = null });
            settings.Groups.Insert(0, failing);
            Assert.ThrowsAny<Exception>(() => SQLServerAuditSettingsMgr.SaveSettings(settings));
            SQLServerAuditSettings loaded = SQLServerAuditSettingsMgr.LoadSettings();
            Assert.Null(loaded.LookupGroupByName(failing.Name));
            Assert.Equal(20, loaded.LookupGroupByName(stored.Name).ScanIntervalInMinutes);

            settings.Groups.Remove(failing);
            settings.Groups.Remove(stored);
            SQLServerAuditSettingsMgr.SaveSettings(settings);
        }

        [Fact]
        public void GroupAndDatabaseNamesWithADotAreLoadedBack()
        {
            SQLServerAuditSettings settings = SQLServerAuditSettingsMgr.LoadSettings();
            SQLGroupInfo group = new SQLGroupInfo { Name = "SQL audit 2.0 " + Guid.NewGuid().ToString("N"), ScanIntervalInMinutes = 25 };
            SQLServerInfo server = new SQLServerInfo { Name = "db" + Guid.NewGuid().ToString("N") };
            server.Databases.Add(new SQLDatabaseInfo { Name = "sales.2024" });
            group.Servers.Add(server);
            settings.Groups.Add(group);
            SQLServerAuditSettingsMgr.SaveSettings(settings);
            SQLGroupInfo back = SQLServerAuditSettingsMgr.LoadSettings().LookupGroupByName(group.Name);
            settings.Groups.Remove(group);
            SQLServerAuditSettingsMgr.SaveSettings(settings);

            Assert.Equal(25, back.ScanIntervalInMinutes);
            Assert.Equal("sales.2024", Assert.Single(Assert.Single(back.Servers).Databases).Name);
        }

        [Fact]
        public void EventsInfoIsSavedAndLoaded()
        {
            List<SQLEventsInfo> categories = new List<SQLEventsInfo> { new SQLEventsInfo { SqlEventsCategory = "Security Audit" }, new SQLEventsInfo { SqlEventsCategory = "Errors and Warnings" } };
            SQLServerAuditInfoManager.SaveEventsInfo(categories);
            Assert.Equal(new[] { "Security Audit", "Errors and Warnings" }, SQLServerAuditInfoManager.LoadEventsInfo().Select(c => c.SqlEventsCategory));
        }
    }
}
