/*
 * Gathers licensing details, installation identifiers and usage counts, then posts them to a
 * configured license-check URL and records whether the reply carried a Location header.
 * CallLandetroKey creates an instance and calls GetData, which runs SetData to fill every field.
 * SetData fills the plain post fields first, then the hash fields: machine counts, the stored
 * event total, the esmproc process id and the per-source counts from BuildServersCount.
 * GetHashData formats the hash fields as XML, RC4-encrypts the text and Base64-encodes it. The
 * outcome lives in static fields shared by all callers: CallLandeTroKeyOnce repeats the request
 * until one gets as far as a response, and ResetLANDETROKeyCall clears that state so the next read
 * of IsKeyOk or DownloadLocation calls again.
 */
using System;
using System.Text;
using renrorel;
using System.Diagnostics;
using System.Data.SqlClient;
using System.Net;
using System.IO;
using System.Data;
using System.Threading;
using System.Reflection;
using renrorel.SQLServerAudit;

namespace Nagware
{
    public class AdvancedCallHome
    {
        #region Data members

        /// <summary>
        /// Assigned only in CallLandetroKey from the advanced request settings, after GetData has
        /// run and before the request is created.
        /// </summary>
        private string m_url = "";
        private string m_licenseKey = "";
        private string m_path = "";
        private string m_emailAdmin;
        private string m_productCode;
        private string m_prodVersion;
        private string m_buildNo;
        private string m_installID;
        private string m_hashData;
        private string m_hashLKey;
        private string m_hashEsmInstanceId;
        /// <summary>
        /// Encryption key GetHashData hands to RC4Engine; whoever reads HashData must use the same
        /// key to recover the XML.
        /// </summary>
        private string m_key = "RC4-KEY-PLACEHOLDER";

        /// <summary>
        /// Counts are kept as strings because they are only ever substituted into HashDataStructure
        /// by String.Format.
        /// </summary>
        private string m_noWks;
        private string m_noServers;
        private string m_noEvents;
        private string m_pidEsmService;

        /// <summary>
        /// Filled by BuildServersCount: each is the number of computers whose effective settings,
        /// their own or their group's depending on the inherit flag, enable that source.
        /// </summary>
        private string m_noWinEvSources;
        private string m_noSyslogEvSources;
        private string m_noSNMPEvSources;
        private string m_noW3CEvSources;
        private string m_noAuditEvSources;

        /// <summary>
        /// Sums of Servers.Count over the SQL audit groups; every group whose type is not SQLSERVER
        /// adds to the Oracle count.
        /// </summary>
        private string m_noSqlServers;
        private string m_noOracleServers;

        #endregion

        #region Properties

        public string NoWinEvSources
        {
            get { return m_noWinEvSources; }
            set { m_noWinEvSources = value; }
        }

        public string NoSyslogEvSources
        {
            get { return m_noSyslogEvSources; }
            set { m_noSyslogEvSources = value; }
        }

        public string NoSNMPEvSources
        {
            get { return m_noSNMPEvSources; }
            set { m_noSNMPEvSources = value; }
        }

        public string NoW3CEvSources
        {
            get { return m_noW3CEvSources; }
            set { m_noW3CEvSources = value; }
        }
        public string NoAuditEvSources
        {
            get { return m_noAuditEvSources; }
            set { m_noAuditEvSources = value; }
        }

        public string NoSqlServers
        {
            get { return m_noSqlServers; }
            set { m_noSqlServers = value; }
        }

        public string NoOracleServers
        {
            get { return m_noOracleServers; }
            set { m_noOracleServers = value; }
        }

        /// <summary>
        /// Placeholders 0 to 7 are filled in GetData in the same order: license key, path, admin
        /// email, product code, version, build, install id, then the encrypted hash data.
        /// </summary>
        string httpDataPattern = "license={0}&path={1}&email={2}&prodcode={3}&prodver={4}&build={5}&InstallID={6}&hashData={7}";

        /// <summary>
        /// Used when the main database connection has UseWinAuth set; takes only the server and
        /// database name.
        /// </summary>
        string sqlConnectionStringConst = "Data Source={0};Initial Catalog={1};Integrated Security=True;MultipleActiveResultSets=True";
        /// <summary>
        /// Used for SQL logins; placeholders are server, database, user name and password. Both
        /// templates enable MARS.
        /// </summary>
        string sqlConnectionStringPassConst = "Data Source={0};Initial Catalog={1};User ID={2};Password={3};MultipleActiveResultSets=True";

        #endregion

        public string Url
        {
            get { return m_url; }
            set { m_url = value; }
        }

        /// <summary>
        /// The thirteen placeholders must line up with the argument order in GetHashData; W3C sits
        /// at index 7 ahead of Syslog at 8, which differs from the order the fields are declared
        /// in.
        /// </summary>
        public string HashDataStructure
        {
            get
            {
                // Notes: please notice that <NoOracleServers> is the last added element; 
                string dataStructure = "<Data><LKeyHash>{0}</LKeyHash><EsmIHash>{1}</EsmIHash><NoWks>{2}</NoWks><NoSrvs>{3}</NoSrvs><NoEvts>{4}</NoEvts><PidEsm>{5}</PidEsm><WinEvS>{6}</WinEvS><W3CEvS>{7}</W3CEvS><SyslogEvS>{8}</SyslogEvS><SnmpEvS>{9}</SnmpEvS><AuditEvS>{10}</AuditEvS><SqlServs>{11}</SqlServs><OracleServs>{12}</OracleServs></Data>";
                return dataStructure;
            }
        }

        public string LicenseKey
        {
            get { return m_licenseKey; }
            set { m_licenseKey = value; }
        }
        public string Path
        {
            get { return m_path; }
            set { m_path = value; }
        }

        public string EmailAdmin
        {
            get { return m_emailAdmin; }
            set { m_emailAdmin = value; }
        }

        public string ProductCode
        {
            get { return m_productCode; }
            set { m_productCode = value; }
        }

        public string ProdVersion
        {
            get { return m_prodVersion; }
            set { m_prodVersion = value; }
        }

        public string BuildNo
        {
            get { return m_buildNo; }
            set { m_buildNo = value; }
        }
        public string InstallID
        {
            get { return m_installID; }
            set { m_installID = value; }
        }
        public string HashData
        {
            get { return m_hashData; }
            set { m_hashData = value; }
        }
        public string HashLKey
        {
            get { return m_hashLKey; }
            set { m_hashLKey = value; }
        }
        public string HashEsmInstanceId
        {
            get { return m_hashEsmInstanceId; }
            set { m_hashEsmInstanceId = value; }
        }
        public string NoWks
        {
            get { return m_noWks; }
            set { m_noWks = value; }
        }
        public string NoServers
        {
            get { return m_noServers; }
            set { m_noServers = value; }
        }
        public string NoEvents
        {
            get { return m_noEvents; }
            set { m_noEvents = value; }
        }
        public string PidEsmService
        {
            get { return m_pidEsmService; }
            set { m_pidEsmService = value; }
        }

        /// <summary>
        /// Field order matters: HashLKey reads LicenseKey, and GetHashData runs last because it
        /// reads every hash field, including the seven that BuildServersCount sets.
        /// </summary>
        private void SetData()
        {
            Licensing licMgr = new Licensing();
            GlobalConfig gc = new GlobalConfig();
            Branding brand = new Branding();

            //(1)Post fields 
            LicenseKey = licMgr.LicenseKey;
            // Fixed value, not read from settings.
            Path = "/esm/";

            EmailAdmin = GetEsmAdministratorUserEmail();

            BuildNo = gc.BuildNumber;
            InstallID = gc.InstallationGuid;
            ProductCode = brand.GetProperty("ProductSignature");

            // Keeps only the text before the first dot, so a minor version "3.1" with major "9"
            // gives ProdVersion "9.3".
            string minorVer = brand.GetProperty("ProductMinorVer").Split('.')[0];
            ProdVersion = brand.GetProperty("ProductMajorVer") + "." + minorVer;

            //(2)Hash data 
            HashEsmInstanceId = renrorel.ImportExportSettings.ImpExpSettingsMgr.EsmInstanceId.GetHashCode().ToString();
            NoWks = ComputerTypes.WorkstationsCount.ToString();
            NoServers = ComputerTypes.ServersCount.ToString();
            // GetCount yields -1 when there is no usable connection string or the query throws a
            // SqlException, so NoEvents can be "-1".
            NoEvents = GetCount().ToString();
            // Empty string when no matching process is running.
            PidEsmService = GetPid();
            HashLKey = LicenseKey.GetHashCode().ToString();
            BuildServersCount();
            HashData = GetHashData();
        }

        /// <summary>
        /// Fills HashDataStructure with the thirteen hash fields, RC4-encrypts the resulting XML
        /// with m_key and returns the cipher bytes as Base64, which SetData stores in HashData.
        /// </summary>
        private string GetHashData()
        {
            string data = String.Format(HashDataStructure,
                 HashLKey
                 , HashEsmInstanceId
                 , NoWks
                 , NoServers
                 , NoEvents
                 , PidEsmService
                 , NoWinEvSources
                 , NoW3CEvSources
                 , NoSyslogEvSources
                 , NoSNMPEvSources
                 , NoAuditEvSources
                 , NoSqlServers
                 , NoOracleServers);

            RC4Engine rc4 = new RC4Engine();
            rc4.EncryptionKey = m_key;
            rc4.InClearText = data;
            byte[] ciphered = rc4.Encrypt();
            string base64ciphered = Convert.ToBase64String(ciphered);
            return base64ciphered;
        }

        /// <summary>
        /// Scans the running processes and returns the id of the first one whose name contains
        /// "esmproc" anywhere, so "esmproc2" also matches; returns an empty string if none does.
        /// </summary>
        private string GetPid()
        {
            string result = "";
            Process[] processList = Process.GetProcesses();
            foreach (Process theProcess in processList)
            {
                if (theProcess.ProcessName.Contains("esmproc"))
                {
                    result = theProcess.Id.ToString();
                    break;
                }
            }
            return result;
        }

        private string GetEsmAdministratorName()
        {
            return NSESMSettings.NSAdvancedSettings.NSUsersAndGroups.O_UsersAndGroups.EventsManagerAdministrator;
        }

        /// <summary>
        /// Reads the administrator name from settings, checks that the user exists before fetching
        /// it, and returns that user's email address, or an empty string when the user is not
        /// found.
        /// </summary>
        private string GetEsmAdministratorUserEmail()
        {
            renrorel.UsersSettings.UsersManager usersManager = new renrorel.UsersSettings.UsersManager();

            renrorel.UsersSettings.User currentUser = null;
            string result = "";

            string username = GetEsmAdministratorName();

            if (usersManager.CheckIfUserExists(username, Guid.Empty))
            {
                currentUser = usersManager.GetUserByName(GetEsmAdministratorName());
            }

            if (currentUser != null)
            {
                result = currentUser.EmailAddress;
            }
            return result;
        }

        /// <summary>
        /// Builds a connection string for the main database from DbConnsMgr, choosing the template
        /// by UseWinAuth; returns an empty string when the server or database name is blank, or
        /// when any exception is raised, since the catch swallows all of them.
        /// </summary>
        private string GetDatabaseConnectionString()
        {
            string server = "";
            string database = "";
            string userName = "";

            try
            {
                renrorel.DbConnections.DbConnInfo dbInfo = renrorel.DbConnections.DbConnsMgr.MainDatabaseConnection;
                server = dbInfo.Server;
                userName = dbInfo.UserName;
                database = dbInfo.DbName;
                string password = dbInfo.Password;

                if (server.Trim().Length == 0 || database.Trim().Length == 0)
                    return "";

                string connectionString;
                if (dbInfo.UseWinAuth == true)
                    connectionString = String.Format(this.sqlConnectionStringConst, server, database);
                else
                    connectionString = String.Format(this.sqlConnectionStringPassConst, server, database, userName, password);
                
                return connectionString;
            }
            catch
            {
            }
            return "";
        }

        /// <summary>
        /// Runs a single query that sums the row counts of twelve event tables through UNION ALL
        /// and returns the total, or -1 when there is no connection string or a SqlException
        /// occurs; any other exception passes up to the caller.
        /// </summary>
        private int GetCount()
        {
            string connectionString = GetDatabaseConnectionString();
            string sqlCommString = " select sum(countev) from (  select count(*) AS countev from dbo.application_events  UNION ALL  select count(*) AS countev from dbo.directory_events  UNION ALL  select count(*) AS countev from dbo.custom_logs  UNION ALL  select count(*) AS countev from dbo.dns_events  UNION ALL  select count(*) AS countev from dbo.esm_audit  UNION ALL  select count(*) AS countev from dbo.events  UNION ALL  select count(*) AS countev from dbo.file_replication_events  UNION ALL  select count(*) AS countev from dbo.oracle_audit  UNION ALL  select count(*) AS countev from dbo.snmp_traps  UNION ALL  select count(*) AS countev from dbo.syslog_messages  UNION ALL  select count(*) AS countev from dbo.system_events  UNION ALL  select count(*) AS countev from dbo.w3celf_entries  ) AS [COUNTS] ; ";
            int count = -1;
            try
            {
                System.Data.SqlClient.SqlConnection conn = new SqlConnection();
                conn.ConnectionString = connectionString;
                System.Data.SqlClient.SqlCommand comm = new SqlCommand();
                comm.CommandText = sqlCommString;
                comm.Connection = conn;
                // Zero removes the command timeout, so the query waits however long the twelve
                // counts take.
                comm.CommandTimeout = 0;
                // The empty check comes after the objects are built, so an empty string from
                // GetDatabaseConnectionString gives -1 before any open is tried.
                if (connectionString == "")
                    return -1;
                if (conn.State == ConnectionState.Closed)
                    conn.Open();
                // SUM of COUNT(*) values comes back as an int, which is what this cast expects.
                count = (int)comm.ExecuteScalar();
                return count;
            }
            catch (SqlException se)
            {
                LANDETROLog.LogError(se.Message);
                return -1;
            }
        }

        /// <summary>
        /// Runs SetData to populate every field, then fills httpDataPattern to produce the
        /// form-encoded body that CallLandetroKey posts.
        /// </summary>
        private string GetData()
        {
            SetData();
            string data = String.Format(httpDataPattern,
                LicenseKey
                , Path
                , EmailAdmin
                , ProductCode
                , ProdVersion
                , BuildNo
                , InstallID
                , HashData
                );
            return data;
        }

        /// <summary>
        /// Looks up the group or the computer through crmiComputers and reports whether it has at
        /// least one Windows event log configured; crmiComputers must already have been set by
        /// BuildServersCount.
        /// </summary>
        private bool HasWindowsSettings(Guid id, bool isGroup)
        {
            bool hasWindowsSettingsEnabled = false;
            if (isGroup)
            {
                //Check if group has any Windows event log
                renrorel.ComputersSettings.ComputerGroupInfo groupInfo = crmiComputers.GetGroup(id);
                if (groupInfo.WindowsEventsLogs.Count > 0)
                {
                    hasWindowsSettingsEnabled = true;
                }
            }
            else
            {
                //Check if computer has any Windows event log
                renrorel.ComputersSettings.ComputerInfo computerInfo = crmiComputers.GetComputerById(id);
                if (computerInfo.WindowsEventsLogs.Count > 0)
                {
                    hasWindowsSettingsEnabled = true;
                }
            }
            return hasWindowsSettingsEnabled;
        }

        /// <summary>
        /// Same lookup pattern as HasWindowsSettings, returning the group's or computer's
        /// SyslogProcessEvents flag.
        /// </summary>
        private bool HasSyslogSettings(Guid id, bool isGroup)
        {
            bool hasSystemEventSettings = false;
            if (isGroup)
            {
                //Check if group processes syslog events
                renrorel.ComputersSettings.ComputerGroupInfo groupInfo = crmiComputers.GetGroup(id);
                if (groupInfo.SyslogProcessEvents)
                {
                    hasSystemEventSettings = true;
                }

            }
            else
            {
                //Check if computer processes syslog events
                renrorel.ComputersSettings.ComputerInfo groupInfo = crmiComputers.GetComputerById(id);
                if (groupInfo.SyslogProcessEvents)
                {
                    hasSystemEventSettings = true;
                }
            }
            return hasSystemEventSettings;
        }

        /// <summary>
        /// Same lookup pattern, returning the SNMPTrapsProcessEvents flag.
        /// </summary>
        private bool HasSNMPSettings(Guid id, bool isGroup)
        {
            bool hasSNMPSettings = false;
            if (isGroup)
            {
                //Check if group processes SNMP traps
                renrorel.ComputersSettings.ComputerGroupInfo groupInfo = crmiComputers.GetGroup(id);
                if (groupInfo.SNMPTrapsProcessEvents)
                {
                    hasSNMPSettings = true;
                }

            }
            else
            {
                //Check if computer processes SNMP traps
                renrorel.ComputersSettings.ComputerInfo groupInfo = crmiComputers.GetComputerById(id);
                if (groupInfo.SNMPTrapsProcessEvents)
                {
                    hasSNMPSettings = true;
                }
            }
            return hasSNMPSettings;
        }

        /// <summary>
        /// Same lookup pattern, returning the ChecksEnabled flag; the result feeds the audit source
        /// count.
        /// </summary>
        private bool HasAuditSettings(Guid id, bool isGroup)
        {
            bool hasAuditSettings = false;
            if (isGroup)
            {
                //Check if group has any checks enabled
                renrorel.ComputersSettings.ComputerGroupInfo groupInfo = crmiComputers.GetGroup(id);
                if (groupInfo.ChecksEnabled)
                {
                    hasAuditSettings = true;
                }

            }
            else
            {
                //Check if computer has any checks enabled
                renrorel.ComputersSettings.ComputerInfo groupInfo = crmiComputers.GetComputerById(id);
                if (groupInfo.ChecksEnabled)
                {
                    hasAuditSettings = true;
                }
            }
            return hasAuditSettings;
        }

        /// <summary>
        /// Same lookup pattern; true when at least one W3C folder is configured.
        /// </summary>
        private bool HasW3CSettings(Guid id, bool isGroup)
        {
            bool hasW3CSettings = false;
            if (isGroup)
            {
                //Check if group has any W3C location
                renrorel.ComputersSettings.ComputerGroupInfo groupInfo = crmiComputers.GetGroup(id);
                if (groupInfo.W3CFolders.Count > 0)
                {
                    hasW3CSettings = true;
                }

            }
            else
            {
                //Check if computer has any W3C location
                renrorel.ComputersSettings.ComputerInfo groupInfo = crmiComputers.GetComputerById(id);
                if (groupInfo.W3CFolders.Count > 0)
                {
                    hasW3CSettings = true;
                }
            }
            return hasW3CSettings;
        }

        /// <summary>
        /// Replaced with a new manager on each BuildServersCount call; the Has*Settings helpers
        /// read it, so they only work after that call.
        /// </summary>
        renrorel.ComputersSettings.ComputersManager crmiComputers;

        SQLServerAuditSettings sqlServerSettings;

        /// <summary>
        /// Counts computers per event source, plus SQL Server and Oracle servers, and stores the
        /// results as strings. For each source a computer that inherits is judged by its group,
        /// otherwise by its own settings. For example, a computer inheriting Windows settings whose
        /// group has two event logs adds one to the Windows count.
        /// </summary>
        private void BuildServersCount()
        {
            crmiComputers = new renrorel.ComputersSettings.ComputersManager();           

            int countWinEvSources = 0;
            int countSyslogEvSources = 0;
            int countSNMPEvSources = 0;
            int countW3CEvSources = 0;
            int countAuditEvSources = 0;
            int countSqlServers = 0;

            int countOracleServers = 0;

            bool hasSetting = false;
            foreach (renrorel.ComputersSettings.ComputerInfo ci in crmiComputers.GetAllComputers())
            {
                // Each of the five checks below overwrites hasSetting before testing it, so one
                // source's result never carries into the next.
                hasSetting = false;
                //WinEvents
                if (ci.WindowsEventsInheritSettings)
                {
                    hasSetting = HasWindowsSettings(ci.GroupId, true);
                }
                else
                {
                    hasSetting = HasWindowsSettings(ci.Id, false);
                }
                if (hasSetting)
                {
                    countWinEvSources++;
                }

                //W3C
                if (ci.W3CInheritSettings)
                {
                    hasSetting = HasW3CSettings(ci.GroupId, true);
                }
                else
                {
                    hasSetting = HasW3CSettings(ci.Id, false);
                }
                if (hasSetting)
                {
                    countW3CEvSources++;
                }
                //Syslog
                if (ci.SyslogInheritSettings)
                {
                    hasSetting = HasSyslogSettings(ci.GroupId, true);
                }
                else
                {
                    hasSetting = HasSyslogSettings(ci.Id, false);
                }
                if (hasSetting)
                {
                    countSyslogEvSources++;
                }
                //SNMPTraps
                if (ci.SNMPTrapsInheritSettings)
                {
                    hasSetting = HasSNMPSettings(ci.GroupId, true);
                }
                else
                {
                    hasSetting = HasSNMPSettings(ci.Id, false);
                }
                if (hasSetting)
                {
                    countSNMPEvSources++;
                }

                //Audit
                if (ci.InheritChecks)
                {
                    hasSetting = HasAuditSettings(ci.GroupId, true);
                }
                else
                {
                    hasSetting = HasAuditSettings(ci.Id, false);
                }
                if (hasSetting)
                {
                    countAuditEvSources++;
                }
            }

            // Loads the audit settings fresh; each group adds all of its servers, enabled or not,
            // to one of the two totals.
            sqlServerSettings = new SQLServerAuditSettings();

            foreach (SQLGroupInfo group in sqlServerSettings.Groups)
            {
                if (group.SqlServerType == SQLServerAuditSettings.DbAuditSource.SQLSERVER)
                {
                    countSqlServers = countSqlServers + group.Servers.Count;
                }
                else
                {
                    countOracleServers = countOracleServers + group.Servers.Count;
                }

            }

            NoAuditEvSources = countAuditEvSources.ToString();
            NoSqlServers = countSqlServers.ToString();
            m_noOracleServers = countOracleServers.ToString();
            NoSNMPEvSources = countSNMPEvSources.ToString();
            NoSyslogEvSources = countSyslogEvSources.ToString();
            NoW3CEvSources = countW3CEvSources.ToString();
            NoWinEvSources = countWinEvSources.ToString();
        }

        /// <summary>
        /// Static state shared by every caller in the process; it is set only by CallLandetroKey
        /// and cleared only by ResetLANDETROKeyCall.
        /// </summary>
        private static bool m_landetroKeyCallMade = false;
        private static bool m_licenseKeyOk = false;
        private static string m_downloadLocation = "";

        /// <summary>
        /// Clears the cached result so the next IsKeyOk or DownloadLocation read sends a new
        /// request; m_downloadLocation keeps its old value.
        /// </summary>
        public static void ResetLANDETROKeyCall()
        {
            m_landetroKeyCallMade = false;
            m_licenseKeyOk = false;
        }

        /// <summary>
        /// Triggers the request if needed. While no call has got as far as a response, for example
        /// when the server cannot be reached, this returns true rather than the stored flag.
        /// </summary>
        public static bool IsKeyOk
        {
            get
            {
                CallLandeTroKeyOnce();
                if (m_landetroKeyCallMade)
                {
                    LANDETROLog.LogInfo("Is key ok: {0}", m_licenseKeyOk);
                    return m_licenseKeyOk;
                }
                return true;
            }
        }

        /// <summary>
        /// Empty until a response has been received with a header whose name contains "Location".
        /// </summary>
        public static string DownloadLocation
        {
            get
            {
                CallLandeTroKeyOnce();
                return m_downloadLocation;
            }
        }

        public static void CallLandeTroKeyOnce()
        {
            if (!m_landetroKeyCallMade)
            {
                CallLandetroKey();
            }
        }

        /// <summary>
        /// Posts the data from GetData to the Link_LandetroKey URL using credentials decrypted from
        /// GlobalConfig. A response marks the call as made, and a header named like "Location"
        /// marks the key as ok and stores that header's value. Any exception is logged, which
        /// leaves m_landetroKeyCallMade false so the next call retries.
        /// </summary>
        public static void CallLandetroKey()
        {
            try
            {
                LANDETROLog.LogInfo("Checking key ...");
                AdvancedCallHome ach = new AdvancedCallHome();
                string data = ach.GetData();

                ach.Url = NSESMSettings.NSAdvancedSettings.NSAdvancedRequests.O_AdvancedRequests.Link_LandetroKey;

                HttpWebRequest httpWReq = (HttpWebRequest)WebRequest.Create(ach.Url);
                // Two-second limit in milliseconds, so a slow server fails the call quickly and is
                // treated as not yet called.
                httpWReq.Timeout = 2000;
                // With redirects off, a redirect reply comes back as the response itself, so its
                // Location header can be read below.
                httpWReq.AllowAutoRedirect = false;
                httpWReq.UseDefaultCredentials = false;
                httpWReq.PreAuthenticate = true;

                string userName = EncryptionModule.Encrypter.Decrypt(GlobalConfig.LandetroKey_User);
                string password = EncryptionModule.Encrypter.Decrypt(GlobalConfig.LandetroKey_Pass);

                NetworkCredential myCred = new NetworkCredential(userName, password);
                httpWReq.Credentials = myCred;

                LANDETROLog.LogInfo("Start sending request >>");
                httpWReq.ContentType = "application/x-www-form-urlencoded";
                httpWReq.Method = "POST";

                // ContentLength is taken from the encoded byte count, not the string length,
                // because the two can differ under Encoding.Default.
                byte[] postData = Encoding.Default.GetBytes(data);
                httpWReq.ContentLength = postData.Length;

                Stream requestStream = httpWReq.GetRequestStream();
                requestStream.Write(postData, 0, postData.Length);
                requestStream.Close();
                LANDETROLog.LogInfo("End sending request >>");

                LANDETROLog.LogInfo("Receving response>>");
                HttpWebResponse httpWResp = (HttpWebResponse)httpWReq.GetResponse();
                if (httpWResp != null)
                {
                    StreamReader reader = new StreamReader(httpWResp.GetResponseStream());
                    string xmlResultString = reader.ReadToEnd().Trim();
                    LANDETROLog.LogInfo("Received " + xmlResultString);
                }
                // Set once any response arrives, whatever its content, so CallLandeTroKeyOnce
                // stops sending further requests.
                m_landetroKeyCallMade = true;

                for (int i = 0; i < httpWResp.Headers.Count; i++)
                {
                    // A substring test on the header name, so any header name containing
                    // "Location" is accepted; only the first match is used.
                    if (httpWResp.Headers.Keys[i].Contains("Location"))
                    {
                        m_licenseKeyOk = true;
                        m_downloadLocation = httpWResp.Headers[i];
                        break;
                    }
                }

            }
            catch (Exception ex)
            {
                LANDETROLog.LogError(ex.Message);
            }
        }

    }
}
