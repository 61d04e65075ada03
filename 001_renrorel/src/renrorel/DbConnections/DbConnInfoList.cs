/*
 * Serializable list of database connections that gives each added connection the next number from
 * LastId.
 */
using System;
using System.Collections.Generic;
using renrorel.Common;

namespace renrorel.DbConnections
{
    [Serializable]
    public class DbConnInfoList
    {
        private List<DbConnInfo> m_connections;
        private int m_lastId;
        public DbConnInfoList()
        {
            m_lastId = 0;
            m_connections = new List<DbConnInfo>();
        }
        /// <summary>
        /// Ids start at 0: the first connection gets 0 and LastId becomes 1. LastId is stored with
        /// the list, so numbering continues after a reload.
        /// </summary>
        public int AddDbConn(DbConnInfo conn)
        {
            conn.Id = LastId;
            LastId++;
            Connections.Add(conn);
            return conn.Id;
        }
        public int LastId
        {
            get { return m_lastId; }
            set { m_lastId = value; }
        }

        public List<DbConnInfo> Connections
        {
            get { return m_connections; }
            set { m_connections = value; }
        }

    }
}
