using System;
using System.Data.Odbc;
using MiscUtils.Sync;

namespace renrorel
{
    /// <summary>
    /// Where the program keeps its files: everything lies under the Data folder beside the program.
    /// </summary>
    public static class Config
    {
        public static readonly string DataFolder = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data");

        public static readonly string DataFolder_Settings = DataFolder + "\\Settings";
        public static readonly string DataFolder_Checks = DataFolder + "\\Checks";
        public static readonly string DataFolder_ChecksInternal = DataFolder + "\\ChecksInternal";
        public static readonly string DataFolder_Operational = DataFolder + "\\Operational";
        public static readonly string DataFolder_OperationalDbMaintenance = DataFolder + "\\Operational DbMaintenance";
        public static readonly string DataFolder_OperationalEVTScanData = DataFolder + "\\Operational EVTScanData";
        public static readonly string DataFolder_OperationalW3CScanData = DataFolder + "\\Operational W3CScanData";
        public static readonly string DataFolder_OperationalTextLogScanData = DataFolder + "\\Operational TextLogScanData";
        public static readonly string DataFolder_OperationalSync = DataFolder + "\\Operational Sync";
        public static readonly string DataFolder_StdMibs = DataFolder + "\\StdMibs";
        public static readonly string DataFolder_FileStg = DataFolder + "\\FileStg";
        public static readonly string DebugFolder = DataFolder + "\\Debug";
        public static readonly string GeneralFolder = DataFolder + "\\General";
        public static readonly string TemplatesFolder = DataFolder + "\\Templates";
        public static readonly string ReportsEventsFolder = DataFolder + "\\Reports";
        public static readonly string ReportsEventsHeadersFile = ReportsEventsFolder + "\\reportsHeaders.xml";
        public static readonly string ModuleStringsFile = DataFolder + "\\toolcfg_moduleStrings.xml";
        public static readonly string ConfigDbPath = DataFolder + "\\config.db";
        public static readonly string DashboardCacheNSMConnectionString = "Data Source=" + DataFolder + "\\cache_nsm.sdf";

        /// <summary>wkhtmltopdf, found on the PATH, run in the Data folder.</summary>
        public static readonly string WkhtmltopdfApplication = "wkhtmltopdf";
        public static readonly string WkhtmltopdfFolder = DataFolder;

        /// <summary>Guards the files of the Data folder that several processes write.</summary>
        public static readonly SafeMutex Mutex = new SafeMutex("Landetro_Config");

        private static OdbcConnection s_connection;

        /// <summary>The open ODBC connection to the configuration database (SQLite through unixODBC).</summary>
        public static OdbcConnection OdbcConnection()
        {
            if (s_connection == null)
            {
                bool created = !System.IO.File.Exists(ConfigDbPath);
                s_connection = new OdbcConnection("Driver=SQLite3;Database=" + ConfigDbPath.Replace('\\', '/'));
                s_connection.Open();
                if (created)
                    CreateConfigDb(s_connection);
            }
            return s_connection;
        }

        /// <summary>Creates the tables of a new configuration database from the script in the Data folder.</summary>
        private static void CreateConfigDb(OdbcConnection connection)
        {
            foreach (string statement in System.IO.File.ReadAllText(DataFolder + "\\configDb.sql").Split(';'))
            {
                string sql = System.Text.RegularExpressions.Regex.Replace(statement, "--.*", "").Trim();
                if (sql.Length > 0)
                {
                    using (OdbcCommand command = new OdbcCommand(sql, connection))
                        command.ExecuteNonQuery();
                }
            }
        }

        public static void ResetConnection()
        {
            if (s_connection != null)
            {
                s_connection.Close();
                s_connection = null;
            }
        }
    }
}
