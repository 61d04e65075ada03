/*
 * Serializable description of one SQL Server instance to audit: its instance name, how to
 * authenticate, optional credentials, and the databases and event names to watch. The constructor
 * starts with empty lists and AuthType.DefaultCredentials. InstanceName and Credentials stay null
 * until set.
 */
using System;
using System.Collections.Generic;
using renrorel.Common;

namespace renrorel.ComputersSettings.SQLAudit
{
    [Serializable]
    public class SQLServerInfo
    {
        private string m_instanceName;
        private AuthType m_authType;
        private Credentials m_credentials;
        private List<SQLDatabaseInfo> m_databases;
        private List<string> m_eventsToMonitor;

        public SQLServerInfo()
        {
            m_databases = new List<SQLDatabaseInfo>();
            m_authType = AuthType.DefaultCredentials;
            m_eventsToMonitor = new List<string>();
        }

        public string InstanceName
        {
            get
            {
                return m_instanceName;
            }
            set
            {
                m_instanceName = value;
            }
        }

        public AuthType AuthType
        {
            get
            {
                return m_authType;
            }
            set
            {
                m_authType = value;
            }
        }
        /// <summary>
        /// Null by default. When set, the Credentials object keeps the user name and password in
        /// the form Encrypter produces, through its own properties.
        /// </summary>
        public Credentials Credentials
        {
            get
            {
                return m_credentials;
            }
            set
            {
                m_credentials = value;
            }
        }
        public List<SQLDatabaseInfo> Databases
        {
            get
            {
                return m_databases;
            }
            set
            {
                m_databases = value;
            }
        }
        public List<string> EventsToMonitor
        {
            get
            {
                return m_eventsToMonitor;
            }
            set
            {
                m_eventsToMonitor = value;
            }
        }

    }
}
