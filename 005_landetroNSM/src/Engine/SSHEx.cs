/*
 * Helper methods built on SSH.NET: quoting command-line parameters, and building key-based
 * authentication to test a connection to a Linux host.
 */
using System;
using System.IO;
using Renci.SshNet;

namespace landetro.NSM.Engine
{
    public static class SSHEx
    {
        /// <summary>
        /// Appends the parameter wrapped in double quotes, separated by a space from any existing
        /// text. For example, ls with /tmp gives ls "/tmp", while null or whitespace with /tmp
        /// gives just "/tmp".
        /// </summary>
        public static string AddStrParameters(this string s, string parameter)
        {
            if (string.IsNullOrWhiteSpace(s))
                s = string.Empty;

            if (!string.IsNullOrWhiteSpace(s))
                s += " ";
            s += string.Format("\"{0}\"", parameter);

            return s;
        }

        internal static PrivateKeyAuthenticationMethod GetPrivateKeyAuthentificationMethod(string sshUser, Stream privateKey, string sshKeyPassphrase)
        {
            PrivateKeyFile privKey = null;
            // A null or whitespace passphrase loads the key as unencrypted.
            if (string.IsNullOrWhiteSpace(sshKeyPassphrase))
            {
                privKey = new PrivateKeyFile(privateKey);
            }
            else
            {
                privKey = new PrivateKeyFile(privateKey, sshKeyPassphrase);
            }
            return new PrivateKeyAuthenticationMethod(sshUser, privKey);
        }

        /// <summary>
        /// Test connection by key
        /// </summary>
        /// <param name="host">Remote host ip address or name</param>
        /// <param name="sshUser">The SSH user</param>
        /// <param name="privateKey">Private SSH key</param>
        /// <param name="sshKeyPassphrase">SSH key passphrase</param>
        /// <param name="timeoutSecounds">Timeout</param>
        public static void TestLinuxConection(string host, string sshUser, Stream privateKey, string sshKeyPassphrase, int timeoutSecounds = 30)
        {
            var to = TimeSpan.FromSeconds(timeoutSecounds);
            var cm = GetPrivateKeyAuthentificationMethod(sshUser, privateKey, sshKeyPassphrase);

            var ci = new ConnectionInfo(host, sshUser, cm);
            ci.Timeout = to;

            using (var client = new SshClient(ci))
            {
                // Connect throws on an authentication, host or timeout failure, which is how the
                // caller learns the test failed; on success the client simply disconnects and is
                // disposed.
                client.Connect();
                client.Disconnect();
            }
        }
    }
}
