using System;
using EncryptionModule;

namespace renrorel.ComputersSettings
{
    /// <summary>
    /// What the network monitoring checks read of a computer: its SSH login and whether it is monitored.
    /// </summary>
    public partial class ComputerInfo
    {
        string m_sshUserName;
        string m_privateKey;
        string m_keyPassphrase;
        bool m_enableMonitoring = true;
        bool m_inheritMonitoring = true;

        public string SSHUserName
        {
            get { return m_sshUserName; }
            set { m_sshUserName = value; }
        }
        /// <summary>
        /// Path of the SSH private key file.
        /// </summary>
        public string PrivateKey
        {
            get { return m_privateKey; }
            set { m_privateKey = value; }
        }
        public string KeyPassphrase
        {
            get
            {
                string decrypted = Encrypter.Decrypt(m_keyPassphrase);

                return decrypted;
            }
            set
            {
                string encrypted = Encrypter.Encrypt(value);

                m_keyPassphrase = encrypted;
            }
        }
        internal string InternalKeyPassphrase
        {
            get { return m_keyPassphrase; }
            set { m_keyPassphrase = value; }
        }
        public bool EnableMonitoring
        {
            get { return m_enableMonitoring; }
            set { m_enableMonitoring = value; }
        }
        public bool InheritMonitoring
        {
            get { return m_inheritMonitoring; }
            set { m_inheritMonitoring = value; }
        }
    }

    public partial class ComputerGroupInfo
    {
        bool m_enableMonitoring = true;

        public bool EnableMonitoring
        {
            get { return m_enableMonitoring; }
            set { m_enableMonitoring = value; }
        }
    }
}
