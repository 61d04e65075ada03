using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using DLib.v2;
using DLibCommon.Row;
using landetro.NSM;
using landetro.NSM.CustomProperties;
using landetro.NSM.Properties;
using monitorop;
using renrorel;
using renrorel.ComputersSettings;
using Xunit;

namespace Tests.LandetroNSM
{
    /// <summary>
    /// Checks run as the monitoring service runs them: from the check tree in the Data folder, on a computer of the
    /// settings store, and their results published as events rows, monitor notifications and dashboard counts.
    /// </summary>
    public class ScheduledCheckTests
    {
        [Fact]
        public void SchedulerRunsTheChecksOfTheTreeAndPublishesTheirResults()
        {
            DateTime start = DateTime.Now;
            using (var peer = new LinePeer(null, line => null))
            using (var computer = new MonitoredComputer())
            {
                TCPIP_AllProperties open = TcpCheck("Open port " + Guid.NewGuid(), peer.Port);
                TCPIP_AllProperties closed = TcpCheck("Closed port " + Guid.NewGuid(), TestOutcome.ClosedPort());
                SaveTree(computer.Id, ScheduleEvery.Minutes, open, closed);

                Assert.True(RunScheduler(() => EventRows(open).Count > 0 && EventRows(closed).Count > 0), "no events rows");

                DRow passed = EventRows(open).First();
                Assert.Equal("127.0.0.1", passed.GetValue("monitored machine"));
                Assert.Equal(open.GeneralPropeties.Name, passed.GetValue("check name"));
                Assert.Equal("TCP/IP", passed.GetValue("check type"));
                Assert.Equal(new byte[] { 1 }, passed.GetValue("check status"));
                Assert.Equal("connected", Text(passed, "check message"));
                Assert.Equal((long)Severity.Informational, Convert.ToInt64(passed.GetValue("severity")));
                DRow failed = EventRows(closed).First();
                Assert.Equal(new byte[] { 0 }, failed.GetValue("check status"));
                Assert.Contains("refused", Text(failed, "check message"), StringComparison.OrdinalIgnoreCase);
                Assert.Equal((long)Severity.Critical, Convert.ToInt64(failed.GetValue("severity")));

                // only the failed run is a notification
                List<MonitorData.Message> notifications = new XMLStatisticsWriter(false).GetMessagesByDate(DateTime.Now)
                    .Where(m => m.Source == MonitorData.MessageSource.NSM_CHECKS && m.Machine == "127.0.0.1" && m.TimeStamp >= start.AddSeconds(-1)).ToList();
                MonitorData.Message notification = Assert.Single(notifications);
                Assert.Equal(MonitorData.MessageType.Error, notification.Type);
                Assert.Contains("refused", notification.MessageText, StringComparison.OrdinalIgnoreCase);

                // the dashboard collector writes its counts every 15 seconds
                DataRow[] counts = null;
                Assert.True(SpinWait.SpinUntil(() => (counts = CacheRows(open, closed)).Length == 2, 20000), "no dashboard counts");
                DataRow openCount = counts.Single(r => (Guid)r["CheckId"] == open.Id);
                Assert.Equal(1, Convert.ToInt32(openCount["SucceedCount"]));
                Assert.Equal(0, Convert.ToInt32(openCount["FailedCount"]));
                DataRow closedCount = counts.Single(r => (Guid)r["CheckId"] == closed.Id);
                Assert.Equal(0, Convert.ToInt32(closedCount["SucceedCount"]));
                Assert.Equal(1, Convert.ToInt32(closedCount["FailedCount"]));
                Assert.Equal("127.0.0.1", closedCount["ComputerName"]);
                Assert.Equal(DateTime.Today.AddHours(12), (DateTime)closedCount["Event_Date"]);
            }
        }

        [Fact]
        public void CheckOnASilentPeerTimesOutAndTheSchedulerGoesOn()
        {
            // under Mono the worker's Receive waits for good unless the README's MONO_THREADS_SUSPEND=coop is set
            using (var silent = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            using (var peer = new LinePeer(null, line => null))
            using (var computer = new MonitoredComputer())
            {
                var snmp = new SNMP_AllProperties();
                snmp.GeneralPropeties.Name = "Silent agent " + Guid.NewGuid();
                snmp.CustomProperties.Port = ((IPEndPoint)silent.Client.LocalEndPoint).Port;
                snmp.CustomProperties.TimeoutMs = 1000;
                snmp.CustomProperties.CommunityString = "public";
                snmp.CustomProperties.ObjectID = "1.3.6.1.2.1.1.5.0";
                TCPIP_AllProperties open = TcpCheck("Open port " + Guid.NewGuid(), peer.Port);
                SaveTree(computer.Id, ScheduleEvery.Seconds, open, snmp);

                // the open port's check runs again 5 s after its first run
                Assert.True(RunScheduler(() => EventRows(snmp).Count > 0 && EventRows(open).Count > 1), "the scheduler stopped");
                Assert.Equal(new byte[] { 0 }, EventRows(snmp).First().GetValue("check status"));
            }
        }

        [Fact]
        public void LinuxCheckLogsOnWithTheSshKeyOfTheStoredComputer()
        {
            string user = Environment.GetEnvironmentVariable("NSM_SSH_USER");
            string key = Environment.GetEnvironmentVariable("NSM_SSH_PASSPHRASE_KEY");
            string passphrase = Environment.GetEnvironmentVariable("NSM_SSH_PASSPHRASE");
            Assert.False(string.IsNullOrEmpty(user) || !File.Exists(key) || string.IsNullOrEmpty(passphrase),
                "NSM_SSH_USER, NSM_SSH_PASSPHRASE_KEY and NSM_SSH_PASSPHRASE must name the test user of the sshd on 127.0.0.1, its private key file as ssh-keygen writes it with a passphrase, and that passphrase");
            using (var computer = new MonitoredComputer(user, key, passphrase))
            {
                var check = new LinuxFileExistence_AllProperties();
                check.GeneralPropeties.Name = "Passwd " + Guid.NewGuid();
                check.CustomProperties.FileName = "/etc/passwd";
                SaveTree(computer.Id, ScheduleEvery.Minutes, check);

                Assert.True(RunScheduler(() => EventRows(check).Count > 0), "no events row");
                DRow row = EventRows(check).Single();
                Assert.True(new byte[] { 1 }.SequenceEqual((byte[])row.GetValue("check status")), Text(row, "check message"));
            }
        }

        [Fact]
        public void CheckOnAComputerThatIsNoLongerListedEndsWithComputerNotFound()
        {
            TCPIP_AllProperties check = TcpCheck("Removed computer " + Guid.NewGuid(), 80);
            var folder = new FolderAllProperties();
            folder.AddChildren(check);
            var root = new PropertiesRoot();
            root.AddChildren(folder);
            Directory.CreateDirectory(PropertiesRoot.DATA_PATH);
            root.Save();

            Guid removed = Guid.NewGuid();
            check.CreateCheck(removed).Run();

            Assert.True(SpinWait.SpinUntil(() => EventRows(check).Count > 0, 10000), "no events row");
            Assert.Equal("Computer not found " + removed, Text(EventRows(check).Single(), "check message"));
            Assert.Equal("Computer not found (id: " + removed + ")", EventRows(check).Single().GetValue("monitored machine"));
        }

        [Fact]
        public void CheckThatFailsOnlyAfterThreeRunsStopsAtItsFirstSuccess()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                using (var computer = new MonitoredComputer())
                {
                    TCPIP_AllProperties check = TcpCheck("Fail after three " + Guid.NewGuid(), ((IPEndPoint)listener.LocalEndpoint).Port);
                    check.GeneralPropeties.FailAfter = 3;
                    SaveTree(computer.Id, ScheduleEvery.Minutes, check);

                    check.CreateCheck(computer.Id).Run();

                    Assert.True(SpinWait.SpinUntil(() => EventRows(check).Count > 0, 10000), "no events row");
                    int connections = 0;
                    for (; listener.Pending(); connections++)
                        listener.AcceptTcpClient().Close();
                    Assert.Equal(1, connections);
                }
            }
            finally
            {
                listener.Stop();
            }
        }

        static TCPIP_AllProperties TcpCheck(string name, int port)
        {
            var check = new TCPIP_AllProperties();
            check.GeneralPropeties.Name = name;
            check.CustomProperties.Port = port;
            check.CustomProperties.TimeoutMs = 3000;
            return check;
        }

        /// <summary>Saves as the check tree a folder that runs the checks on the computer every 5 of the unit.</summary>
        static void SaveTree(Guid computerId, ScheduleEvery every, params AllProperties[] checks)
        {
            var folder = new FolderAllProperties();
            folder.TargetComputers.InheritFromParent = false;
            folder.TargetComputers.SelectedList.Add(computerId);
            folder.ScheduleScaning.InheritFromParent = false;
            folder.ScheduleScaning.ScheduleEvery = every;
            foreach (AllProperties check in checks)
                folder.AddChildren(check);
            var root = new PropertiesRoot();
            root.AddChildren(folder);
            Directory.CreateDirectory(PropertiesRoot.DATA_PATH);
            root.Save();
        }

        static bool RunScheduler(Func<bool> until)
        {
            CheckScheduler.Instance.Start();
            try
            {
                return SpinWait.SpinUntil(until, 20000);
            }
            finally
            {
                CheckScheduler.Instance.Stop();
            }
        }

        static List<DRow> EventRows(AllProperties check)
        {
            return DLibAPI.GetMainDBase().GetTable("events").Select("[check id] = @id", new Dictionary<string, object> { { "id", check.Id.ToString() } });
        }

        static string Text(DRow row, string column)
        {
            return Encoding.UTF8.GetString((byte[])row.GetValue(column));
        }

        static DataRow[] CacheRows(params TCPIP_AllProperties[] checks)
        {
            var table = new DataTable();
            using (var connection = new SqlCeConnection(Config.DashboardCacheNSMConnectionString))
            {
                connection.Open();
                using (var adapter = new SqlCeDataAdapter("select * from cache_nsm", connection))
                    adapter.Fill(table);
            }
            return table.Rows.Cast<DataRow>().Where(r => checks.Any(c => (Guid)r["CheckId"] == c.Id)).ToArray();
        }

        /// <summary>The computer 127.0.0.1 in a monitored group of its own in the settings store, while the test runs.</summary>
        sealed class MonitoredComputer : IDisposable
        {
            readonly ComputersManager computers = new ComputersManager();
            readonly ComputerGroupInfo group = new ComputerGroupInfo { Name = "Monitored " + Guid.NewGuid(), Enabled = true };
            readonly ComputerInfo computer;

            public MonitoredComputer(string sshUser = null, string sshKey = null, string sshKeyPassphrase = null)
            {
                computers.AddGroup(group);
                computer = new ComputerInfo { Name = "127.0.0.1", GroupId = group.Id, Enabled = true, SSHUserName = sshUser, PrivateKey = sshKey, KeyPassphrase = sshKeyPassphrase };
                computers.AddComputer(computer);
            }

            public Guid Id
            {
                get { return computer.Id; }
            }

            public void Dispose()
            {
                computers.DeleteComputer(computer.Id);
                computers.DeleteGroup(group.Id);
            }
        }
    }
}
