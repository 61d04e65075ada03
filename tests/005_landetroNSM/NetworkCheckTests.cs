using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using DNSLookupOP.DnsApiLib;
using landetro.NSM.CustomProperties;
using landetro.NSM.Properties;
using Xunit;

namespace Tests.LandetroNSM
{
    /// <summary>
    /// The kinds run by the MISC and DNS engines, each in test mode against a peer on 127.0.0.1 (for DNS, Debian's
    /// dnsmasq, started here on a free port that NSM_DNS_SERVER names).
    /// </summary>
    public class NetworkCheckTests
    {
        [Fact]
        public void TcpIpCheckPassesOnAnOpenPortAndFailsOnAClosedOne()
        {
            using (var peer = new LinePeer(null, line => "PONG"))
            {
                var check = new TCPIP_AllProperties().CustomProperties;
                check.TestHostName = "127.0.0.1";
                check.Port = peer.Port;
                TestOutcome open = TestOutcome.Of(check);
                Assert.True(open.Succeeded, open.Message);
                Assert.Equal("connected", open.Message);

                // a command sent without checking the response text
                check.SendCommandWhenConnected = true;
                check.CommadText = "PING";
                check.TimeoutMs = 500;
                TestOutcome sent = TestOutcome.Of(check);
                Assert.True(sent.Succeeded, sent.Message);
                Assert.Contains("PING", peer.Received);
                check.SendCommandWhenConnected = false;

                check.Port = TestOutcome.ClosedPort();
                TestOutcome closed = TestOutcome.Of(check);
                Assert.False(closed.Succeeded);
                Assert.Contains("refused", closed.Message, StringComparison.OrdinalIgnoreCase);
            }
        }

        [Fact]
        public void TerminalServicesPortCheckSendsItsCommandAndLooksForTheResponse()
        {
            using (var peer = new LinePeer(null, line => line == "HELLO" ? "RDP READY" : "?"))
            {
                var check = new TerminalServicesPortCheck_AllProperties().CustomProperties;
                check.TestHostName = "127.0.0.1";
                check.Port = peer.Port;
                check.SendCommandWhenConnected = true;
                check.CommadText = "HELLO";
                check.CheckResponseText = true;
                check.ResponseText = "ready";
                TestOutcome outcome = TestOutcome.Of(check);
                Assert.True(outcome.Succeeded, outcome.Message);
                Assert.Contains("HELLO", peer.Received);
            }
        }

        [Fact]
        public void Pop3CheckLogsOnAndCountsTheMessages()
        {
            using (var peer = new LinePeer("+OK POP3 ready", line => line == "STAT" ? "+OK 3 1200" : "+OK"))
            {
                var check = new POP3MailBox_Properties().CustomProperties;
                check.TestHostName = "127.0.0.1";
                check.TestUserName = "mailbox";
                check.TestPassword = "secret";
                check.Port = peer.Port;
                check.EncryptedConnection = false;
                check.PerformMailCount = true;
                check.Operator = Equality_Operators.GreaterThan;
                check.MailCountValue = 2;
                TestOutcome outcome = TestOutcome.Of(check);
                Assert.True(outcome.Succeeded, outcome.Message);
                Assert.EndsWith("Mail count: 3", outcome.Message);
                Assert.Equal(new[] { "USER mailbox", "PASS secret", "STAT", "QUIT" }, peer.Received);

                check.MailCountValue = 3;
                Assert.False(TestOutcome.Of(check).Succeeded);
            }
        }

        [Fact]
        public void ImapCheckCountsTheMessagesOfTheFolder()
        {
            Func<string, string> imap = line =>
                line.StartsWith("$ LOGIN") ? "* OK welcome\r\n$ OK LOGIN completed" :
                line.StartsWith("$ STATUS") ? "* STATUS Inbox (MESSAGES 17)\r\n$ OK STATUS completed" : null;
            using (var peer = new LinePeer("* OK IMAP ready", imap))
            {
                var check = new IMAPMailServer_AllProperties().CustomProperties;
                check.TestHostName = "127.0.0.1";
                check.TestUserName = "mailbox";
                check.TestPassword = "secret";
                check.Port = peer.Port;
                check.EncryptedConnection = false;
                check.PerformMailCount = true;
                check.Operator = Equality_Operators.EqualTo;
                check.MailCountValue = 17;
                TestOutcome outcome = TestOutcome.Of(check);
                Assert.True(outcome.Succeeded, outcome.Message);
                Assert.Contains("$ STATUS Inbox (MESSAGES)", peer.Received);
            }
        }

        [Fact]
        public void ImapCheckQuotesNamesWithSpacesAndTakesATaggedOnlyLogOnReply()
        {
            Func<string, string> imap = line =>
                line == "$ LOGIN mailbox \"se cret\"" ? "$ OK LOGIN completed" :
                line == "$ STATUS \"Sent 2024\" (MESSAGES)" ? "* STATUS \"Sent 2024\" (MESSAGES 5)\r\n$ OK STATUS completed" : "$ BAD";
            using (var peer = new LinePeer("* OK IMAP ready", imap))
            {
                var check = new IMAPMailServer_AllProperties().CustomProperties;
                check.TestHostName = "127.0.0.1";
                check.TestUserName = "mailbox";
                check.TestPassword = "se cret";
                check.Port = peer.Port;
                check.TimeoutMs = 2000;
                check.EncryptedConnection = false;
                check.FolderName = "Sent 2024";
                check.PerformMailCount = true;
                check.Operator = Equality_Operators.EqualTo;
                check.MailCountValue = 5;
                TestOutcome outcome = TestOutcome.Of(check);
                Assert.True(outcome.Succeeded, outcome.Message);
            }
        }

        [Fact]
        public void SmtpCheckConnectsOrSendsTheTestMail()
        {
            bool inData = false;
            Func<string, string> smtp = line =>
            {
                if (inData)
                {
                    inData = line != ".";
                    return inData ? null : "250 queued";
                }
                if (line.StartsWith("EHLO"))
                    return "250-localhost\r\n250 OK";
                if (line == "DATA")
                {
                    inData = true;
                    return "354 go on";
                }
                return line == "QUIT" ? "221 bye" : "250 OK";
            };
            using (var peer = new LinePeer("220 SMTP ready", smtp))
            {
                var check = new SMTPMailServer_AllProperties().CustomProperties;
                check.TestHostName = "127.0.0.1";
                check.Port = peer.Port;
                Assert.True(TestOutcome.Of(check).Succeeded);

                check.SendAnEmailToOneOrMoreRecipients = true;
                check.SMTPEMailRecipient.From = "monitor@example.com";
                check.SMTPEMailRecipient.To = "admin@example.com;oncall@example.com";
                TestOutcome sent = TestOutcome.Of(check);
                Assert.True(sent.Succeeded, sent.Message);
                Assert.Equal(2, peer.Received.Count(l => l.StartsWith("MAIL FROM:<monitor@example.com>")));
                Assert.Contains("RCPT TO:<oncall@example.com>", peer.Received);
                Assert.Contains("Subject: SMTP Server Test Email", peer.Received);
            }
        }

        [Fact]
        public void NntpCheckWantsAReadyGreetingAndTheResponseOfItsCommand()
        {
            using (var peer = new LinePeer("200 news ready", line => line == "DATE" ? "111 20240101120000" : "205 bye"))
            {
                var check = new NNTPNewsServer_AllProperties().CustomProperties;
                check.TestHostName = "127.0.0.1";
                check.Port = peer.Port;
                check.SendCommandWhenConnected = true;
                check.CommadText = "DATE";
                check.CheckResponseText = true;
                check.ResponseText = "111";
                TestOutcome outcome = TestOutcome.Of(check);
                Assert.True(outcome.Succeeded, outcome.Message);
                Assert.Equal("111 20240101120000", outcome.Message);
            }
            // a server that does not allow posting greets with 201
            using (var peer = new LinePeer("201 news ready, no posting", line => "205 bye"))
            {
                var check = new NNTPNewsServer_AllProperties().CustomProperties;
                check.TestHostName = "127.0.0.1";
                check.Port = peer.Port;
                TestOutcome outcome = TestOutcome.Of(check);
                Assert.True(outcome.Succeeded, outcome.Message);
            }
        }

        [Fact]
        public void NtpCheckPassesWhenTheServerAnswers()
        {
            byte[] asked = null;
            using (var peer = new DatagramPeer(request => { asked = request; return new byte[48]; }))
            {
                var check = new NTPTimeServer_AllProperties().CustomProperties;
                check.TestHostName = "127.0.0.1";
                check.Port = peer.Port;
                TestOutcome outcome = TestOutcome.Of(check);
                Assert.True(outcome.Succeeded, outcome.Message);
                Assert.Equal(48, asked.Length);
                Assert.Equal(0x1B, asked[0]);
            }
        }

        [Fact]
        public void HttpCheckLooksForTheStringOnThePage()
        {
            const string page = "<html>Web and mail security</html>";
            string reply = "HTTP/1.1 200 OK\r\nContent-Type: text/html\r\nContent-Length: " + page.Length + "\r\nConnection: close\r\n\r\n" + page;
            using (var peer = new LinePeer(null, line => line.Length == 0 ? reply : null))
            {
                var check = new CheckHTTP_AllProperties().CustomProperties;
                check.Host = "127.0.0.1:" + peer.Port + "/status";
                check.StringToCheck = "mail security";
                TestOutcome outcome = TestOutcome.Of(check);
                Assert.True(outcome.Succeeded, outcome.Message);
                Assert.Contains("GET /status HTTP/1.1", peer.Received);

                check.StringToCheck = "not on the page";
                Assert.Equal("not on the page: string not found", TestOutcome.Of(check).Message);
            }
        }

        [Fact]
        public void FtpCheckListsTheFolder()
        {
            var data = new TcpListener(IPAddress.Loopback, 0);
            data.Start();
            int dataPort = ((IPEndPoint)data.LocalEndpoint).Port;
            string opening = "150 Opening data connection";
            Func<string, string> ftp = line =>
            {
                if (line.StartsWith("USER"))
                    return "331 password please";
                if (line.StartsWith("PASS"))
                    return "230 logged on";
                if (line.StartsWith("PWD"))
                    return "257 \"/\" is the folder";
                if (line.StartsWith("PASV"))
                    return string.Format("227 Entering Passive Mode (127,0,0,1,{0},{1})", dataPort / 256, dataPort % 256);
                if (!line.StartsWith("LIST"))
                    return "200 OK";
                using (TcpClient client = data.AcceptTcpClient())
                {
                    byte[] listing = Encoding.ASCII.GetBytes("-rw-r--r-- 1 ftp ftp 12 Jan 01 12:00 report.txt\r\n");
                    client.GetStream().Write(listing, 0, listing.Length);
                }
                return opening + "\r\n226 Transfer complete";
            };
            using (var peer = new LinePeer("220 FTP ready", ftp))
            {
                try
                {
                    var check = new CheckFTP_AllProperties().CustomProperties;
                    check.Host = "127.0.0.1:" + peer.Port;
                    check.UserName = "reports";
                    check.Password = "secret";
                    TestOutcome outcome = TestOutcome.Of(check);
                    Assert.True(outcome.Succeeded, outcome.Message);
                    Assert.Contains("report.txt", outcome.Message);
                    Assert.Contains("USER reports", peer.Received);

                    // any other answer to LIST fails the check with the server's answer
                    opening = "125 Data connection already open";
                    TestOutcome other = TestOutcome.Of(check);
                    Assert.False(other.Succeeded);
                    Assert.Contains("125", other.Message);

                    // that answer's connection is closed: the server takes the next check
                    opening = "150 Opening data connection";
                    TestOutcome next = TestOutcome.Of(check);
                    Assert.True(next.Succeeded, next.Message);
                }
                finally
                {
                    data.Stop();
                }
            }
        }

        [Fact]
        public void SnmpCheckComparesTheValueOfTheObject()
        {
            const string oid = "1.3.6.1.2.1.1.5.0";
            byte[] oidBytes = new byte[] { 43 }.Concat(oid.Split('.').Skip(2).Select(byte.Parse)).ToArray();
            byte[] asked = null;
            byte[] reply = Ber.Tlv(0x30, Ber.Integer(0), Ber.Text("monitoring"), Ber.Tlv(0xA2, Ber.Integer(1), Ber.Integer(0), Ber.Integer(0),
                Ber.Tlv(0x30, Ber.Tlv(0x30, Ber.Tlv(0x06, oidBytes), Ber.Text("Intel file server")))));
            using (var peer = new DatagramPeer(request => { asked = request; return reply; }))
            {
                var check = new SNMP_AllProperties().CustomProperties;
                check.TestHostName = "127.0.0.1";
                check.Port = peer.Port;
                check.CommunityString = "monitoring";
                check.ObjectID = oid;
                check.Value = "file server";
                TestOutcome outcome = TestOutcome.Of(check);
                Assert.True(outcome.Succeeded, outcome.Message);
                Assert.Equal("Intel file server", outcome.Message);
                Assert.Equal(0xA0, asked[2 + 3 + 2 + "monitoring".Length]);

                check.Operator = SNMP_Operators.NotContains;
                Assert.False(TestOutcome.Of(check).Succeeded);
            }
        }

        [Fact]
        public void SnmpCheckSendsALongCommunityAndReadsADateValue()
        {
            const string oid = "1.3.6.1.2.1.25.1.2.0";
            byte[] oidBytes = new byte[] { 43 }.Concat(oid.Split('.').Skip(2).Select(byte.Parse)).ToArray();
            byte[] asked = null;
            byte[] date = { 0x07, 0xE8, 5, 17, 10, 30, 0, 0 };
            byte[] reply = Ber.Tlv(0x30, Ber.Integer(0), Ber.Text("x"), Ber.Tlv(0xA2, Ber.Integer(1), Ber.Integer(0), Ber.Integer(0),
                Ber.Tlv(0x30, Ber.Tlv(0x30, Ber.Tlv(0x06, oidBytes), Ber.Tlv(0x04, date)))));
            using (var peer = new DatagramPeer(request => { asked = request; return reply; }))
            {
                var check = new SNMP_AllProperties().CustomProperties;
                check.TestHostName = "127.0.0.1";
                check.Port = peer.Port;
                check.CommunityString = new string('c', 100);
                check.ObjectID = oid;
                check.Value = "2024";
                TestOutcome outcome = TestOutcome.Of(check);
                // a request of 128 bytes or more carries its length in a second byte after 0x81
                Assert.Equal(new byte[] { 0x30, 0x81, (byte)(asked.Length - 3) }, asked.Take(3));
                Assert.True(outcome.Succeeded, outcome.Message);
                Assert.Equal("2024-05-17 10:30:00.0", outcome.Message);
            }
        }

        [Fact]
        public void LdapCheckReadsTheDefaultNamingContextOfTheRootEntry()
        {
            byte[] bind = null;
            Func<byte[], byte[]> ldap = request =>
            {
                byte id = request[4];
                switch (request[5])
                {
                    case 0x60:
                        bind = request;
                        return Ber.Tlv(0x30, Ber.Integer(id), Ber.Tlv(0x61, Ber.Integer(0, 0x0A), Ber.Text(""), Ber.Text("")));
                    case 0x63:
                        byte[] attribute = Ber.Tlv(0x30, Ber.Text("defaultNamingContext"), Ber.Tlv(0x31, Ber.Text("DC=example,DC=com")));
                        return Ber.Tlv(0x30, Ber.Integer(id), Ber.Tlv(0x64, Ber.Text(""), Ber.Tlv(0x30, attribute)))
                            .Concat(Ber.Tlv(0x30, Ber.Integer(id), Ber.Tlv(0x65, Ber.Integer(0, 0x0A), Ber.Text(""), Ber.Text("")))).ToArray();
                    default:
                        return new byte[0];
                }
            };
            using (var peer = new ChunkPeer(ldap))
            {
                var check = new LDAPQuery_AllProperties().CustomProperties;
                check.TestHostName = "127.0.0.1:" + peer.Port;
                check.TestUserName = "cn=monitor";
                check.TestPassword = "secret";
                TestOutcome outcome = TestOutcome.Of(check);
                Assert.True(outcome.Succeeded, outcome.Message);
                Assert.Contains("DC=example,DC=com", outcome.Reports);
                Assert.Contains("cn=monitor", Encoding.ASCII.GetString(bind));
            }
        }

        [Fact]
        public void PingCheckCountsTheAnswers()
        {
            var check = new Ping_AllProperties().CustomProperties;
            check.TestHostName = "127.0.0.1";
            check.SendCount = 2;
            check.Receive_Count = 2;
            TestOutcome outcome = TestOutcome.Of(check);
            Assert.True(outcome.Succeeded, outcome.Message);
        }

        [Fact]
        public void FolderSizeCheckAddsUpTheFilesOfTheFolderAndItsSubfolders()
        {
            string folder = Path.Combine(Path.GetTempPath(), "nsm folder " + Guid.NewGuid());
            Directory.CreateDirectory(Path.Combine(folder, "sub"));
            try
            {
                File.WriteAllBytes(Path.Combine(folder, "a.log"), new byte[1024]);
                File.WriteAllBytes(Path.Combine(folder, "sub", "b.log"), new byte[2048]);
                var check = new FolderSize_AllProperties().CustomProperties;
                check.TestHostName = "localhost";
                check.FolderName = folder;
                check.UMType = UMTypes.KB;
                check.SizeValue = 3;
                TestOutcome outcome = TestOutcome.Of(check);
                Assert.True(outcome.Succeeded, outcome.Message);
                Assert.Equal("current size: 3 KB (3072 bytes)", outcome.Message);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    
        [Fact]
        public void DnsCheckComparesTheRecordsOfTheName()
        {
            var probe = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
            int port = ((IPEndPoint)probe.Client.LocalEndPoint).Port;
            probe.Close();
            string dnsmasq = File.Exists("/usr/sbin/dnsmasq") ? "/usr/sbin/dnsmasq" : "dnsmasq";
            string arguments = "--keep-in-foreground --conf-file=/dev/null --no-resolv --no-hosts --pid-file --bind-interfaces " +
                "--listen-address=127.0.0.1 --port=" + port + " --host-record=mail.nsm.test,127.0.0.25 " +
                "--mx-host=nsm.test,mail.nsm.test,10 --mx-host=nsm.test,backup.nsm.test,20";
            using (Process server = Process.Start(new ProcessStartInfo(dnsmasq, arguments) { UseShellExecute = false }))
            {
                Environment.SetEnvironmentVariable(DnsRequest.SERVER_VARIABLE, "127.0.0.1:" + port);
                try
                {
                    Assert.True(SpinWait.SpinUntil(() => Listens(port), 5000), "dnsmasq did not start");
                    var check = new DNSServer_AllProperties().CustomProperties;
                    check.HostOrDomainToQuery = "mail.nsm.test";
                    check.RecordValues = "127.0.0.25";
                    TestOutcome address = TestOutcome.Of(check);
                    Assert.True(address.Succeeded, address.Message);
                    Assert.Equal("127.0.0.25" + Environment.NewLine, address.Message);

                    // the name has a second mail exchanger besides the expected one
                    check.HostOrDomainToQuery = "nsm.test";
                    check.DNSRecordType = DNSRecordTypes.MX;
                    check.RecordValues = "mail.nsm.test";
                    check.InterpretationType = InterpretationTypes.FindAnyFailIfOtherFound;
                    TestOutcome exchangers = TestOutcome.Of(check);
                    Assert.False(exchangers.Succeeded);
                    Assert.Contains("backup.nsm.test", exchangers.Message);
                }
                finally
                {
                    Environment.SetEnvironmentVariable(DnsRequest.SERVER_VARIABLE, null);
                    server.Kill();
                }
            }
        }

        [Fact]
        public void DnsServerArrayCountsOnlyTheAddressItsMarshalledSlotCarries()
        {
            var servers = new DnsServerCollection();
            servers.Add("127.0.0.1");
            servers.Add("127.0.0.2");
            object array = typeof(DnsServerCollection).GetMethod("ToIP4_Array", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(servers, null);
            IntPtr native = Marshal.AllocHGlobal(Marshal.SizeOf(array));
            try
            {
                Marshal.StructureToPtr(array, native, false);
                // the native struct: AddrCount, then that many addresses
                int count = Marshal.ReadInt32(native);
                Assert.Equal(Marshal.SizeOf(array), 4 + 4 * count);
                Assert.Equal((int)IPAddress.Parse("127.0.0.1").Address, Marshal.ReadInt32(native, 4));
            }
            finally
            {
                Marshal.FreeHGlobal(native);
            }
        }

        static bool Listens(int port)
        {
            try
            {
                new TcpClient("127.0.0.1", port).Close();
                return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }
    }
}
