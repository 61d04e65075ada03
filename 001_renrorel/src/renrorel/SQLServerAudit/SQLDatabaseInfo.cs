using renrorel;
using System;
using renrorel.ProfilesSettings;
using renrorel.FiltersSettings;
using System.Xml.Serialization;
using EncryptionModule;

namespace renrorel.SQLServerAudit
{
    /// <summary>
    /// Structure containing information about the database where events should be scanned.
    /// </summary>
    [Serializable]
    public class SQLDatabaseInfo
    {
        private string m_name;
        private bool m_scanEnabled;

        /// <summary>
        /// Database name.
        /// </summary>
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        /// <summary>
        /// True if scanning should be started for that database, false otherwise.
        /// </summary>
        public bool ScanEnabled
        {
            get { return m_scanEnabled; }
            set { m_scanEnabled = value; }
        }
    }
}
