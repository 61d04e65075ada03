/*
 * Declares what a POP3 or IMAP client provides so a check can count incoming mail. A caller
 * connects with a timeout, logs on, reads the message count and calls Quit. By its own summary,
 * Quit also closes the connection.
 */
using System.Net.Sockets;

namespace landetro.NSM.Engine
{
    /// <summary>
    /// Provide basic funtions to connect any POP3 &amp; IMAP server to check the 
    /// incoming mail.
    /// </summary>
    public interface ITcpMail
    {
        string Host
        {
            get;
        }

        bool IsSecure
        {
            get;
        }

        int Port
        {
            get;
        }

        void Connect(int timeOut);

        /// <summary>
        /// Returns how many messages the server reports for the logged-on account.
        /// </summary>
        int GetMailCount();

        /// <summary>
        /// Send command to the server and do the authentication.
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        void LogOn(string username, string password);

        /// <summary>
        /// Send command to server and then close the connection.
        /// </summary>
        void Quit();
    }
}
