/*
 * Reads and writes name/value settings grouped by module in the cached ConfigNVPs table. Every
 * method holds Config.Mutex for its whole run, so calls sharing that mutex do not interleave with
 * other configuration access. Filters are built as DataTable.Select expressions, with each value
 * passed through escapeFilterValue first. Read errors are logged and yield an empty or partial
 * result; write errors are logged and rethrown.
 */
using System;
using System.Collections.Generic;
using renrorel.DatabaseCaching;
using System.Data;
using System.Data.Odbc;

namespace renrorel
{
    public class ConfigNVPs
    {
        /// <summary>
        /// Rows with a null name are skipped, and a null value becomes an empty string. If two rows
        /// share a name, the later row wins.
        /// </summary>
        public Dictionary<string, string> GetConfigNVPsForModule(string module)
        {
            Config.Mutex.WaitOne();

            Dictionary<string, string> res = new Dictionary<string, string>();
            try
            {
                string filter = String.Format("module='{0}'", escapeFilterValue(module));
                DataRow[] rows = DatabaseCache.Tables["ConfigNVPs"].Select(filter, null);
                foreach (DataRow row in rows)
                {
                    if (row["name"] != DBNull.Value)
                    {
                        string name = (string)row["name"];
                        string val;
                        if (row["value"] != DBNull.Value)
                        {
                            val = (string)row["value"];
                        }
                        else
                        {
                            val = "";
                        }
                        res[name] = val;
                    }
                }

            }
            catch (Exception exc)
            {
                LANDETROLog.LogError("Unexpected exception:{0}", exc.Message);
            }

            Config.Mutex.ReleaseMutex();
            return res;

        }
        /// <summary>
        /// Returns the first match's value, or an empty string when nothing matches. A null value
        /// fails the cast; that failure is logged and also gives an empty string.
        /// </summary>
        public string GetValue(string module, string valueName)
        {
            Config.Mutex.WaitOne();
            string res = "";
            try
            {
                string filter = String.Format("(module='{0}') and (name='{1}')", escapeFilterValue(module), escapeFilterValue(valueName));
                DataRow[] rows = DatabaseCache.Tables["ConfigNVPs"].Select(filter, null);
                if (rows.Length > 0)
                {
                    res = (string)rows[0]["value"];
                }

            }
            catch (Exception exc)
            {
                LANDETROLog.LogError("Unexpected exception:{0}", exc.Message);
            }
            Config.Mutex.ReleaseMutex();
            return res;
        }
        /// <summary>
        /// Updates the first matching row, or inserts a new row with an id from the table's
        /// auto-number. If the table still reports IsChanged after CommitChanges, the commit is
        /// taken as failed and an exception is raised, so callers learn the value was not stored.
        /// </summary>
        public void SetValue(string module, string name, string value)
        {
            Config.Mutex.WaitOne();
            try
            {
                string filter = String.Format("name = '{0}' and module='{1}'", escapeFilterValue(name), escapeFilterValue(module));
                DataRow[] rows = DatabaseCache.Tables["ConfigNVPs"].Select(filter);
                if (rows.Length > 0)
                {
                    DataRow dr = rows[0];
                    dr["value"] = value;
                    DatabaseCache.Tables["ConfigNVPs"].MarkAsChanged();
                    DatabaseCache.Tables["ConfigNVPs"].CommitChanges();
                }
                else
                {
                    DataRow nvp = DatabaseCache.Tables["ConfigNVPs"].CreateRow();
                    nvp["id"] = DatabaseCache.AutoNumbers["ConfigNVPs"].Generate();
                    nvp["value"] = value;
                    nvp["module"] = module;
                    nvp["name"] = name;
                    DatabaseCache.Tables["ConfigNVPs"].Insert(nvp);
                    DatabaseCache.Tables["ConfigNVPs"].CommitChanges();
                }
                if (DatabaseCache.Tables["ConfigNVPs"].IsChanged)
                {
                    throw new InvalidOperationException("The value was not stored");
                }
            }
            catch (Exception exc)
            {
                // Released here because the rethrow skips the release below; each path releases
                // the mutex exactly once.
                LANDETROLog.LogError("Unexpected exception:{0}", exc.Message);
                Config.Mutex.ReleaseMutex();
                throw;
            }

            Config.Mutex.ReleaseMutex();

        }
        /// <summary>
        /// Doubles single quotes, so a value such as it's becomes it''s and stays inside the quoted
        /// filter literal.
        /// </summary>
        private static string escapeFilterValue(string val)
        {
            return val == null ? null : val.Replace("'", "''");
        }
    }
}
