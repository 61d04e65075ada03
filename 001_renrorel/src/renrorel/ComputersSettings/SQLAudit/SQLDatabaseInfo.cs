/*
 * Serializable data holder pairing a database name with the authentication type and credentials
 * used for it; its properties just store and return their fields.
 */
using System;
using renrorel.Common;

namespace renrorel.ComputersSettings.SQLAudit
{
    [Serializable]
    public class SQLDatabaseInfo
    {
        string m_name;
        AuthType m_authType;
        Credentials m_credentials;

        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }
        public AuthType AuthType
        {
            get { return m_authType; }
            set { m_authType = value; }
        }
        public Credentials Credentials
        {
            get { return m_credentials; }
            set { m_credentials = value; }
        }
    }
}
