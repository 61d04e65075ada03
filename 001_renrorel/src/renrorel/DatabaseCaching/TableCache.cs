/*
 * Keeps an in-memory copy of one database table in a DataSet, loaded over ODBC on first use and
 * reloaded when ChangeInfoMgr reports the table changed. Reads (RowCount, Select, GetAllRows,
 * CreateRow) check that state first, and Select results are memoized by filter text until the next
 * load or local change. Insert, Delete and MarkAsChanged alter only the local copy. CommitChanges
 * writes that copy back through a command builder, records the change, then adopts the new change
 * date so the cache does not reload its own write. Loading and committing run under the shared
 * Config.Mutex.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using renrorel.ChangeTracking;


namespace renrorel.DatabaseCaching
{
    public class TableCache
    {
        /// <summary>
        /// Set by local edits and cleared only by a successful commit; CommitChanges does nothing
        /// while it is false.
        /// </summary>
        bool m_isChanged = false;
        String m_tableName;
        DataSet m_ds;
        /// <summary>
        /// Last table change date this copy has taken in; TableAltered compares ChangeInfoMgr's
        /// date against it.
        /// </summary>
        DateTime m_tableTimeStamp;
        /// <summary>
        /// Database-wide stamp last seen. Only a newer stamp makes TableAltered look up the table's
        /// own date.
        /// </summary>
        DateTime m_dbTimeStamp;

        /// <summary>
        /// Memoized Select results, keyed by the where clause or by where + "_" + order by. It is
        /// cleared on load, commit and local change, since a cached DataRow array would not reflect
        /// added or deleted rows.
        /// </summary>
        Dictionary<string, DataRow[]> m_queryCache;

        public TableCache(string name)
        {
            m_ds = new DataSet();
            TableName = name;
            // Taken before any data is loaded, so changes recorded earlier do not count as
            // alterations.
            m_tableTimeStamp = ChangeInfoMgr.GetLastChangeDate(TableName, ChangeType.TableAltered);
            m_dbTimeStamp = ChangeInfoMgr.GetDbTimeStamp();
            m_queryCache = new Dictionary<string, DataRow[]>();
        }

        /// <summary>
        /// Loads table data from database
        /// </summary>
        private void loadData()
        {
            // Held for the whole reload so no other caller reads or commits while the table is
            // replaced; it is released after the catch, so a failed load still frees it.
            Config.Mutex.WaitOne();
            try
            {
                m_queryCache.Clear();
                LANDETROLog.LogInfo("Loading data for table: {0}", TableName);
                string queryTable = String.Format("select * from {0}", TableName);
                OdbcDataAdapter oda = new OdbcDataAdapter(queryTable, Config.OdbcConnection());

                if (m_ds.Tables.Contains(TableName))
                {
                    // Dropping the old DataTable discards any uncommitted local edits; a fresh one
                    // is added so Fill builds its columns from the query.
                    m_ds.Tables.Remove(TableName);
                }

                m_ds.Tables.Add(TableName);
                oda.Fill(m_ds, TableName);
                LANDETROLog.LogInfo("Table data loaded for {0}", TableName);
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Unexpected exception: {0}", ex.Message);
            }
            Config.Mutex.ReleaseMutex();
        }

        public int RowCount()
        {
            // When the table is not loaded, the || skips TableAltered, so its stamp updates do not
            // run on a first call.
            if (!TableLoaded || TableAltered)
            {
                loadData();
            }

            return m_ds.Tables[TableName].Rows.Count;
        }
        /// <summary>
        /// Commit local data changes to database. 
        /// </summary>
        public void CommitChanges()
        {
            if (IsChanged)
            {

                bool committed = false;
                Config.Mutex.WaitOne();
                try
                {
                    LANDETROLog.LogInfo("Commiting changes for table: {0}", TableName);
                    m_queryCache.Clear();
                    string queryTable = String.Format("select * from {0}", TableName);

                    OdbcDataAdapter oda = new OdbcDataAdapter(queryTable, Config.OdbcConnection());
                    OdbcCommandBuilder ocb = new OdbcCommandBuilder(oda);
                    // OverwriteChanges makes the generated UPDATE and DELETE match rows by key
                    // only, so rows changed in the database since loading are overwritten rather
                    // than raising a concurrency error.
                    ocb.ConflictOption = System.Data.ConflictOption.OverwriteChanges;
                    // Bracket quoting lets the builder emit column names that are reserved words
                    // or contain spaces.
                    ocb.QuotePrefix = "[";
                    ocb.QuoteSuffix = "]";
                    oda.Update(m_ds, TableName);
                    // By some strange reason if we uses one connection for some earlier, that operation works only once.
                    // Very dirty workarroung to resest connection when some of connection need to be updated.
                    Config.ResetConnection();
                    Config.OdbcConnection();
                    // Bumps the table's change date so other caches of this table see TableAltered
                    // as true.
                    ChangeInfoMgr.MarkAsChanged(TableName, ChangeType.TableAltered);
                    committed = true;
                }
                catch (Exception ex)
                {
                    LANDETROLog.LogError("Unexpected exception: {0}", ex.Message);
                }
                Config.Mutex.ReleaseMutex();
                if (committed)
                {
                    // Runs only after a successful write and outside the mutex. It adopts the new
                    // change date and clears IsChanged; after a failure, the edits stay pending
                    // and IsChanged stays true.
                    acceptTableChanges();
                }
            }
        }

        public DataRow[] Select(String sqlWhereClause)
        {
            return Select(sqlWhereClause, null);
        }
        
        public DataRow[] Select(String sqlWhereClause, String sqlOrderByClause)
        {
            if (!TableLoaded || TableAltered)
            {
                loadData();
            }

            if (string.IsNullOrEmpty(sqlOrderByClause))
            {
                DataRow[] rows;
                if (m_queryCache.ContainsKey(sqlWhereClause))
                {
                    // The same array instance is returned each time, so callers share it until the
                    // cache is cleared.
                    rows = m_queryCache[sqlWhereClause];
                }
                else
                {
                    rows = m_ds.Tables[TableName].Select(sqlWhereClause);
                    m_queryCache[sqlWhereClause] = rows;
                }

                return rows;
            }
            else
            {
                DataRow[] rows;
                // The key joins both clauses; for example, where "id = 3" and order "name" give
                // "id = 3_name".
                String key = sqlWhereClause + "_" + sqlOrderByClause;
                if (m_queryCache.ContainsKey(key))
                {
                    rows = m_queryCache[key];
                }
                else
                {
                    rows = m_ds.Tables[TableName].Select(sqlWhereClause, sqlOrderByClause);
                    m_queryCache[key] = rows;
                }

                return rows;
            }
        }

        public void Delete(String sqlWhereClause)
        {
            // Rows are only marked Deleted in the DataTable; the deletes reach the database at
            // CommitChanges.
            DataRow[] rows = Select(sqlWhereClause, null);
            foreach (DataRow row in rows)
            {
                row.Delete();
            }

            MarkAsChanged();
        }

        public DataRowCollection GetAllRows()
        {
            if (!TableLoaded || TableAltered)
            {
                loadData();
            }

            return m_ds.Tables[TableName].Rows;
        }

        public DataRow CreateRow()
        {
            if (!TableLoaded || TableAltered)
            {
                loadData();
            }
            return m_ds.Tables[TableName].NewRow();
        }

        public void Insert(DataRow row)
        {
            // The table must already exist here, which CreateRow ensures; the row stays in the
            // Added state until committed.
            m_ds.Tables[TableName].Rows.Add(row);
            MarkAsChanged();
        }
        /// <summary>
        /// Call this method to mark table as changed
        /// </summary>
        public void MarkAsChanged()
        {
            m_queryCache.Clear();
            m_isChanged = true;
        }

        private void acceptTableChanges()
        {
            m_tableTimeStamp = ChangeInfoMgr.GetLastChangeDate(TableName, ChangeType.TableAltered);
            m_isChanged = false;
        }

        public bool TableLoaded
        {
            get
            {
                // True once a DataTable with this name exists in the DataSet, whether or not Fill
                // succeeded.
                return m_ds.Tables.Contains(TableName);
            }
        }

        public bool TableAltered
        {
            get 
            {
                bool bRet;
                DateTime dtNow;
                dtNow = ChangeInfoMgr.GetDbTimeStamp();
                //
                // If database was changed, check change for the table
                //
                if (dtNow > m_dbTimeStamp)
                {
                    //
                    // Check if this table has changed
                    //
                    dtNow = ChangeInfoMgr.GetLastChangeDate(TableName, ChangeType.TableAltered);
                    bRet = (dtNow > m_tableTimeStamp);
                    if (bRet)
                    {
                        // Both stored stamps take the table's date, not the database stamp. When
                        // the table is unchanged, neither is updated, so later calls repeat the
                        // table lookup.
                        m_dbTimeStamp = dtNow;
                        m_tableTimeStamp = dtNow;
                    }
                }
                else
                {
                    bRet = false;
                }

                return bRet;
            }
        }
        /// <summary>
        /// Return true if table has been already changed, otherwise false
        /// </summary>
        public bool IsChanged
        {
            get 
            {
                return m_isChanged;
            }
            set
            {
                m_isChanged = value;
            }
        }

        public String TableName
        {
            get
            {
                return m_tableName;
            }
            set
            {
                m_tableName = value;
            }
        }
    }
}
