using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace NsmMonitor
{
    /// <summary>
    /// A mailbox on 127.0.0.1 for the example's POP3 check: a POP3 server holding 3 messages that takes any user and
    /// password.
    /// </summary>
    class Pop3Peer
    {
        readonly TcpListener listener;

        public Pop3Peer(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        void Serve()
        {
            while (true)
            {
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    try
                    {
                        StreamReader reader = new StreamReader(client.GetStream());
                        StreamWriter writer = new StreamWriter(client.GetStream()) { NewLine = "\r\n", AutoFlush = true };
                        writer.WriteLine("+OK POP3 ready");
                        string line;
                        while ((line = reader.ReadLine()) != null)
                        {
                            writer.WriteLine(line.StartsWith("STAT") ? "+OK 3 4096" : "+OK");
                            if (line.StartsWith("QUIT"))
                                break;
                        }
                    }
                    catch (IOException)
                    {
                    }
                }
            }
        }
    }
}
