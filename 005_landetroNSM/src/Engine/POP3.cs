/*
 * A POP3 client for the mail check. Connect opens the TCP connection within a timeout, optionally
 * wraps it in TLS and reads the greeting; LogOn sends USER and PASS; GetMailCount sends STAT and
 * parses the count; Quit sends QUIT. Connect must run first because it creates the Reader and
 * Writer that every other call uses on the one stream. Each reply is one line checked for a "+OK"
 * prefix, and any other reply raises Pop3Exception with a message the caller chooses.
 */
using System;
using System.Net.Sockets;
using System.Net.Security;
using System.IO;
using landetro.NSM.Engine;
using DLib;
using landetro.NSM.Checks;

namespace landetro.NSM.Engine
{
    /// <summary>
    /// Derives from TcpClient, so the socket, timeouts and Close come from the base class and this
    /// type adds only the POP3 exchange.
    /// </summary>
    public class POP3 : TcpClient, ITcpMail
    {
        public POP3(string host, int port, bool isSecure)
        {
            Host = host;
            Port = port;
            IsSecure = isSecure;
        }

        #region properties

        private bool _isSecure;
        public bool IsSecure
        {
            get { return _isSecure; }
            private set { _isSecure = value; }
        }

        private string _host;
        public string Host
        {
            get { return _host; }
            private set { _host = value; }
        }

        private int _port;
        public int Port
        {
            get { return _port; }
            private set { _port = value; }
        }

        private StreamWriter _writer;
        public StreamWriter Writer
        {
            get { return _writer; }
            private set { _writer = value; }
        }


        private StreamReader _reader;
        public StreamReader Reader
        {
            get { return _reader; }
            private set { _reader = value; }
        }

        #endregion properties

        private Stream clientStream;

        #region public methods

        #region ITcpMail Members

        public void Connect(int timeOut)
        {
            string connectFailedMsg = Ex.Translate("Connected failed.");
            string temp = "";
            string connectStatus = string.Empty;

            // These millisecond timeouts apply to later socket reads and writes; the connect
            // itself is bounded by the wait below.
            SendTimeout = timeOut;
            ReceiveTimeout = timeOut;

            var result = this.BeginConnect(Host, Port, null, null);
            var waitHandler = result.AsyncWaitHandle;

            // When the connect has already finished, the wait is skipped; otherwise it waits up to
            // timeOut ms, then closes the client and throws TimeoutException.
            if (!Connected)
            {
                try
                {
                    if (!result.AsyncWaitHandle.WaitOne(TimeSpan.FromMilliseconds(timeOut), false))
                    {
                        Close();
                        throw new TimeoutException();
                    }

                    // Completes the connect and rethrows any connection error, such as a refused
                    // port.
                    this.EndConnect(result);
                }
                finally
                {
                    waitHandler.Close();
                }
            }

            Stream stream = null;
            if (IsSecure)
            {
                // TLS is negotiated with Host as the server name before any reply is read.
                SslStream sslStream = new SslStream(GetStream());
                sslStream.AuthenticateAsClient(Host);
                stream = sslStream;
            }
            else
            {
                stream = GetStream();
            }

            // Reader and Writer share one stream, so replies are read in the order commands were
            // written.
            this.Writer = new StreamWriter(stream);
            this.Reader = new StreamReader(stream);
            // The greeting must start with "+OK", otherwise Pop3Exception is thrown with the
            // connect-failed message.
            connectStatus = ReadLine(connectFailedMsg);
        }

        public void LogOn(string username, string password)
        {
            string badLogOnPassMsg = Ex.Translate("Invalid password!");
            string badLogOnUserMsg = Ex.Translate("Invalid user!");

            string strResponse;
            // The parts are written back to back, giving "USER name" and a line ending.
            this.WriteLine("USER ", username);
            strResponse = this.ReadLine(badLogOnUserMsg);
            this.WriteLine("PASS " + password);
            strResponse = this.ReadLine(badLogOnPassMsg);
        }

        public int GetMailCount()
        {
            string strInfo;
            string[] strArrInformation;

            var translateKey = Ex.Translate("Get Mail Count: server not response!");

            //Get information on the number of messages..
            this.WriteLine("STAT");

            strInfo = this.ReadLine(translateKey);

            // +OK 3 1740
            strArrInformation = strInfo.Split(' ');
            // "+OK 3 1740" splits into three parts and yields 3; a reply with fewer than three
            // space-separated parts returns -1.
            if (strArrInformation.Length > 2)
            {
                string strTemp = strArrInformation[1];
                return Convert.ToInt32(strArrInformation[1]);
            }
            return -1;
        }

        public void Quit()
        {
            // Nothing is sent when the socket is not connected; otherwise the QUIT reply must also
            // start with "+OK".
            if (Connected)
            {
                this.WriteLine("QUIT");
                this.ReadLine("Quit error");
            }
        }

        #endregion public methods



        /// <summary>
        /// Compares the first three characters with "+OK"; a line shorter than three characters
        /// makes Substring throw ArgumentOutOfRangeException instead of Pop3Exception.
        /// </summary>
        public string ReadLine(string notOKError)
        {
            string result = this.ReadLine();
            if (result == null || result.Substring(0, 3) != "+OK")
                throw new Pop3Exception(notOKError);

            return result;
        }

        public string ReadLine()
        {
            return this.Reader.ReadLine();
        }

        /// <summary>
        /// Writes every part with no separator, then a line ending, and flushes so the command
        /// reaches the server before the next ReadLine waits for its reply.
        /// </summary>
        public void WriteLine(params string[] msg)
        {
            if (msg != null)
            {
                foreach (var str in msg)
                    this.Writer.Write(str);
            }
            this.Writer.WriteLine();
            this.Writer.Flush();
        }

        #endregion public methods
        #region Internal Pop3Exception Class

        public class Pop3Exception : System.ApplicationException
        {
            public Pop3Exception(string str)
                : base(str)
            {

            }
        }
        #endregion
    }
}
