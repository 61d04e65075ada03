using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Linq;
using System.Threading;
using renrorel;
using renrorel.ComputersSettings;
using renrorel.SQLServerAudit;
using Xunit;

namespace Tests.Renrorel
{
    public class ComputersTests
    {
        private static string Unique(string name)
        {
            return name + " " + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        private static string RandomIp()
        {
            byte[] b = Guid.NewGuid().ToByteArray();
            return "10." + b[0] + "." + b[1] + "." + (b[2] % 250 + 1);
        }

        [Fact]
        public void GroupsAndComputersAreStoredFoundRenamedAndDeleted()
        {
            ComputersManager mgr = new ComputersManager();
            ComputerGroupInfo servers = new ComputerGroupInfo { Name = Unique("Servers"), Enabled = true, IsServer = true, SNMPTrapsDecodePassword = "trap secret" };
            ComputerGroupInfo desks = new ComputerGroupInfo { Name = Unique("Desks"), Enabled = true };
            mgr.AddGroup(servers);
            mgr.AddGroup(desks);
            ComputerInfo web = new ComputerInfo { Name = Unique("web"), GroupId = servers.Id, Enabled = true, InheritIsServer = true, Description = "front" };
            ComputerInfo desk = new ComputerInfo { Name = Unique("desk"), GroupId = desks.Id, Enabled = true };
            mgr.AddComputer(web);
            mgr.AddComputer(desk);
            try
            {
                ComputerGroupInfo found = mgr.GetGroupByName(servers.Name);
                Assert.Equal(servers.Id, found.Id);
                Assert.True(found.IsServer);
                Assert.Equal("trap secret", found.SNMPTrapsDecodePassword);
                Assert.Equal(new[] { web.Name }, mgr.GetComputers(servers.Id).Select(c => c.Name));
                List<ComputerInfo> all = mgr.GetAllComputers();
                Assert.Contains(all, c => c.Id == desk.Id && c.GroupId == desks.Id);
                Assert.Equal(all.Select(c => c.Name).OrderBy(n => n, StringComparer.CurrentCulture), all.Select(c => c.Name));
                Assert.Equal("front", mgr.GetComputerByName(web.Name.ToUpperInvariant()).Description);

                desks.Name = Unique("Laptops");
                mgr.UpdateGroup(desks);
                desk.Name = Unique("laptop");
                desk.Description = "moved";
                mgr.UpdateComputer(desk);
                Assert.Null(mgr.GetGroupByName(desks.Name.Replace("Laptops", "Desks")));
                Assert.Equal(desks.Id, mgr.GetGroupByName(desks.Name).Id);
                ComputerInfo renamed = Assert.Single(mgr.GetComputers(desks.Id));
                Assert.Equal(desk.Id, renamed.Id);
                Assert.Equal("moved", renamed.Description);

                mgr.DeleteComputer(web.Id);
                Assert.Null(mgr.GetComputerById(web.Id));
                Assert.Empty(mgr.GetComputers(servers.Id));
            }
            finally
            {
                mgr.DeleteGroup(servers.Id);
                mgr.DeleteGroup(desks.Id);
            }
            Assert.Null(mgr.GetGroup(servers.Id));
            Assert.Null(mgr.GetComputerById(desk.Id));
        }

        [Fact]
        public void SyslogSettingsComeFromTheComputerOrItsGroupAndNamesFromTheirAddresses()
        {
            ComputersManager mgr = new ComputersManager();
            ComputerGroupInfo group = new ComputerGroupInfo { Name = Unique("Syslog"), Enabled = true, SyslogProcessEvents = true, SyslogDecodeMBCS = true, SyslogCodePage = 932, SyslogParseSchema = 2 };
            mgr.AddGroup(group);
            string inheriting = RandomIp(), own = RandomIp();
            mgr.AddComputer(new ComputerInfo { Name = inheriting, GroupId = group.Id, Enabled = true, SyslogInheritSettings = true });
            mgr.AddComputer(new ComputerInfo { Name = own, GroupId = group.Id, Enabled = true, SyslogProcessEvents = false, SyslogCodePage = 1251, SyslogParseSchema = 3 });
            try
            {
                Assert.Null(ComputersManager.GetComputerName("127.0.0.1"));
                mgr.AddComputer(new ComputerInfo { Name = "localhost", GroupId = group.Id, Enabled = true, SyslogInheritSettings = true });
                Assert.True(ComputersManager.DecodeMBCS(inheriting));
                Assert.Equal(932, ComputersManager.ComputerCodepage(inheriting));
                Assert.Equal(2, ComputersManager.GetSyslogParseSchema(inheriting));
                Assert.False(ComputersManager.DecodeMBCS(own));
                Assert.Equal(1251, ComputersManager.ComputerCodepage(own));
                Assert.Equal(3, ComputersManager.GetSyslogParseSchema(own));
                Assert.Equal(-1, ComputersManager.ComputerCodepage(RandomIp()));

                Assert.True(ComputersManager.IsIp(own));
                Assert.False(ComputersManager.IsIp("localhost"));
                Assert.Equal("localhost", ComputersManager.GetComputerName("127.0.0.1"));

                List<string> white = new List<string>(), black = new List<string>();
                ComputersManager.GetBlackWhiteListForSyslog(ref white, ref black);
                Assert.Contains(inheriting, white);
                Assert.Contains("127.0.0.1", white);
                Assert.Contains(own, black);
                Assert.DoesNotContain(own, white);
            }
            finally
            {
                mgr.DeleteGroup(group.Id);
            }
        }

        [Fact]
        public void SyncFileAddsNoComputerBeyondTheEvaluationLicenceAndRemovesTheUnlistedOnes()
        {
            ComputersManager mgr = new ComputersManager();
            ComputerGroupInfo group = new ComputerGroupInfo { Name = Unique("Synced"), Enabled = true, DomainName = "example.test" };
            mgr.AddGroup(group);
            ComputerInfo kept = new ComputerInfo { Name = Unique("kept"), GroupId = group.Id, Enabled = true };
            ComputerInfo dropped = new ComputerInfo { Name = Unique("dropped"), GroupId = group.Id, Enabled = true };
            mgr.AddComputer(kept);
            mgr.AddComputer(dropped);
            string syncFile = mgr.GetGroup(group.Id).SyncFileName;
            string newName = Unique("new computer");
            File.WriteAllLines(syncFile, new[] { kept.Name + ";1", dropped.Name + ";0" });
            // the watcher syncs on a thread of its own, holding the settings mutex: the group is read under it too, as a
            // read while the sync deletes a computer would make that computer again, empty
            Func<List<ComputerInfo>> computers = () =>
            {
                ConfigMgr.CfgMutex.WaitOne();
                try { return mgr.GetComputers(group.Id); }
                finally { ConfigMgr.CfgMutex.Release(); }
            };
            try
            {
                ComputerSync.StartWatch();
                Assert.Equal(2, computers().Count);

                // rewritten in place by one write of a text longer than the old one, so that the watcher never reads it
                // empty, cut or ending in the old text
                using (FileStream file = new FileStream(syncFile, FileMode.Open, FileAccess.Write))
                {
                    byte[] text = Encoding.UTF8.GetBytes(kept.Name + ";1\n" + newName + ";0\n");
                    file.Write(text, 0, text.Length);
                    file.SetLength(text.Length);
                }
                for (int i = 0; i < 40 && computers().Count > 1; i++)
                    Thread.Sleep(250);

                Assert.Equal(new[] { kept.Name }, computers().Select(c => c.Name));
                Assert.Contains(group.Name + "," + dropped.Name + ",computer deleted", File.ReadAllText(ComputerSync.LAST_SYNC_LOG_NAME));
            }
            finally
            {
                ComputerSync.StopWatch();
                File.Delete(syncFile);
                mgr.DeleteGroup(group.Id);
            }
        }

        [Fact]
        public void ComputerTypesCountServersWorkstationsAndAuditedSqlServersOnce()
        {
            int servers = ComputerTypes.ServersCount, computers = ComputerTypes.ComputersCount;
            ComputersManager mgr = new ComputersManager();
            ComputerGroupInfo serverGroup = new ComputerGroupInfo { Name = Unique("Counted servers"), Enabled = true, IsServer = true };
            ComputerGroupInfo deskGroup = new ComputerGroupInfo { Name = Unique("Counted desks"), Enabled = true };
            mgr.AddGroup(serverGroup);
            mgr.AddGroup(deskGroup);
            string sqlHost = Unique("sqlhost").Replace(" ", "");
            mgr.AddComputer(new ComputerInfo { Name = Unique("srv"), GroupId = serverGroup.Id, InheritIsServer = true });
            mgr.AddComputer(new ComputerInfo { Name = Unique("pc"), GroupId = deskGroup.Id, InheritIsServer = true });
            mgr.AddComputer(new ComputerInfo { Name = sqlHost, GroupId = deskGroup.Id });
            SQLServerAuditSettings sql = SQLServerAuditSettingsMgr.LoadSettings();
            SQLGroupInfo sqlGroup = new SQLGroupInfo { Name = Unique("Counted SQL") };
            sqlGroup.Servers.Add(new SQLServerInfo { Name = sqlHost + "\\first" });
            sqlGroup.Servers.Add(new SQLServerInfo { Name = sqlHost.ToUpperInvariant() + "\\second" });
            sql.Groups.Add(sqlGroup);
            SQLServerAuditSettingsMgr.SaveSettings(sql);
            try
            {
                Assert.Equal(servers + 2, ComputerTypes.ServersCount);
                Assert.Equal(computers + 3, ComputerTypes.ComputersCount);
                Assert.Equal(computers + 3 - servers - 2, ComputerTypes.WorkstationsCount);
            }
            finally
            {
                sql.Groups.Remove(sqlGroup);
                SQLServerAuditSettingsMgr.SaveSettings(sql);
                mgr.DeleteGroup(serverGroup.Id);
                mgr.DeleteGroup(deskGroup.Id);
            }
        }
    }
}
