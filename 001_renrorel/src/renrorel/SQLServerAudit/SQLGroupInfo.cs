/*
 * Holds the settings of one group of SQL Server instances that are audited together. These cover
 * credentials, scan and maintenance intervals, event retention, the profile ids applied to the
 * group and its list of servers. The class is marked Serializable and exposes each field through a
 * plain property. LookupServerByName and LookupServerStartingWith find a member server by exact
 * name or by machine name. EncryptAuthSettings and DecriptAuthSettings convert the credentials of
 * the group and of each server in place.
 */
using System;
using System.Collections.Generic;

namespace renrorel.SQLServerAudit
{
    [Serializable]
    public class SQLGroupInfo
    {
        /// <summary>
        /// Both lists start empty, so lookups and the credential loops can iterate them right after
        /// construction.
        /// </summary>
        public SQLGroupInfo()
        {
            m_servers = new List<SQLServerInfo>();
            m_profilesList = new List<Guid>();
        }

        public SQLServerInfo LookupServerByName(String sqlServerName)
        {
            // Case-insensitive full-name match; the first matching server is returned, or null
            // when none match.
            foreach (SQLServerInfo si in Servers)
            {
                if (String.Compare(sqlServerName, si.Name, true) == 0)
                    return si;
            }
            return null;
        }

        /// <summary>
        /// Does a 'string starts with' comparison against the name
        /// of all servers in this group. The sqlServerName
        /// must be either 1) equal to the name of a server
        /// in this group, or 2) the name of a server in this
        /// group up to the MSSQLSERVER instance delimiter
        /// character (\).  
        /// </summary>
        /// <param name="sqlServerName">Name of SQL server to find</param>
        /// <returns>The and instance of SQLServerInfo that corresponds to
        /// the requested SQL server machine \ instance.  Can be
        /// null</returns>
        public SQLServerInfo LookupServerStartingWith(String sqlServerName)
        {
            foreach (SQLServerInfo si in Servers)
            {
                // This test only narrows the candidates; the inner test requires the name to end
                // there or to continue with a backslash.
                if (si.Name.StartsWith(sqlServerName, StringComparison.CurrentCultureIgnoreCase))
                {
                    // For a query of "srv1", a server named "SRV1\INST" matches, while "SRV10"
                    // does not because it continues with "0" instead of "\".
                    if (si.Name.Equals(sqlServerName, StringComparison.CurrentCultureIgnoreCase) ||
                        si.Name.StartsWith(sqlServerName + "\\", StringComparison.CurrentCultureIgnoreCase))
                    {
                        return si;
                    }
                }
            }
            return null;
        }

        #region Properties

        public String Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public String Description
        {
            get { return m_description; }
            set { m_description = value; }
        }

        public Boolean Enabled
        {
            get { return m_enabled; }
            set { m_enabled = value; }
        }
        
        /// <summary>
        /// Kept as a string; its format is not checked here.
        /// </summary>
        public String NormalOperationTime
        {
            get 
            { 
                return m_normalOperationTime; 
            }
            set 
            {
                m_normalOperationTime = value; 
            }
        }

        public Boolean SqlServerAuth
        {
            get { return m_sqlServerAuth; }
            set { m_sqlServerAuth = value; }
        }

        public String Username
        {
            get { return m_username; }
            set { m_username = value; }
        }

        public String Password
        {
            get { return m_password; }
            set { m_password = value; }
        }

        public Boolean ArchiveAll
        {
            get { return m_archiveAll; }
            set { m_archiveAll = value; }
        }

        public List<Guid> ProfilesList
        {
            get { return m_profilesList; }
            set { m_profilesList = value; }
        }

        public List<SQLServerInfo> Servers
        {
            get { return m_servers; }
            set { m_servers = value; }
        }

        /// <summary>
        /// Replaces the values in place, so a second call without DecriptAuthSettings in between
        /// encrypts text that is already encrypted.
        /// </summary>
        internal void EncryptAuthSettings()
        {
            Username = EncryptionModule.Encrypter.Encrypt(Username);
            Password = EncryptionModule.Encrypter.Encrypt(Password);
            // Each server's own credentials are converted along with the group's.
            foreach (SQLServerInfo si in m_servers)
            {
                si.EncryptAuthSettings();
            }
        }

        /// <summary>
        /// Reverses EncryptAuthSettings for the group and every server, and expects values that
        /// EncryptAuthSettings produced.
        /// </summary>
        internal void DecriptAuthSettings()
        {
            Username = EncryptionModule.Encrypter.Decrypt(Username);
            Password = EncryptionModule.Encrypter.Decrypt(Password);
            foreach (SQLServerInfo si in m_servers)
            {
                si.DecriptAuthSettings();
            }
        }

        public Boolean ProcessSecurityEventsOnly
        {
            get { return m_processSecurityEventsOnly; }
            set { m_processSecurityEventsOnly = value; }
        }

        public Boolean ProcessAllEvents
        {
            get { return m_processAllEvents; }
            set { m_processAllEvents = value; }
        }

        public int SqlServerType
        {
            get { return m_sqlServerType; }
            set { m_sqlServerType = value; }
        }

        /// <summary>
        /// Neither interval nor the day count below is range-checked by this class.
        /// </summary>
        public Int32 ScanIntervalInMinutes
        {
            get { return m_scanIntervalInMinutes; }
            set { m_scanIntervalInMinutes = value; }
        }

        public Int32 MaintenanceIntervalInMinutes
        {
            get { return m_maintenanceIntervalInMinutes; }
            set { m_maintenanceIntervalInMinutes = value; }
        }

        public Int32 DeleteEventsOlderThanDays
        {
            get { return m_deleteEventsOlderThanDays; }
            set { m_deleteEventsOlderThanDays = value; }
        }
        #endregion

        #region Member Data

        String m_name;
        String m_description;
        Boolean m_enabled;
        String m_normalOperationTime;
        Boolean m_sqlServerAuth;
        String m_username;
        String m_password;
        Boolean m_archiveAll;
        List<Guid> m_profilesList;
        List<SQLServerInfo> m_servers;
        int m_sqlServerType;
        Boolean m_processSecurityEventsOnly;
        Boolean m_processAllEvents;
        Int32 m_scanIntervalInMinutes;
        Int32 m_maintenanceIntervalInMinutes;
        Int32 m_deleteEventsOlderThanDays;
        #endregion
    }
}
