/*
 * Holds the list of SQL server groups and answers lookups over it by group name, by server name or
 * by server name prefix. Each lookup returns the first match in list order, or null. Encrypting
 * and decrypting credentials is passed on to every group in turn.
 */
using System;
using System.Collections.Generic;

namespace renrorel.SQLServerAudit
{
    [Serializable]
    public class SQLServerAuditSettings
    {
        /// <summary>
        /// The kinds of audited database servers, as SQLGroupInfo.SqlServerType holds them.
        /// </summary>
        public static class DbAuditSource
        {
            public const int SQLSERVER = SQLServerType.SQLServer;
        }

        public SQLServerAuditSettings()
        {
            m_groups = new List<SQLGroupInfo>();
        }

        private List<SQLGroupInfo> m_groups;
        public List<SQLGroupInfo> Groups
        {
            get { return m_groups; }
            set { m_groups = value; }
        }

        /// <summary>
        /// Compares invariant-lowercased names, so the match ignores case; a null name throws as
        /// soon as there is any group to compare against.
        /// </summary>
        public bool GroupExists(string name)
        {
            foreach (SQLGroupInfo group in this.Groups)
            {
                if (group.Name.ToLower(System.Globalization.CultureInfo.InvariantCulture) ==
                    name.ToLower(System.Globalization.CultureInfo.InvariantCulture))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the SQL server group by its name if exists.
        /// otherwise returns null.
        /// </summary>
        /// <param name="name">SQL server group name</param>
        /// <returns></returns>
        public SQLGroupInfo LookupGroupByName(string name)
        {
            foreach (SQLGroupInfo group in Groups)
            {
                // The comparison ignores case and uses the current culture.
                if (string.Compare(name, group.Name, true) == 0)
                {
                    return group;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first group whose own LookupServerByName finds the server, so the matching
        /// rules are those of SQLGroupInfo.
        /// </summary>
        public SQLGroupInfo LookupGroupByServerName(string name)
        {
            foreach (SQLGroupInfo group in Groups)
            {
                if (group.LookupServerByName(name )!= null)
                {
                    return group;
                }
            }
            return null;
        }

        public SQLServerInfo LookupServerByName(string name)
        {
            SQLServerInfo res;
            foreach (SQLGroupInfo group in Groups)
            {
                res = group.LookupServerByName(name);
                if (res != null)
                {
                    return res;
                }
            }
            return null;
        }
        /// <summary>
        /// Groups are tried in order and the first group's match wins, even when a later group
        /// holds a server that also fits.
        /// </summary>
        public SQLServerInfo LookupServerStartingWith(string sqlServerName)
        {
            SQLServerInfo res;
            foreach (SQLGroupInfo group in Groups)
            {
                res = group.LookupServerStartingWith(sqlServerName);
                if (res != null)
                {
                    return res;
                }
            }
            return null;
        }

        #region Internal functions
        /// <summary>
        /// Each group handles its own credentials; this method and DecriptAuthSettings only walk
        /// the list.
        /// </summary>
        internal void EncryptAuthSettings()
        {
            foreach (SQLGroupInfo group in m_groups)
            {
                group.EncryptAuthSettings();
            }
        }
        internal void DecriptAuthSettings()
        {
            foreach (SQLGroupInfo group in m_groups)
            {
                group.DecriptAuthSettings();
            }
        }
        #endregion
    }
}
