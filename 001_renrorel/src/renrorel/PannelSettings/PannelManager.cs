using System;
using System.Collections.Generic;
using System.Data;
using renrorel.DatabaseCaching;

namespace renrorel.PannelSettings
{
    public class PannelManager
    {
        public PannelManager()
        {
        }

        /// <summary>
        /// Get information about a pannel
        /// </summary>
        /// <param name="pannelName">The name of the pannel</param>
        /// <returns>Information about the panner; null if the panner is not found</returns>
        public PannelInfo GetPannelInfo(string pannelName)
        {
            Config.Mutex.WaitOne();
            PannelInfo info = null;
            try
            {
                //
                // Query the database for the pannel with the given name.
                //
                string query = string.Format("name = '{0}'", escapeFilterValue(pannelName));
                DataRow[] rows = DatabaseCache.Tables["PannelInfo"].Select(query);

                //
                // If a pannel with this name is found.
                //
                if (rows.Length > 0)
                {
                    //
                    // Create a pannel info object.
                    //
                    info = this.pannelInfoFromRow(rows[0]);
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Unexpected exception: {0}", ex.Message);
            }
            Config.Mutex.ReleaseMutex();

            return info;
        }

        /// <summary>
        /// Get information about a pannel
        /// </summary>
        /// <param name="pannelId">The id of the pannel</param>
        /// <returns>Information about the pannel; null if the pannel is not found</returns>
        public PannelInfo GetPannelInfoById(int pannelId)
        {
            Config.Mutex.WaitOne();
            PannelInfo info = null;
            try
            {
                //
                // Query the database for the pannel with the given id.
                //
                string query = string.Format("id = {0}", pannelId);
                DataRow[] rows = DatabaseCache.Tables["PannelInfo"].Select(query);

                //
                // If a pannel with this id is found.
                //
                if (rows.Length > 0)
                {
                    //
                    // Create a pannel info object.
                    //
                    info = this.pannelInfoFromRow(rows[0]);
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Unexpected exception: {0}", ex.Message);
            }
            Config.Mutex.ReleaseMutex();

            return info;
        }

        /// <summary>
        /// Gets the pannel info for a view
        /// </summary>
        /// <param name="viewId">The id of the view</param>
        /// <returns>A list with info about the pannels in a view</returns>
        public List<PannelInfo> GetPannelInfosForView(int viewId)
        {
            Config.Mutex.WaitOne();
            List<PannelInfo> infoList = new List<PannelInfo>();
            try
            {
                //
                // Query the database for the pannels of the given view.
                //
                string query = string.Format("viewId = {0}", viewId);
                DataRow[] rows = DatabaseCache.Tables["PannelInfo"].Select(query);

                //
                // For each pannel found in this view.
                //
                foreach (DataRow row in rows)
                {
                    //
                    // Create a pannel info object.
                    //
                    PannelInfo info = this.pannelInfoFromRow(row);
                    if (info != null)
                    {
                        infoList.Add(info);
                    }
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Unexpected exception: {0}", ex.Message);
            }
            Config.Mutex.ReleaseMutex();

            return infoList;
        }

        /// <summary>
        /// Update pannel information
        /// </summary>
        /// <param name="info">Information about the pannel</param>
        public void UpdatePannelInfo(PannelInfo info)
        {
            Config.Mutex.WaitOne();
            try
            {
                //
                // Query the database for the pannel with the given id.
                //
                string query = string.Format("id = {0}", info.Id);
                DataRow[] rows = DatabaseCache.Tables["PannelInfo"].Select(query);

                //
                // If a pannel with this id is found.
                //
                if (rows.Length > 0)
                {
                    //
                    // Copy the pannel info into the row.
                    //
                    this.rowFromPannelInfo(rows[0], info);

                    DatabaseCache.Tables["PannelInfo"].MarkAsChanged();
                    DatabaseCache.Tables["PannelInfo"].CommitChanges();
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Unexpected exception: {0}", ex.Message);
            }
            Config.Mutex.ReleaseMutex();
        }

        private void rowFromPannelInfo(DataRow row, PannelInfo info)
        {
            try
            {
                row["name"] = info.Name;
                row["width"] = info.Width;
                row["height"] = info.Height;
                row["status"] = info.Status;
                row["column"] = info.Column;
                row["columnSpan"] = info.ColumnSpan;
                row["row"] = info.Row;
                row["rowSpan"] = info.RowSpan;
                row["viewId"] = info.ViewId;
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Unexpected exception when converting pannel info to row: {0}", ex.Message);
                throw;
            }
        }

        private PannelInfo pannelInfoFromRow(DataRow row)
        {
            PannelInfo info;
            try
            {
                info = new PannelInfo();
                info.Id = (int)row["id"];
                info.Name = (string)row["name"];
                info.Width = (int)row["width"];
                info.Height = (int)row["height"];
                info.Status = (string)row["status"];
                info.Column = (int)row["column"];
                info.ColumnSpan = (int)row["columnSpan"];
                info.Row = (int)row["row"];
                info.RowSpan = (int)row["rowSpan"];
                info.ViewId = (int)row["viewId"];
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Unexpected exception: {0}", ex.Message);
                info = null;
            }

            return info;
        }

        private static string escapeFilterValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        public ViewInfo GetViewInfo(string viewName)
        {
            Config.Mutex.WaitOne();
            ViewInfo info = null;
            try
            {
                //
                // Query the database for the view with the given name.
                //
                string query = string.Format("name = '{0}'", escapeFilterValue(viewName));
                DataRow[] rows = DatabaseCache.Tables["Views"].Select(query);

                //
                // If a view with this name is found.
                //
                if (rows.Length > 0)
                {
                    DataRow row = rows[0];
                    info = new ViewInfo();
                    info.Id = (int)row["id"];
                    info.Name = (string)row["name"];
                    info.Rows = (int)row["rows"];
                    info.Cols = (int)row["cols"];
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Unexpected exception: {0}", ex.Message);
                info = null;
            }
            Config.Mutex.ReleaseMutex();

            return info;
        }

        public void UpdateViewInfo(ViewInfo viewInfo)
        {
            Config.Mutex.WaitOne();
            try
            {
                string query = string.Format("id = {0}", viewInfo.Id);
                DataRow[] rows = DatabaseCache.Tables["Views"].Select(query);

                if (rows.Length > 0)
                {
                    DataRow row = rows[0];
                    row["name"] = viewInfo.Name;
                    row["rows"] = viewInfo.Rows;
                    row["cols"] = viewInfo.Cols;

                    DatabaseCache.Tables["Views"].MarkAsChanged();
                    DatabaseCache.Tables["Views"].CommitChanges();
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Unexpected exception: {0}", ex.Message);
            }
            Config.Mutex.ReleaseMutex();
        }
    }
}
