/*
 * A shared base for TCP mail checks, with its IMAP implementation. TcpMail holds the host, port
 * and TLS flag, connects within a timeout, wraps the stream in TLS when asked and checks for a "*
 * OK" greeting. Subclasses supply LogOn, GetMailCount and Quit on top of the protected ReadLine
 * and WriteLine. IMAPMail tags every command with "$", logs on, asks STATUS for one folder's
 * message count and logs out. Connect must be called first, since it creates the Reader and Writer
 * that the other calls use.
 */
using System;
using System.Net.Sockets;
using System.Net.Security;
using System.IO;
using landetro.NSM.Engine;
using landetro.NSM;
using landetro.NSM.Checks;
using DLib;

namespace landetro.NSM.Engine
{
    public abstract class TcpMail : TcpClient, ITcpMail
    {
        #region constructors

        public TcpMail(string host, int port, bool isSecure)
        {
            Host = host;
            Port = port;
            IsSecure = isSecure;
        }

        #endregion constructors

        #region public methods

        public abstract int GetMailCount();
        public abstract void Quit();
        public abstract void LogOn(string username, string password);

        #endregion public methods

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
        protected StreamWriter Writer
        {
            get { return _writer; }
            private set { _writer = value; }
        }

        /// <summary>
        /// Joins the parts with no separator, ends the line and flushes, so each call sends exactly
        /// one command line.
        /// </summary>
        protected void WriteLine(params string[] msg)
        {
            if (msg != null)
            {
                foreach (var str in msg)
                    this.Writer.Write(str);
            }
            this.Writer.WriteLine();
            this.Writer.Flush();
        }

        private StreamReader _reader;
        protected StreamReader Reader
        {
            get { return _reader; }
            private set { _reader = value; }
        }

        /// <summary>
        /// Returns one reply line without its line ending; every reply check in this file is a
        /// prefix test on that line.
        /// </summary>
        protected string ReadLine()
        {
            return this.Reader.ReadLine();
        }

        #endregion properties

        #region ITcpMail Members

        /// <summary>
        /// Virtual, so a subclass expecting another greeting can replace it; the base accepts only
        /// a greeting starting with "* OK".
        /// </summary>
        public virtual void Connect(int timeOut)
        {
            string msg = string.Empty;
            string connectStatus = string.Empty;

            SendTimeout = timeOut;
            ReceiveTimeout = timeOut;

            // The connect starts asynchronously so the wait below can give up after timeOut
            // milliseconds; when it does, the client is closed and TimeoutException is thrown.
            var result = this.BeginConnect(Host, Port, null, null);

            var waitHandler = result.AsyncWaitHandle;

            using (waitHandler)
            {
                if (!Connected)
                {
                    try
                    {
                        if (!result.AsyncWaitHandle.WaitOne(TimeSpan.FromMilliseconds(timeOut), false))
                        {
                            this.Close();
                            throw new TimeoutException();
                        }

                        // Completes the connect and rethrows any failure from it.
                        this.EndConnect(result);
                    }
                    finally
                    {
                        waitHandler.Close();
                    }

                }
            }

            Stream stream = null;
            if (IsSecure)
            {
                // TLS is negotiated with Host as the target name before the greeting is read.
                SslStream sslStream = new SslStream(GetStream());
                sslStream.AuthenticateAsClient(Host);
                stream = sslStream;
            }
            else
            {
                stream = GetStream();
            }

            this.Writer = new StreamWriter(stream);
            this.Reader = new StreamReader(stream);
            connectStatus = ReadLine();
            // No greeting or any other, a POP3 "+OK" greeting included, throws TcpMailException with the
            // text "M_ConnectedFailed".
            if (connectStatus == null || !connectStatus.StartsWith("* OK"))
                throw new TcpMailException("M_ConnectedFailed");

        }

        #endregion

        public class TcpMailException : Exception
        {
            public TcpMailException(string message)
                : base(message)
            {

            }
        }
    }



    /// <summary>
    /// An IMAP check bound to the one folder given at construction.
    /// </summary>
    public class IMAPMail : TcpMail
    {
        public IMAPMail(string folderName, string host, int port, bool isSecure)
            : base(host, port, isSecure)
        {
            FolderName = folderName;
        }

        #region properties

        private string _folderName;
        private string FolderName
        {
            get { return _folderName; }
            set { _folderName = value; }
        }

        #endregion properties

        public override int GetMailCount()
        {
            string message = string.Empty;
            // Every command carries the "$" tag, so the tagged completion starts with "$ "; a BAD
            // or NO completion becomes a TcpMailException carrying the server's line.
            WriteLine("$ STATUS " + Quote(FolderName) + " (MESSAGES)");

            message = ReadLine();

            if (message.StartsWith("$ BAD"))
            {
                throw new TcpMailException(message);
            }
            else if (message.StartsWith("$ NO"))
            {
                throw new TcpMailException(message);
            }

            // Takes the digits after MESSAGES at the end of the line, so "* STATUS INBOX (MESSAGES
            // 17)" gives 17. A line without them gives an empty value, and Convert.ToInt32 throws
            // FormatException.
            var match = System.Text.RegularExpressions.Regex.Match(message, @"\(MESSAGES\s+([0-9]+)\)\s*$");

            return Convert.ToInt32( match.Groups[1].Value);
        }

        public override void Quit()
        {
            // The LOGOUT reply is not read; the connection is closed right after sending.
            WriteLine("$ LOGOUT");
            Close();
        }

        public override void LogOn(string username, string password)
        {
            string message = string.Empty;
            string translateKey = Ex.Translate("Invalid user or password");

            // Sends "$ LOGIN user password" as one line, quoting an argument that is no atom.
            WriteLine("$ LOGIN ", Quote(username), " ", Quote(password));

            //Read remark
            message = ReadLine();
            if (message.StartsWith("$ NO"))
            {
                throw new TcpMailException(translateKey);
            }

            // Untagged lines are skipped until the tagged completion, which must be "$ OK".
            while (!message.StartsWith("$ "))
                message = ReadLine();
            if (!message.StartsWith("$ OK"))
                throw new TcpMailException(translateKey);
        }

        /// <summary>
        /// An atom goes as it is; an empty value or one with a space, quote, backslash or other
        /// special character goes as a quoted string.
        /// </summary>
        private static string Quote(string value)
        {
            value = value ?? string.Empty;
            if (System.Text.RegularExpressions.Regex.IsMatch(value, @"^[^(){ %*""\\\x00-\x1F\x7F]+$"))
                return value;
            return "\"" + value.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
        }
    }
}
