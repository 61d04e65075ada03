using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using landetro.NSM;
using Xunit;

namespace Tests.LandetroNSM
{
    /// <summary>
    /// The end of one run of a check in test mode (CustomCheckPropeties.TestWithTestProperties), as the check reports
    /// it to ApplicationServices: "EXIT", "check result: True|False", then the result's message.
    /// </summary>
    sealed class TestOutcome
    {
        public bool Succeeded;
        public string Message;
        /// <summary>Everything the run reported, in the order it arrived.</summary>
        public string[] Reports;

        public static TestOutcome Of(CustomCheckPropeties properties)
        {
            TestOutcome outcome = null;
            var reports = new System.Collections.Concurrent.ConcurrentQueue<string>();
            using (var reported = new ManualResetEventSlim())
            {
                EventHandler<MessagesEventArgs> handler = (sender, e) =>
                {
                    reports.Enqueue(e.Message);
                    if (!e.Message.StartsWith("EXIT"))
                        return;
                    string[] lines = e.Message.Split(new[] { Environment.NewLine }, 3, StringSplitOptions.None);
                    outcome = new TestOutcome { Succeeded = lines[1] == "check result: True", Message = lines[2] };
                    reported.Set();
                };
                ApplicationServices.Instance.NewMessage += handler;
                try
                {
                    properties.TestWithTestProperties();
                    reported.Wait(TimeSpan.FromSeconds(5));
                    // the run's last report
                    SpinWait.SpinUntil(() => reports.Any(r => r.StartsWith("Error occurred")), 2000);
                }
                finally
                {
                    ApplicationServices.Instance.NewMessage -= handler;
                }
            }
            Assert.True(outcome != null, "the check ended without a result: " + string.Join(" | ", reports));
            outcome.Reports = reports.ToArray();
            return outcome;
        }

        /// <summary>A loopback port that nothing listens on.</summary>
        public static int ClosedPort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }

    /// <summary>
    /// A loopback TCP peer: greets each client with a line (unless null) and answers each line it reads with what the
    /// answer function gives (nothing for null); keeps the lines it read.
    /// </summary>
    sealed class LinePeer : IDisposable
    {
        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        readonly List<string> received = new List<string>();

        public LinePeer(string greeting, Func<string, string> answer)
        {
            listener.Start();
            new Thread(() => Serve(greeting, answer)) { IsBackground = true }.Start();
        }

        public int Port
        {
            get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
        }

        /// <summary>The lines read so far.</summary>
        public string[] Received
        {
            get
            {
                lock (received)
                    return received.ToArray();
            }
        }

        void Serve(string greeting, Func<string, string> answer)
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                using (client)
                {
                    try
                    {
                        var reader = new StreamReader(client.GetStream());
                        var writer = new StreamWriter(client.GetStream()) { NewLine = "\r\n", AutoFlush = true };
                        if (greeting != null)
                            writer.WriteLine(greeting);
                        string line;
                        while ((line = reader.ReadLine()) != null)
                        {
                            lock (received)
                                received.Add(line);
                            string reply = answer(line);
                            if (reply != null)
                                writer.WriteLine(reply);
                        }
                    }
                    catch (IOException)
                    {
                    }
                }
            }
        }

        public void Dispose()
        {
            listener.Stop();
        }
    }

    /// <summary>A loopback TCP peer that answers each chunk a client sends with what the answer function makes of it.</summary>
    sealed class ChunkPeer : IDisposable
    {
        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);

        public ChunkPeer(Func<byte[], byte[]> answer)
        {
            listener.Start();
            new Thread(() =>
            {
                try
                {
                    using (TcpClient client = listener.AcceptTcpClient())
                    {
                        var buffer = new byte[4096];
                        int read;
                        while ((read = client.GetStream().Read(buffer, 0, buffer.Length)) > 0)
                        {
                            byte[] reply = answer(buffer.Take(read).ToArray());
                            client.GetStream().Write(reply, 0, reply.Length);
                        }
                    }
                }
                catch (Exception)
                {
                }
            }) { IsBackground = true }.Start();
        }

        public int Port
        {
            get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
        }

        public void Dispose()
        {
            listener.Stop();
        }
    }

    /// <summary>The BER values that the SNMP and LDAP peers answer with (short lengths only).</summary>
    static class Ber
    {
        public static byte[] Tlv(byte tag, params byte[][] parts)
        {
            byte[] body = parts.SelectMany(p => p).ToArray();
            return new[] { tag, (byte)body.Length }.Concat(body).ToArray();
        }

        public static byte[] Integer(byte value, byte tag = 0x02)
        {
            return Tlv(tag, new[] { value });
        }

        public static byte[] Text(string value)
        {
            return Tlv(0x04, Encoding.ASCII.GetBytes(value));
        }
    }

    /// <summary>A loopback UDP peer that answers every datagram with what the answer function makes of it.</summary>
    sealed class DatagramPeer : IDisposable
    {
        readonly UdpClient udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));

        public DatagramPeer(Func<byte[], byte[]> answer)
        {
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        var from = new IPEndPoint(IPAddress.Any, 0);
                        byte[] reply = answer(udp.Receive(ref from));
                        udp.Send(reply, reply.Length, from);
                    }
                }
                catch (Exception)
                {
                }
            }) { IsBackground = true }.Start();
        }

        public int Port
        {
            get { return ((IPEndPoint)udp.Client.LocalEndPoint).Port; }
        }

        public void Dispose()
        {
            udp.Close();
        }
    }
}
