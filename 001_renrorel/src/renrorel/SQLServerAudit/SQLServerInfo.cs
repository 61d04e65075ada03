/*
 * Serializable settings for one audited database server: address details including port and the
 * Oracle SID or service name, credentials, inherit flags, processing-mode flags, linked profile
 * ids and the list of databases. The two internal methods replace UserName and Password in place
 * with their encrypted or decrypted form.
 */
using System;
using System.Collections.Generic;

namespace renrorel.SQLServerAudit
{
    [Serializable]
    public class SQLServerInfo
    {
        int m_port;

        public int Port
        {
            get { return m_port; }
            set { m_port = value; }
        }

        string m_oracleSIDorServiceName;

        public string OracleSIDorServiceName
        {
            get { return m_oracleSIDorServiceName; }
            set { m_oracleSIDorServiceName = value; }
        }

        /// <summary>
        /// Tells which of the two forms OracleSIDorServiceName holds.
        /// </summary>
        bool m_isSID;

        public bool IsSID
        {
            get { return m_isSID; }
            set { m_isSID = value; }
        }

        Guid m_id;

        public Guid Id
        {
            get { return m_id; }
            set { m_id = value; }
        }
        string m_name;

        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }
        bool m_enabled;

        public bool Enabled
        {
            get { return m_enabled; }
            set { m_enabled = value; }
        }
        /// <summary>
        /// Inherit flags are plain values; this class does nothing to resolve inherited credentials
        /// or settings.
        /// </summary>
        bool m_inheritCredentials;

        public bool InheritCredentials
        {
            get { return m_inheritCredentials; }
            set { m_inheritCredentials = value; }
        }
        string m_userName;

        public string UserName
        {
            get { return m_userName; }
            set { m_userName = value; }
        }
        string m_password;

        public string Password
        {
            get { return m_password; }
            set { m_password = value; }
        }
        bool m_inheritProcessing;

        public bool InheritProcessing
        {
            get { return m_inheritProcessing; }
            set { m_inheritProcessing = value; }
        }
        bool m_inheritSettings;

        public bool InheritSettings
        {
            get { return m_inheritSettings; }
            set { m_inheritSettings = value; }
        }
        bool m_archiveAll;

        public bool ArchiveAll
        {
            get { return m_archiveAll; }
            set { m_archiveAll = value; }
        }
        List<Guid> m_profilesList;

        public List<Guid> ProfilesList
        {
            get { return m_profilesList; }
            set { m_profilesList = value; }
        }
        bool m_sqlServerAuth;

        public bool SQLServerAuth
        {
            get { return m_sqlServerAuth; }
            set { m_sqlServerAuth = value; }
        }
	    	
        /// <summary>
        /// The three processing flags are independent booleans; nothing here keeps exactly one of
        /// them set.
        /// </summary>
        bool m_processSecurityEventsOnly;

        public bool ProcessSecurityEventsOnly
        {
            get { return m_processSecurityEventsOnly; }
            set { m_processSecurityEventsOnly = value; }
        }
        bool m_processAllEvents;

        public bool ProcessAllEvents
        {
            get { return m_processAllEvents; }
            set { m_processAllEvents = value; }
        }
        bool m_processSeletedDatabasesEventsOnly;

        public bool ProcessSelectedDatabasesEventsOnly
        {
            get { return m_processSeletedDatabasesEventsOnly; }
            set { m_processSeletedDatabasesEventsOnly = value; }
        }
        List<SQLDatabaseInfo> m_databases;

        public List<SQLDatabaseInfo> Databases
        {
            get { return m_databases; }
            set { m_databases = value; }
        }

        /// <summary>
        /// Both lists start empty rather than null, so callers can add to them straight away.
        /// </summary>
        public SQLServerInfo()
        {
            m_databases = new List<SQLDatabaseInfo>();
            m_profilesList = new List<Guid>();
        }

        /// <summary>
        /// Overwrites the credentials with their encrypted form, so calling it twice encrypts them
        /// twice; each call has to be matched by one DecriptAuthSettings call to get back the plain
        /// values.
        /// </summary>
        internal void EncryptAuthSettings()
        {
            UserName = EncryptionModule.Encrypter.Encrypt(UserName);
            Password = EncryptionModule.Encrypter.Encrypt(Password);
        }

        /// <summary>
        /// Reverses EncryptAuthSettings by replacing the stored values with their decrypted form.
        /// </summary>
        internal void DecriptAuthSettings()
        {
            UserName = EncryptionModule.Encrypter.Decrypt(UserName);
            Password = EncryptionModule.Encrypter.Decrypt(Password);
        }
    } 
}
