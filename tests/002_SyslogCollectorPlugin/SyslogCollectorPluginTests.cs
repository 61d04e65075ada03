using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using DLib.v2;
using DLibCommon.Row;
using monitorop;
using NSESMSettings.NSAdvancedSettings.NSSyslogSettings;
using renrorel.ComputersSettings;
using SelmInterface;
using Xunit;

namespace Tests.SyslogCollector
{
    /// <summary>
    /// The plug-in as its host drives it: Initialize, ProcessData("SyslogStartServer"), messages over loopback sockets
    /// from a sender address of the test's own, rows read back from the events table, ProcessData("SyslogStopServer").
    /// </summary>
    public class SyslogCollectorPluginTests
    {
        [Fact]
        public void StartedServerParsesUdpAndTcpMessagesIntoEventRowsAndStopClosesThePorts()
        {
            string sender = NewSenderAddress();
            ComputersManager computers = new ComputersManager();
            ComputerGroupInfo group = new ComputerGroupInfo { Name = "syslog test " + Guid.NewGuid().ToString("N"), Enabled = true, SyslogProcessEvents = true, SyslogParseSchema = 1 };
            computers.AddGroup(group);
            computers.AddComputer(new ComputerInfo { Name = sender, GroupId = group.Id, Enabled = true, SyslogInheritSettings = true });
            DateTime started = DateTime.Now;
            IPluginInterface plugin = StartServer();
            try
            {
                Send(SocketType.Dgram, sender, "<132>1 2026-03-01T10:00:00Z web01 sshd 4711 - - Accepted password for admin");
                Send(SocketType.Dgram, sender, "<38>Mar  1 10:00:01 web01 su[812]: session opened for root");
                // one TCP stream of lines longer than one 1024-byte read, a line without <PRI> and one over 1024 bytes
                StringBuilder stream = new StringBuilder("no priority on this line\n");
                for (int i = 0; i < 20; i++)
                {
                    if (i == 10)
                        stream.Append("<11>Mar  1 10:00:02 db01 dump[1]: ").Append('x', 1500).Append('\n');
                    stream.AppendFormat("<11>Mar  1 10:00:02 db01 cron[{0}]: job {0} of the nightly batch has failed to complete\n", 100 + i);
                }
                Send(SocketType.Stream, sender, stream.ToString());

                List<DRow> rows = WaitForRows(sender, 23);
                Assert.Equal(23, rows.Count);

                DRow udp = rows.Single(r => (string)r.GetValue("application") == "sshd");
                Assert.Equal(16, Convert.ToInt32(udp.GetValue("facility")));
                Assert.Equal(4, Convert.ToInt32(udp.GetValue("severity")));
                Assert.Equal("syslog#0", udp.GetValue("log name"));
                Assert.Equal("syslog", udp.GetValue("log format"));
                Assert.Equal("web01", udp.GetValue("syslog host"));
                Assert.Equal(4711, Convert.ToInt32(udp.GetValue("process id")));
                Assert.Equal("Accepted password for admin", udp.GetValue("message text"));

                DRow bsd = rows.Single(r => (string)r.GetValue("application") == "su");
                Assert.Equal(4, Convert.ToInt32(bsd.GetValue("facility")));
                Assert.Equal(6, Convert.ToInt32(bsd.GetValue("severity")));
                Assert.Equal("syslog#1", bsd.GetValue("log name"));
                Assert.Equal("Mar  1 10:00:01 web01 su[812]: session opened for root", bsd.GetValue("message"));

                List<DRow> tcp = rows.Where(r => (string)r.GetValue("application") == "cron").ToList();
                Assert.Equal(Enumerable.Range(100, 20), tcp.Select(r => Convert.ToInt32(r.GetValue("process id"))).OrderBy(p => p));
                Assert.All(tcp, r => Assert.Equal(3, Convert.ToInt32(r.GetValue("severity"))));
                Assert.All(tcp, r => Assert.EndsWith("has failed to complete", (string)r.GetValue("message text")));
                // the oversized line is cut at 1024 bytes, and the lines after it stay
                Assert.Equal(1024 - "<11>".Length, ((string)rows.Single(r => (string)r.GetValue("application") == "dump").GetValue("message")).Length);
            }
            finally
            {
                StopServer(plugin);
                computers.DeleteGroup(group.Id);
            }

            // both ports are free again
            new UdpClient(new IPEndPoint(IPAddress.Any, int.Parse(O_SyslogSettings.Port))).Close();
            TcpListener listener = new TcpListener(IPAddress.Any, O_SyslogSettings.TCPPort);
            listener.Start();
            listener.Stop();

            List<string> notes = new XMLStatisticsWriter(false).GetMessagesByDate(started)
                .Where(m => m.TimeStamp >= started.AddSeconds(-1)).Select(m => m.MessageText).ToList();
            Assert.Contains("Syslog server started.", notes);
            Assert.Contains("Syslog server stopped.", notes);
        }

        [Fact]
        public void MessageFromAComputerWithNoParseSchemaIsStoredUnparsed()
        {
            string sender = NewSenderAddress();
            IPluginInterface plugin = StartServer();
            try
            {
                Send(SocketType.Dgram, sender, "<13>Mar  1 10:00:03 web02 app[9]: sender not among the computers");

                DRow row = WaitForRows(sender, 1).Single();
                Assert.Equal("unparsed#0", row.GetValue("log name"));
                Assert.Equal("Mar  1 10:00:03 web02 app[9]: sender not among the computers", row.GetValue("message"));
                Assert.Equal(5, Convert.ToInt32(row.GetValue("severity")));
                Assert.Null(row.GetValue("application"));
            }
            finally
            {
                StopServer(plugin);
            }
        }

        [Fact]
        public void MessageFromAComputerThatDecodesItsCodePageKeepsItsCharacters()
        {
            string sender = NewSenderAddress();
            ComputersManager computers = new ComputersManager();
            ComputerGroupInfo group = new ComputerGroupInfo { Name = "syslog test " + Guid.NewGuid().ToString("N"), Enabled = true, SyslogProcessEvents = true, SyslogDecodeMBCS = true, SyslogCodePage = 932 };
            computers.AddGroup(group);
            computers.AddComputer(new ComputerInfo { Name = sender, GroupId = group.Id, Enabled = true, SyslogInheritSettings = true });
            IPluginInterface plugin = StartServer();
            try
            {
                Send(SocketType.Dgram, sender, "<13>Mar  1 10:00:05 web05 app[9]: ジョブ 1 失敗", Encoding.GetEncoding(932));
                Send(SocketType.Stream, sender, "<13>Mar  1 10:00:06 web05 app[9]: ジョブ 2 失敗\n", Encoding.GetEncoding(932));

                Assert.Equal(new[] { "Mar  1 10:00:05 web05 app[9]: ジョブ 1 失敗", "Mar  1 10:00:06 web05 app[9]: ジョブ 2 失敗" },
                    WaitForRows(sender, 2).Select(r => (string)r.GetValue("message")).OrderBy(m => m));
            }
            finally
            {
                StopServer(plugin);
                computers.DeleteGroup(group.Id);
            }
        }

        [Fact]
        public void MessageFromAComputerOnTheBlackListIsDiscarded()
        {
            string refused = NewSenderAddress(), accepted = NewSenderAddress();
            ComputersManager computers = new ComputersManager();
            ComputerGroupInfo group = new ComputerGroupInfo { Name = "syslog test " + Guid.NewGuid().ToString("N"), Enabled = true, SyslogProcessEvents = false };
            computers.AddGroup(group);
            computers.AddComputer(new ComputerInfo { Name = refused, GroupId = group.Id, Enabled = true, SyslogInheritSettings = true });
            IPluginInterface plugin = StartServer();
            try
            {
                Send(SocketType.Dgram, refused, "<13>Mar  1 10:00:04 web03 app[9]: syslog processing is off for this computer");
                Send(SocketType.Dgram, accepted, "<13>Mar  1 10:00:04 web04 app[9]: sent after the refused one");

                Assert.Single(WaitForRows(accepted, 1));
                Assert.Empty(WaitForRows(refused, 0));
            }
            finally
            {
                StopServer(plugin);
                computers.DeleteGroup(group.Id);
            }
        }

        /// <summary>Sets free UDP and TCP ports in the syslog settings and starts the server as the host does.</summary>
        static IPluginInterface StartServer()
        {
            UdpClient udp = new UdpClient(0);
            TcpListener tcp = new TcpListener(IPAddress.Loopback, 0);
            tcp.Start();
            O_SyslogSettings.Port = ((IPEndPoint)udp.Client.LocalEndPoint).Port.ToString();
            O_SyslogSettings.TCPPort = ((IPEndPoint)tcp.LocalEndpoint).Port;
            udp.Close();
            tcp.Stop();
            O_SyslogSettings.Enabled = "1";
            O_SyslogSettings.TCPEnabled = true;

            IPluginInterface plugin = new SyslogCollectorPlugin.SyslogCollectorPlugin();
            ConfigurationObject config = new ConfigurationObject();
            plugin.Initialize(config);
            Assert.Equal(new[] { "SyslogStartServer", "SyslogStopServer" }, config.DataProtocols);
            // 0 tells the host the server started
            Assert.Equal(0UL, plugin.ProcessData("SyslogStartServer", null, false, "tests", true));
            // the server binds its ports on threads of its own: a message sent before would be lost
            IPGlobalProperties ip = IPGlobalProperties.GetIPGlobalProperties();
            Assert.True(SpinWait.SpinUntil(() => ip.GetActiveUdpListeners().Any(e => e.Port == int.Parse(O_SyslogSettings.Port))
                && ip.GetActiveTcpListeners().Any(e => e.Port == O_SyslogSettings.TCPPort), 10000), "the syslog server does not listen");
            return plugin;
        }

        static void StopServer(IPluginInterface plugin)
        {
            plugin.ProcessData("SyslogStopServer", null, false, "tests", true);
            plugin.UnInitialize(null);
        }

        /// <summary>A loopback address of its own, so that the rows and the computer settings of each run stand apart.</summary>
        static string NewSenderAddress()
        {
            Random random = new Random();
            return string.Format("127.0.{0}.{1}", random.Next(1, 255), random.Next(2, 255));
        }

        static void Send(SocketType type, string sender, string text, Encoding encoding = null)
        {
            bool udp = type == SocketType.Dgram;
            using (Socket socket = new Socket(AddressFamily.InterNetwork, type, udp ? ProtocolType.Udp : ProtocolType.Tcp))
            {
                socket.Bind(new IPEndPoint(IPAddress.Parse(sender), 0));
                socket.Connect(IPAddress.Loopback, udp ? int.Parse(O_SyslogSettings.Port) : O_SyslogSettings.TCPPort);
                socket.Send((encoding ?? Encoding.ASCII).GetBytes(text));
                if (!udp)
                    socket.Shutdown(SocketShutdown.Send);
            }
        }

        static List<DRow> WaitForRows(string machine, int count)
        {
            List<DRow> rows = new List<DRow>();
            for (int i = 0; i < 200 && rows.Count < count; i++)
            {
                Thread.Sleep(100);
                rows = DLibAPI.GetMainDBase().GetTable("events").Select("[monitored machine] = @machine", new Dictionary<string, object> { { "machine", machine } });
            }
            Thread.Sleep(1500);
            return DLibAPI.GetMainDBase().GetTable("events").Select("[monitored machine] = @machine", new Dictionary<string, object> { { "machine", machine } });
        }
    }
}
