/*
 * Implements a set of monitoring checks, each a public method that takes the run arguments and a
 * CheckResult, probes a database, directory, Windows host or network service, and reports pass or
 * fail with a details text through result.SetEndMessage. Most checks follow one path: cast the
 * custom properties, look up the computer record by args.ComputerId and stop with a failure when
 * it is missing, read the name and credentials, run the probe, then turn caught exceptions into a
 * failed end message plus SetErrorOcurred. Checks that read Windows data remotely first connect to
 * the target's C$ share with the stored credentials and release that connection in a finally
 * block. TCP and UDP checks bound their connect with BeginConnect and a timed wait on the async
 * handle, and set send and receive timeouts for the later I/O. NetAPI and LSA interop declarations
 * sit beside the checks that call them.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using System.Net.NetworkInformation;
using System.DirectoryServices;
using System.Net;
using System.Net.Security;
using ActiveDs;
using System.Net.Mail;
using System.Net.Sockets;
using System.Net.Mime;
using System.Management.Automation;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.IO;
using System.Management;

using landetro.NSM.Checks;
using landetro.NSM.Properties;
using landetro.NSM.CustomProperties;
using landetro.NSM.SNMPLib;

namespace landetro.NSM.Engine
{
    /// <summary>
    /// Holds the check implementations; the private constructor and the static Instance make it a
    /// single shared object, and the only field it declares is Instance, so per-run data lives in
    /// locals and in the CheckResult passed to each method.
    /// </summary>
    public class MISC : BaseEngine
    {
        /// <summary>
        /// The one object through which callers reach these checks; it is built during type
        /// initialization, before any check runs.
        /// </summary>
        public static readonly MISC Instance = new MISC();

        /// <summary>
        /// Private so that no other code can create a second instance; all access goes through
        /// Instance.
        /// </summary>
        private MISC()
        {
        }

        #region SQLServer

        /// <summary>
        /// Opens a connection to the configured database and, unless CheckOnlyOpenConnection is
        /// set, runs SQLStatement and looks for SQLResult among every field of every returned row;
        /// the outcome is inverted for SQLCheckTypes.DoesNotContain.
        /// </summary>
        public void SQLServer(ICheckRunArguments args, CheckResult result)
        {
            SQLServer_CustomProperties cp = args.AllProperties.CustomPropertiesObject as SQLServer_CustomProperties;

            // The computer record supplies the server name and credentials; the database name,
            // instance, statement and expected text come from the custom properties.
            ComputerInfoWrapper computer = cp.GetComputerInfo(args.ComputerId);
            // An unknown computer id ends the check as failed with the id appended to the message,
            // before any connection is attempted.
            if (computer == null)
            {
                result.SetEndMessage(false, ComputerNotFound + args.ComputerId.ToString());
                return;
            }

            string host = computer.Name;
            string username = computer.UserName;
            string password = computer.Password;
            // A named instance is addressed as host\instance; for example host "db01" and instance
            // "SQL2" give "db01\SQL2". A blank or whitespace instance leaves the default instance.
            if (!string.IsNullOrWhiteSpace(cp.SqlInstance))
            {
                host += @"\" + cp.SqlInstance;
            }

            string connectionstring = string.Empty;
            // Integrated Windows authentication is chosen only when both user name and password
            // are blank; if either is set, SQL authentication is used and a missing part becomes
            // an empty string.
            if (string.IsNullOrWhiteSpace(username) && string.IsNullOrWhiteSpace(password))
            {
                // trusted connection (Windows NT auth)
                connectionstring = string.Format("Server={0};Database={1};Trusted_Connection = True;", host, cp.DatabaseName);
            }
            else
            {
                // The builder quotes values that contain separators such as ';' or '=', so a
                // password with those characters stays one key value in the connection string.
                SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
                builder.DataSource = host ?? string.Empty;
                builder.InitialCatalog = cp.DatabaseName ?? string.Empty;
                builder.UserID = username ?? string.Empty;
                builder.Password = password ?? string.Empty;
                connectionstring = builder.ConnectionString;
            }

            // Starts as true so that a successful Open with CheckOnlyOpenConnection set ends as a
            // pass with empty details.
            bool check = true;
            string details = "";
            try
            {
                using (SqlConnection connection = new SqlConnection())
                {
                    connection.ConnectionString = connectionstring;
                    // Open throws for an unreachable server, a missing database or a rejected
                    // login; the catch below turns any of those into a failed result carrying the
                    // exception message.
                    connection.Open();
                    if (!cp.CheckOnlyOpenConnection)
                    {
                        // A null expected text is treated as empty, and the text is trimmed so
                        // that padding in the configuration does not stop a match.
                        string sqlResult = cp.SQLResult;
                        if (sqlResult == null)
                        {
                            sqlResult = string.Empty;
                        }
                        sqlResult = sqlResult.Trim();

                        bool verForResult = false;
                        using (SqlCommand command = connection.CreateCommand())
                        {
                            command.CommandType = System.Data.CommandType.Text;
                            command.CommandText = cp.SQLStatement;
                            // CommandBehavior.CloseConnection makes closing the reader also close
                            // the connection; the outer using then disposes it.
                            using (SqlDataReader reader = command.ExecuteReader(System.Data.CommandBehavior.CloseConnection))
                            {
                                // Every row is read; the break further down only leaves the loop
                                // over the current row's fields, so later rows are still read even
                                // after a match.
                                while (reader.Read())
                                {
                                    // The array is sized to the row's column count, and GetValues
                                    // fills it with one object per column.
                                    object[] fieldvalues = new object[reader.FieldCount];
                                    reader.GetValues(fieldvalues);
                                    if (fieldvalues == null)
                                    {
                                        continue;
                                    }
                                    foreach (object value in fieldvalues)
                                    {
                                        // Null references and DBNull values are skipped, so a NULL
                                        // column never matches, not even when the expected text is
                                        // empty.
                                        if (value == null)
                                        {
                                            continue;
                                        }
                                        if (DBNull.Value.Equals(value))
                                        {
                                            continue;
                                        }
                                        // Each value is turned into text and trimmed, then
                                        // compared ignoring case: a column holding " OK " matches
                                        // an expected "ok".
                                        string temp = value.ToString().Trim();
                                        if (string.Compare(sqlResult, temp, true) != 0)
                                        {
                                            continue;
                                        }
                                        verForResult = true;
                                        break;
                                    }
                                }
                                reader.Close();
                            }
                        }
                        // verForResult is true when any field of any row matched; DoesNotContain
                        // flips it, so with that type a single matching field makes the check
                        // fail.
                        check = verForResult;
                        if (cp.SQLCheckType == SQLCheckTypes.DoesNotContain)
                        {
                            check = !verForResult;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from connecting, executing or reading makes the check fail, and
                // its message becomes both the details and the error text.
                check = false;
                details = ex.Message;
                result.SetErrorOcurred(ex.Message);
            }
            // The single reporting point for every path after the computer lookup, including the
            // exception path.
            result.SetEndMessage(check, details);
        }

        #endregion SQLServer

        #region InactiveUsers

        /// <summary>
        /// Lists the user accounts on the target through NetQueryDisplayInformation, reads level-2
        /// information for each one, skips disabled accounts, and fails with a list of every
        /// enabled account whose last logon lies more than DaysElapsed days in the past.
        /// </summary>
        public void InactiveUsers(ICheckRunArguments args, CheckResult result)
        {
            InactiveUsers_CustomProperties cp = args.AllProperties.CustomPropertiesObject as InactiveUsers_CustomProperties;

            ComputerInfoWrapper computer = cp.GetComputerInfo(args.ComputerId);
            if (computer == null)
            {
                result.SetEndMessage(false, ComputerNotFound + args.ComputerId.ToString());
                return;
            }

            string machine = computer.Name;
            // "." is replaced by "localhost", so that is the name passed to Ex.IsCurrentHost and
            // used as the server name in every NetAPI call below.
            if (machine == ".")
            {
                machine = "localhost";
            }
            string username = computer.UserName;
            string password = computer.Password;

            bool check = true;
            string details = string.Empty;
            ConnectToFolderManager2 connectionMgr = null;
            try
            {
                // For a target other than this host, a connection to its C$ share is opened with
                // the stored credentials before any NetAPI call, and the finally block releases it
                // even when a later step throws.
                if (!Ex.IsCurrentHost(machine))
                {
                    string connectedFolder = string.Format(@"\\{0}\C$", machine);
                    connectionMgr = new ConnectToFolderManager2();
                    connectionMgr.ConnectToFolder(connectedFolder, username, password);

                }

                // An empty list is treated as an error and thrown; there is no catch in this
                // method, so the exception reaches the caller while the finally block still
                // disconnects the share.
                List<UserInfo> users = GetUserList(machine);
                if (users.Count == 0)
                {
                    throw new Exception(Ex.Translate("No users. (unknown error)"));
                }
                // Each name found by the display query is looked up again one by one, because the
                // level-2 record carries the flags and last logon time that the display entries do
                // not.
                foreach (UserInfo user in users)
                {
                    IntPtr buffer;
                    // Level 2 asks for a USER_INFO_2 record; a nonzero return code is turned into
                    // a Win32Exception carrying that code.
                    int retval = NetUserGetInfo(machine, user.Username, 2, out buffer);
                    if (retval != 0)
                    {
                        throw new System.ComponentModel.Win32Exception(retval);
                    }
                    // Copies the native record into the managed struct; its string fields are
                    // marshalled into managed strings, so the native buffer can be freed after
                    // this point.
                    USER_INFO_2 userInf = (USER_INFO_2)Marshal.PtrToStructure(buffer, typeof(USER_INFO_2));
                    // Disabled accounts are freed and skipped, so they never appear in the
                    // inactive list however old their last logon is.
                    if ((userInf.usri2_flags & (int)__LocalUserFlags.UF_ACCOUNTDISABLE) == (int)__LocalUserFlags.UF_ACCOUNTDISABLE)
                    {
                        NetApiBufferFree(buffer);
                        continue;
                    }
                    // usri2_last_logon is a count of seconds after the epoch built here; a value
                    // of 86400 lands exactly one day after it.
                    DateTime last = new DateTime(1970, 1, 1, 0, 0, 0);
                    last = last.AddSeconds(userInf.usri2_last_logon);
                    // The elapsed time is measured against the local clock from DateTime.Now.
                    TimeSpan elapsed = DateTime.Now - last;
                    // The test is strictly greater than: with DaysElapsed 30, an account idle for
                    // 30.5 days is listed and one idle for 29.9 days is not. A stored value of 0
                    // lands on the epoch itself and so counts as inactive for any ordinary day
                    // limit.
                    if (elapsed.TotalDays > cp.DaysElapsed)
                    {                        
                        // Names are joined with a trailing ';', so two inactive accounts give
                        // "bob;ann;".
                        details += userInf.usri2_name + ";";
                    }
                    NetApiBufferFree(buffer);
                }
                // An empty collection means every enabled account logged on recently enough, which
                // is a pass; otherwise the check fails and the names are prefixed with "Inactive
                // users: ".
                if (details == string.Empty)
                {
                    details = "No inactive users";
                    check = true;
                }
                else
                {
                    details = "Inactive users: " + details;
                    check = false;
                }
                result.SetEndMessage(check, details);
            }
            finally
            {
                // Disconnect errors are logged and not rethrown, so they do not replace the result
                // already set or an exception already on its way out.
                if (connectionMgr != null)
                {
                    try
                    {
                        connectionMgr.DisconectFromFolder();
                        connectionMgr = null;
                    }
                    catch (Exception ex)
                    {
                        NSMLog.LogException(ex);
                    }
                }
            }
        }

        /// <summary>
        /// Collects user names and full names by paging through NetQueryDisplayInformation; each
        /// page is read entry by entry and freed, and the next index of the last entry resumes the
        /// following call until the API stops returning ERROR_MORE_DATA.
        /// </summary>
        public List<UserInfo> GetUserList(string DomainController)
        {
            IntPtr buffer = IntPtr.Zero;
            IntPtr tmpBuff = IntPtr.Zero;
            uint entriesread = 0;
            uint totalentries = 0;
            uint userstate = 0;
            // Passed as the Level argument of the display query; the entries are then read as
            // NET_DISPLAY_USER records.
            uint GROUP_USERS = 1;
            // Passed as the number of entries requested per call, while uint.MaxValue - 1 is given
            // as the preferred maximum buffer length.
            uint MAX_BUFFER = 100;
            // Seeded with ERROR_MORE_DATA so the loop body runs at least once.
            NET_API_STATUS res = NET_API_STATUS.ERROR_MORE_DATA;
            List<UserInfo> Users = new List<UserInfo>();
            NET_DISPLAY_USER DspUser = new NET_DISPLAY_USER();
            // Size of one entry, used to step the pointer from one record to the next inside a
            // returned page.
            int oSize = Marshal.SizeOf(typeof(NET_DISPLAY_USER));
            while (res == NET_API_STATUS.ERROR_MORE_DATA)
            {
                // totalentries receives the number of entries read into this page, not a grand
                // total; userstate carries the resume index from the previous page, starting at 0.
                res = NetQueryDisplayInformation(DomainController, GROUP_USERS, userstate, MAX_BUFFER, uint.MaxValue - 1, out totalentries, out buffer);
                // Success and any status not named in CheckErrorEndThrow, including
                // ERROR_MORE_DATA, return normally, so paging continues; the listed error codes
                // throw and end the scan.
                CheckErrorEndThrow(res);
                if (totalentries != 0)
                {
                    tmpBuff = buffer;
                    // Counts down the entries of this page while tmpBuff walks forward through the
                    // array.
                    for (; totalentries != 0; totalentries--)
                    {
                        if (tmpBuff != IntPtr.Zero)
                        {
                            UserInfo tmp = new UserInfo();
                            DspUser = (NET_DISPLAY_USER)Marshal.PtrToStructure(tmpBuff, typeof(NET_DISPLAY_USER));
                            tmp.Username = Marshal.PtrToStringUni(DspUser.usri1_name);
                            tmp.FullName = Marshal.PtrToStringUni(DspUser.usri1_full_name);
                            Users.Add(tmp);
                        }

                        // Updated after each entry, so once the page is done it holds the next
                        // index of its last entry, which the next call uses to resume.
                        userstate = DspUser.usri1_next_index;
                        // Pointer arithmetic goes through Int64, so the step works for both 32-bit
                        // and 64-bit pointers.
                        tmpBuff = new IntPtr(tmpBuff.ToInt64() + oSize);
                    }
                    // The page is freed only after every entry is read, because PtrToStringUni has
                    // already copied the names into managed strings.
                    if (buffer != IntPtr.Zero)
                    {
                        NetApiBufferFree(buffer);
                    }
                }
            }
            // The list holds entries in the order the API returned them, across all pages; it is
            // empty when no page had any entries.
            return Users;
        }

        /// <summary>
        /// Maps selected NetAPI status codes to exceptions with readable messages; NERR_Success and
        /// every code not named in the switch, ERROR_MORE_DATA among them, fall out of the switch
        /// and return without throwing.
        /// </summary>
        private static void CheckErrorEndThrow(NET_API_STATUS lret)
        {
            switch (lret)
            {
                case NET_API_STATUS.NERR_Success:
                    return;
                case NET_API_STATUS.NERR_InvalidComputer:
                    throw new System.Exception(Ex.Translate("This computer name is invalid."));
                case NET_API_STATUS.NERR_NotPrimary:
                    throw new System.Exception(Ex.Translate("This operation is only allowed on the primary domain controller of the domain."));
                case NET_API_STATUS.NERR_SpeGroupOp:
                    throw new System.Exception(Ex.Translate("This operation is not allowed on this special group."));
                case NET_API_STATUS.NERR_LastAdmin:
                    throw new System.Exception(Ex.Translate("This operation is not allowed on the last administrative account."));
                case NET_API_STATUS.NERR_BadPassword:
                    throw new System.Exception(Ex.Translate("The password parameter is invalid."));
                case NET_API_STATUS.NERR_PasswordTooShort:
                    throw new System.Exception(Ex.Translate("The password does not meet the password policy requirements. Check the minimum password length, password complexity and password history requirements."));
                case NET_API_STATUS.NERR_UserNotFound:
                    throw new System.Exception(Ex.Translate("The user name could not be found."));
                case NET_API_STATUS.ERROR_ACCESS_DENIED:
                    throw new System.Exception(Ex.Translate("Access denied."));
                case NET_API_STATUS.ERROR_NOT_ENOUGH_MEMORY:
                    throw new System.Exception(Ex.Translate("Not enough memory"));
                case NET_API_STATUS.ERROR_INVALID_PARAMETER:
                    throw new System.Exception(Ex.Translate("Invalid parameter"));
                case NET_API_STATUS.ERROR_INVALID_NAME:
                    throw new System.Exception(Ex.Translate("Invalid name"));
                case NET_API_STATUS.ERROR_INVALID_LEVEL:
                    throw new System.Exception(Ex.Translate("Invalid level"));
                case NET_API_STATUS.ERROR_SESSION_CREDENTIAL_CONFLICT:
                    throw new System.Exception(Ex.Translate("Session credential conflict"));
            }
        }

        #region INTEROP

        /// <summary>
        /// Returns one page of display information; the resume value is passed by value here, and
        /// the caller supplies the next index taken from the last entry of the previous page.
        /// </summary>
        [DllImport("Netapi32.dll")]
        static extern NET_API_STATUS NetQueryDisplayInformation(
            [MarshalAs(UnmanagedType.LPWStr)] string serverName,
            uint Level,
            uint ResumeHandle,
            uint EntriesRequested,
            uint prefMaxLength,
            out uint entriesRead,
            out IntPtr Buffer
        );

        /// <summary>
        /// Releases a buffer that a NetAPI call allocated; every buffer returned by a successful
        /// NetQueryDisplayInformation or NetUserGetInfo call must be passed here once.
        /// </summary>
        [DllImport("netapi32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        static extern int NetApiBufferFree(
            IntPtr pBuffer
        );

        /// <summary>
        /// Reads information about one named account on the given server; the level chooses the
        /// record layout written to BufPtr.
        /// </summary>
        [DllImport("Netapi32.dll", ExactSpelling = true, CharSet = CharSet.Unicode)]
        static extern int NetUserGetInfo(
            [MarshalAs(UnmanagedType.LPWStr)] string ServerName,
            [MarshalAs(UnmanagedType.LPWStr)] string UserName,
            int level,
            out IntPtr BufPtr
        );

        /// <summary>
        /// Managed copy of the native level-2 user record; fields must stay in this exact order and
        /// type for PtrToStructure to line them up. InactiveUsers reads only the name, flags and
        /// last logon fields.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct USER_INFO_2
        {
            [MarshalAs(UnmanagedType.LPWStr)]
            public string usri2_name;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string usri2_password;
            public int usri2_password_age;
            public int usri2_priv;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string usri2_home_dir;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string usri2_comment;
            public uint usri2_flags;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string usri2_script_path;
            public uint usri2_auth_flags;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string usri2_full_name;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string usri2_usr_comment;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string usri2_parms;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string usri2_workstations;
            /// <summary>
            /// Seconds after the 1970 epoch, as used by InactiveUsers to compute the idle time.
            /// </summary>
            public uint usri2_last_logon;
            public uint usri2_last_logoff;
            public uint usri2_acct_expires;
            public int usri2_max_storage;
            public int usri2_units_per_week;
            /// <summary>
            /// Kept as a raw pointer only to hold its place in the layout; no code here reads it.
            /// </summary>
            private IntPtr usri2_logon_hours;
            public uint usri2_bad_pw_count;
            public uint usri2_num_logons;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string usri2_logon_server;
            public int usri2_country_code;
            public int usri2_code_page;
        }

        /// <summary>
        /// One entry of a level-1 display page; names are kept as raw pointers and read with
        /// PtrToStringUni while the page is still allocated.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct NET_DISPLAY_USER
        {
            public IntPtr usri1_name;
            public IntPtr usri1_comment;
            public uint usri1_flags;
            public IntPtr usri1_full_name;
            public uint usri1_user_id;
            /// <summary>
            /// Resume key for the next NetQueryDisplayInformation call when it is taken from the
            /// last entry of a page.
            /// </summary>
            public uint usri1_next_index;
        }

        /// <summary>
        /// Entry layout for group display information: raw string pointers followed by id,
        /// attributes and resume index.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct NET_DISPLAY_GROUP
        {
            public IntPtr grp_name;
            public IntPtr grp_comment;
            public Int32 grp_group_id;
            public Int32 grp_attributes;
            public Int32 grp_next_index;
        }

        /// <summary>
        /// Entry layout for machine display information, with the same order of string pointers,
        /// flags, id and resume index as the user entry.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct NET_DISPLAY_MACHINE
        {
            public IntPtr usri2_name;
            public IntPtr usri2_comment;
            public Int32 usri2_flags;
            public Int32 usri2_user_id;
            public Int32 usri2_next_index;
        }

        // Structs
        public struct UserInfo
        {
            /// <summary>
            /// Account name copied from usri1_name, later passed to NetUserGetInfo.
            /// </summary>
            public string Username;
            /// <summary>
            /// Full display name copied from usri1_full_name; it may be empty.
            /// </summary>
            public string FullName;
        };
        // End Structs

        public enum NET_API_STATUS : uint
        {
            /// <summary>
            /// Zero is success; CheckErrorEndThrow returns on it without throwing.
            /// </summary>
            NERR_Success = 0,
            NERR_InvalidComputer = 2351,
            NERR_NotPrimary = 2226,
            NERR_SpeGroupOp = 2234,
            NERR_LastAdmin = 2452,
            NERR_BadPassword = 2203,
            NERR_PasswordTooShort = 2245,
            NERR_UserNotFound = 2221,
            ERROR_ACCESS_DENIED = 5,
            ERROR_NOT_ENOUGH_MEMORY = 8,
            ERROR_INVALID_PARAMETER = 87,
            ERROR_INVALID_NAME = 123,
            ERROR_INVALID_LEVEL = 124,
            /// <summary>
            /// Signals that more entries remain; GetUserList keeps calling while the status equals
            /// this value.
            /// </summary>
            ERROR_MORE_DATA = 234,
            ERROR_SESSION_CREDENTIAL_CONFLICT = 1219,
        }

        #endregion INTEROP

        #endregion Inactive users

        #region IPSecPolicy

        /// <summary>
        /// Runs netsh against the target, types "ipsec dynamic show all" into its standard input,
        /// collects the output and passes when policy header lines are found; a warning or
        /// access-denied line seen before any header ends the check as failed with that line.
        /// </summary>
        public void IPSecPolicy(ICheckRunArguments args, CheckResult result)
        {
            IPSecPolicy_CustomProperties cp = args.AllProperties.CustomPropertiesObject as IPSecPolicy_CustomProperties;

            ComputerInfoWrapper computer = cp.GetComputerInfo(args.ComputerId);
            if (computer == null)
            {
                result.SetEndMessage(false, ComputerNotFound + args.ComputerId.ToString());
                return;
            }

            string host = computer.Name;
            string username = computer.UserName;
            string password = computer.Password;

            bool check = false;
            string details = string.Empty;
            ProcessStartInfo info = new ProcessStartInfo("netsh");
            // Credentials are added only when a user name is set; host, user and password each go
            // through QuoteArgument and are wrapped in double quotes.
            if (string.IsNullOrWhiteSpace(username))
            {
                info.Arguments = string.Format("-r \"{0}\"", QuoteArgument(host));
            }
            else
            {
                info.Arguments = string.Format("-r \"{0}\" -u \"{1}\" -p \"{2}\"", QuoteArgument(host), QuoteArgument(username), QuoteArgument(password));
            }
            // Redirecting standard input and output requires UseShellExecute to be false; no
            // console window is shown.
            info.RedirectStandardInput = true;
            info.RedirectStandardOutput = true;
            info.UseShellExecute = false;
            info.CreateNoWindow = true;
            info.WindowStyle = ProcessWindowStyle.Hidden;

            Process proc = new Process();
            proc.StartInfo = info;
            proc.Start();
            // The command is written first, then the code waits one second before writing the
            // "exit" lines, so that the command is read before the session is told to end.
            proc.StandardInput.WriteLine("ipsec dynamic show all");
            System.Threading.Thread.Sleep(1000);
            proc.StandardInput.WriteLine("exit");
            proc.StandardInput.WriteLine("exit");
            // netsh gets at most ten seconds to exit and is killed after that; the output read
            // below is whatever it wrote before exiting or being killed.
            if (!proc.WaitForExit(10000))
            {
                proc.Kill();
            }

            List<string> lines = new List<string>();
            while (!proc.StandardOutput.EndOfStream)
            {
                lines.Add(proc.StandardOutput.ReadLine());
            }
            StringBuilder sb = new StringBuilder();
            // Fewer than two lines of output is reported as a pass, with the only line, if there
            // is one, placed in the message.
            if (lines.Count < 2)
            {
                check = true;
                details = Ex.Translate("IPSEC check failed: {0}", lines.Count == 1 ? lines[0] : string.Empty);
            }
            else
            {
                for (int i = 0; i < lines.Count; i++)
                {
                    string tmp = lines[i];
                    // Lines are kept when they start with one of these header labels; the
                    // comparison is case-sensitive, so a differently cased label is not kept.
                    if (tmp.StartsWith("Source Machine")
                        || (tmp.StartsWith("GPO Name"))
                        || (tmp.StartsWith("Local IPsec Policy Name"))
                        || (tmp.StartsWith("Local IPsec Policy DN"))
                        || (tmp.StartsWith("IPsec Policy Assigned"))
                        || (tmp.StartsWith("IPsec Policy Assigned")))
                    {
                        sb.AppendLine(tmp);
                    }
                    else
                    {
                        // A line starting with "WARNING:" or "Access is denied" ends the check as
                        // failed only while no header has been kept yet; once a header is found
                        // such lines are ignored.
                        if ((sb.Length == 0))
                        {
                            if ((tmp.StartsWith("WARNING:")) || (tmp.StartsWith("Access is denied")))
                            {
                                result.SetEndMessage(false, tmp);
                                return;
                            }
                        }
                    }
                }
            }

            // Any kept header line means a policy was reported and the check passes with those
            // lines; none means failure naming the host.
            if (sb.Length > 0)
            {
                check = true;
                details = Ex.Translate("Found ipsec policy info {0}", sb.ToString());
            }
            else
            {
                check = false;
                details = Ex.Translate("Found NO assigned ipsec policy on machine {0}", host);
            }                
            result.SetEndMessage(check, details);
        }

        /// <summary>
        /// Escapes embedded double quotes with a backslash, so a"b becomes a\"b inside the
        /// surrounding quotes; null or empty input returns an empty string.
        /// </summary>
        private static string QuoteArgument(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }
            return value.Replace("\"", "\\\"");
        }

        #endregion IPSecPolicy

        #region AuditPolicy

        /// <summary>
        /// Opens the LSA policy of the target, reads its audit event options and, for each audit
        /// category, records whether success and failure auditing are on; the check passes when at
        /// least one of those flags is on in any category, and the details list the off flags
        /// first, then the on flags.
        /// </summary>
        public void AuditPolicy(ICheckRunArguments args, CheckResult result)
        {
            AuditPolicy_CustomProperties cp = args.AllProperties.CustomPropertiesObject as AuditPolicy_CustomProperties;

            ComputerInfoWrapper computer = cp.GetComputerInfo(args.ComputerId);
            if (computer == null)
            {
                result.SetEndMessage(false, ComputerNotFound + args.ComputerId.ToString());
                return;
            }

            string host = computer.Name;
            string username = computer.UserName;
            string password = computer.Password;

            bool check = true;
            string details = string.Empty;

            ConnectToFolderManager2 connectionMgr = null;
            try
            {
                // For a target other than this host, the C$ share is connected with the stored
                // credentials before the LSA calls, and the outer finally releases it.
                if (!Ex.IsCurrentHost(host))
                {
                    string connectedFolder = string.Format(@"\\{0}\C$", host);
                    connectionMgr = new ConnectToFolderManager2();
                    connectionMgr.ConnectToFolder(connectedFolder, username, password);
                }
                
                // The host name is copied to unmanaged memory by SetTo; the inner finally frees it
                // through Clean whether or not the LSA calls succeed.
                LSA_UNICODE_STRING computerName = new LSA_UNICODE_STRING();
                IntPtr policyHandle = IntPtr.Zero;
                try
                {
                    computerName.SetTo(host);
                    // Only Length is set; the other members stay zero.
                    LSA_OBJECT_ATTRIBUTES objAttrs = new LSA_OBJECT_ATTRIBUTES();
                    objAttrs.Length = (uint)Marshal.SizeOf(typeof(LSA_OBJECT_ATTRIBUTES));
                    // all rights listed in LSA_AccessPolicy
                    uint access = 0x1FFF;
                    // 0x1FFF is the OR of all thirteen LSA_AccessPolicy bits, 0x1 through 0x1000.
                    // The status returned by LsaOpenPolicy goes through Ex.ThrowWin32Exception
                    // before policyHandle is used.
                    Ex.ThrowWin32Exception(LsaOpenPolicy(ref computerName, ref objAttrs, access, out policyHandle));

                    // PolicyAuditEventsInformation has the value 2, because the enum starts at 1
                    // and counts up.
                    uint it = (uint)POLICY_INFORMATION_CLASS.PolicyAuditEventsInformation;
                    IntPtr auditInfo = IntPtr.Zero;
                    Ex.ThrowWin32Exception(LsaQueryInformationPolicy(policyHandle, it, out auditInfo));
                    // The returned block is read as _POLICY_AUDIT_EVENTS_INFO, then
                    // MaximumAuditEventCount ints are copied from EventAuditingOptions; index i of
                    // that array is the option value of category i.
                    _POLICY_AUDIT_EVENTS_INFO eventsInfo = (_POLICY_AUDIT_EVENTS_INFO)Marshal.PtrToStructure(auditInfo, typeof(_POLICY_AUDIT_EVENTS_INFO));
                    int[] policyValues = new int[eventsInfo.MaximumAuditEventCount];
                    Marshal.Copy(eventsInfo.EventAuditingOptions, policyValues, 0, eventsInfo.MaximumAuditEventCount);

                    List<string> resultDisabled = new List<string>();
                    List<string> resultEnabled = new List<string>();

                    // Each category yields exactly two messages, one for the success flag and one
                    // for the failure flag, each placed in either the enabled or the not-enabled
                    // list. A value with only the success bit set gives "SUCCESS audit ENABLED"
                    // and "FAILURE audit NOT ENABLED".
                    for (int i = 0; i < policyValues.Length; i++)
                    {
                        string label = GetAuditCategoryName(i);
                        if ((policyValues[i] & (int)_POLICY_AUDIT_POLICY.POLICY_AUDIT_EVENT_SUCCESS) == 0)
                        {
                            resultDisabled.Add(Ex.Translate("'{0}' SUCCESS audit NOT ENABLED", label));
                        }
                        if ((policyValues[i] & (int)_POLICY_AUDIT_POLICY.POLICY_AUDIT_EVENT_SUCCESS) == (int)_POLICY_AUDIT_POLICY.POLICY_AUDIT_EVENT_SUCCESS)
                        {
                            resultEnabled.Add(Ex.Translate("'{0}' SUCCESS audit ENABLED", label));
                        }
                        if ((policyValues[i] & (int)_POLICY_AUDIT_POLICY.POLICY_AUDIT_EVENT_FAILURE) == 0)
                        {
                            resultDisabled.Add(Ex.Translate("'{0}' FAILURE audit NOT ENABLED", label));
                        }
                        if ((policyValues[i] & (int)_POLICY_AUDIT_POLICY.POLICY_AUDIT_EVENT_FAILURE) == (int)_POLICY_AUDIT_POLICY.POLICY_AUDIT_EVENT_FAILURE)
                        {
                            resultEnabled.Add(Ex.Translate("'{0}' FAILURE audit ENABLED", label));
                        }
                    }

                    // Not-enabled messages come first, then enabled ones; test runs separate them
                    // with new lines and scheduled runs with "; ". The first message gets no
                    // separator because details is still blank at that point.
                    details = string.Empty;
                    foreach (string tmp in resultDisabled)
                    {
                        string one = tmp;
                        if (!string.IsNullOrWhiteSpace(details))
                        {
                            if (result.IsTest)
                            {
                                details += Environment.NewLine;
                            }
                            else
                            {
                                details += "; ";
                            }
                        }
                        details += one;
                    }
                    foreach (string tmp in resultEnabled)
                    {
                        string one = tmp;
                        if (!string.IsNullOrWhiteSpace(details))
                        {
                            if (result.IsTest)
                            {
                                details += Environment.NewLine;
                            }
                            else
                            {
                                details += "; ";
                            }
                        }
                        details += one;
                    }
                    // Passes when any flag of any category is on; a policy reporting 0 for every
                    // category fails.
                    check = resultEnabled.Count > 0;
                }
                finally
                {
                    // Frees the host string and closes the policy handle only if LsaOpenPolicy set
                    // it, so a failed open does not try to close a zero handle.
                    computerName.Clean();
                    if (policyHandle != IntPtr.Zero)
                    {
                        LsaClose(policyHandle);
                    }
                }
            }
            finally
            {
                // Disconnect errors are logged instead of thrown, so they cannot replace an
                // exception from the LSA calls.
                if (connectionMgr != null)
                {
                    try
                    {
                        connectionMgr.DisconectFromFolder();
                        connectionMgr = null;
                    }
                    catch (Exception ex)
                    {
                        NSMLog.LogException(ex);
                    }
                }
            }
            // Reached only when no exception escaped; a check that throws leaves the result
            // untouched here.
            result.SetEndMessage(check, details);
        }

        /// <summary>
        /// Indexes 0 to 8 follow the order of _POLICY_AUDIT_EVENT_TYPE; any higher index, which
        /// appears when the system reports more categories, gets a generic name.
        /// </summary>
        private string GetAuditCategoryName(int index)
        {
            switch (index)
            {
                case 0:
                    return Ex.Translate("System events");
                case 1:
                    return Ex.Translate("Logon events");
                case 2:
                    return Ex.Translate("Object Access events");
                case 3:
                    return Ex.Translate("Privilege use events");
                case 4:
                    return Ex.Translate("Process tracking events");
                case 5:
                    return Ex.Translate("Policy change events");
                case 6:
                    return Ex.Translate("Account management events");
                case 7:
                    return Ex.Translate("Directory service access events");
                case 8:
                    return Ex.Translate("Account logon events");
                default:
                    return Ex.Translate("Audit name unknown");
            }
        }
              
        #region INTEROP

        /// <summary>
        /// Returns an NTSTATUS value as an int, with 0 meaning success, and writes the opened
        /// handle to PolicyHandle.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern Int32 LsaOpenPolicy(
            ref LSA_UNICODE_STRING SystemName,
            ref LSA_OBJECT_ATTRIBUTES ObjectAttributes,
            uint DesiredAccess,
            out IntPtr PolicyHandle
        );

        /// <summary>
        /// Closes a handle obtained from LsaOpenPolicy.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern int LsaClose(
            IntPtr ObjectHandle
        );

        [DllImport("Advapi32.dll", SetLastError = true)]
        private static extern int LsaQueryInformationPolicy(
            IntPtr PolicyHandle, //PolicyHandle we obtained by calling LsaOpenPolicy 
            uint InformationClass, //INFORMATION_CLASS for our check we will use POLICY_AUDIT_EVENTS_INFO = 2 
            out IntPtr Buffer //This will hold the information we request 
        );


        /// <summary>
        /// Explicit start at 1, so each following member is one more than the one before it.
        /// </summary>
        private enum POLICY_INFORMATION_CLASS : int
        {
            PolicyAuditLogInformation = 1,
            PolicyAuditEventsInformation,
            PolicyPrimaryDomainInformation,
            PolicyPdAccountInformation,
            PolicyAccountDomainInformation,
            PolicyLsaServerRoleInformation,
            PolicyReplicaSourceInformation,
            PolicyDefaultQuotaInformation,
            PolicyModificationInformation,
            PolicyAuditFullSetInformation,
            PolicyAuditFullQueryInformation,
            PolicyDnsDomainInformation
        }

        /// <summary>
        /// Contains the audit policy for the local system.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct _POLICY_AUDIT_EVENTS_INFO
        {
            /// <summary>
            /// A bool field in a sequential struct is marshalled as a four-byte Windows BOOL, which
            /// keeps the following pointer at the right offset.
            /// </summary>
            public bool AuditingMode;
            /// <summary>
            /// Points to an array of MaximumAuditEventCount ints, one option value per audit
            /// category.
            /// </summary>
            public IntPtr EventAuditingOptions;
            public Int32 MaximumAuditEventCount;
        }
        /// <summary>
        /// Categories of security auditing policy for the system.
        /// </summary>
        private enum _POLICY_AUDIT_EVENT_TYPE : int
        {
            /// <summary>
            /// The member order matches the indexes that GetAuditCategoryName translates into
            /// names.
            /// </summary>
            AuditCategorySystem = 0,
            AuditCategoryLogon = 1,
            AuditCategoryObjectAccess,
            AuditCategoryPrivilegeUse,
            AuditCategoryDetailedTracking,
            AuditCategoryPolicyChange,
            AuditCategoryAccountManagement,
            AuditCategoryDirectoryServiceAccess,
            AuditCategoryAccountLogon
        }


        /// <summary>
        /// Counted UTF-16 string used by the LSA calls; Length and MaximumLength are byte counts,
        /// and Buffer points to memory owned by this struct until Clean runs.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct LSA_UNICODE_STRING
        {
            public ushort Length;
            public ushort MaximumLength;
            public IntPtr Buffer;

            /// <summary>
            /// Allocates an unmanaged copy of str; every SetTo must be matched by a Clean, which
            /// AuditPolicy does in its finally block.
            /// </summary>
            public void SetTo(string str)
            {
                Buffer = Marshal.StringToHGlobalUni(str);
                // +1 because 0 is not interpreted as a terminating character
                Length = (ushort)((str.Length + 1) * 2);
                MaximumLength = Length;
            }

            public override string ToString()
            {
                // Reads from Buffer up to the first null character.
                string result = Marshal.PtrToStringUni(Buffer);
                return result;
            }

            /// <summary>
            /// Frees the buffer and zeroes all three fields, so a second call finds Buffer zero and
            /// does nothing.
            /// </summary>
            public void Clean()
            {
                if (Buffer != IntPtr.Zero)
                    Marshal.FreeHGlobal(Buffer);

                Buffer = IntPtr.Zero;
                Length = 0;
                MaximumLength = 0;
            }
        }

        /// <summary>
        /// Object attributes for LsaOpenPolicy; AuditPolicy passes them zeroed except for Length,
        /// which must hold the struct size.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct LSA_OBJECT_ATTRIBUTES
        {
            public uint Length;
            public IntPtr RootDirectory;
            public LSA_UNICODE_STRING ObjectName;
            public uint Attributes;
            public IntPtr SecurityDescriptor;
            public IntPtr SecurityQualityOfService;
        }

        /// <summary>
        /// Each member is a separate bit, so the OR of all thirteen is 0x1FFF, the value passed by
        /// AuditPolicy.
        /// </summary>
        private enum LSA_AccessPolicy : long
        {
            POLICY_VIEW_LOCAL_INFORMATION = 0x00000001L,
            POLICY_VIEW_AUDIT_INFORMATION = 0x00000002L,
            POLICY_GET_PRIVATE_INFORMATION = 0x00000004L,
            POLICY_TRUST_ADMIN = 0x00000008L,
            POLICY_CREATE_ACCOUNT = 0x00000010L,
            POLICY_CREATE_SECRET = 0x00000020L,
            POLICY_CREATE_PRIVILEGE = 0x00000040L,
            POLICY_SET_DEFAULT_QUOTA_LIMITS = 0x00000080L,
            POLICY_SET_AUDIT_REQUIREMENTS = 0x00000100L,
            POLICY_AUDIT_LOG_ADMIN = 0x00000200L,
            POLICY_SERVER_ADMIN = 0x00000400L,
            POLICY_LOOKUP_NAMES = 0x00000800L,
            POLICY_NOTIFICATION = 0x00001000L
        }

        #endregion INTEROP

        #endregion AuditPolicy

        #region InactiveComputers

        public void InactiveComputers(ICheckRunArguments args, CheckResult result)
        {
            InactiveComputers_CustomProperties cp = args.AllProperties.CustomPropertiesObject as InactiveComputers_CustomProperties;

            ComputerInfoWrapper computer = cp.GetComputerInfo(args.ComputerId);
            if (computer == null)
            {
                result.SetEndMessage(false, ComputerNotFound + args.ComputerId.ToString());
                return;
            }

            string host = computer.Name;
            string username = computer.UserName;
            string password = computer.Password;

            bool check = true;
            string details = string.Empty;
            // One reference time is taken before the search, so every computer is measured against
            // the same instant.
            DateTime toCheck = DateTime.Now;
            List<string> inactiveMachines = new List<string> ();

            // The stored credentials are used for the bind; the entry and the searcher are both
            // disposed when the search finishes or throws.
            using (DirectoryEntry root = new DirectoryEntry("LDAP://" + host, username, password))
            {
                using (DirectorySearcher searcher = new DirectorySearcher(root))
                {
                    // SizeLimit and PageSize are both set to int.MaxValue; a nonzero PageSize
                    // makes the searcher use paged results.
                    searcher.Filter = "(objectClass=computer)";
                    searcher.SizeLimit = int.MaxValue;
                    searcher.PageSize = int.MaxValue;
                    foreach (SearchResult resEnt in searcher.FindAll())
                    {
                        DirectoryEntry machine = resEnt.GetDirectoryEntry();
                        string name = machine.Properties["Name"].Value.ToString();
                        long lastLogon = 0;
                        // lastLogon is a 64-bit large integer split into two halves; a missing
                        // value leaves lastLogon at 0.
                        IADsLargeInteger lgInt = (IADsLargeInteger)machine.Properties["LastLogOn"].Value;
                        if (lgInt != null)
                        {
                            // The high half is shifted by 32 bits and the low half added: HighPart
                            // 1 and LowPart 5 give 4,294,967,301.
                            lastLogon = ((long)lgInt.HighPart << 32) + lgInt.LowPart;
                        }
                        // The value is read as a FILETIME and converted to local time; 0 maps to
                        // the FILETIME epoch, so a computer with no recorded logon always counts
                        // as inactive.
                        DateTime lstLogon = DateTime.FromFileTime(lastLogon);
                        string msg = Ex.Translate("{0} last logon: {1}", name, lstLogon.ToString());
                        // With DaysElapsed 90, a computer last seen 100 days ago is added and one
                        // seen 80 days ago is not.
                        if (lstLogon.AddDays(cp.DaysElapsed) < toCheck)
                        {
                            inactiveMachines.Add(msg);
                        }
                        // Test runs report every computer's line, active or not, through
                        // RaiseMessage.
                        if (result.IsTest)
                        {
                            result.RaiseMessage(msg);
                        }
                    }
                }
            }
            // No inactive computer means a pass; otherwise the check fails and the lines are
            // joined with the separator.
            if (inactiveMachines.Count == 0)
            {
                check = true;
                details = Ex.Translate("Not found any inactive machines");
            }
            else
            {
                check = false;
                string seperator = "; ";
                if (result.IsTest)
                {
                    seperator = Environment.NewLine;
                }
                foreach (string tmp in inactiveMachines)
                {
                    if (!string.IsNullOrEmpty(details))
                    {
                        details += seperator;
                    }
                    details += tmp;
                }
                // The separator also follows the label, so a scheduled run gives "Inactive
                // machines: ; a last logon: ...; b last logon: ...".
                details = Ex.Translate("Inactive machines: ") + seperator + details;
            }
            result.SetEndMessage(check, details);
        }

        #endregion InactiveComputers

        #region PerformanceCounter

        /// <summary>
        /// Checks that the configured counter, and the instance when one is named, exist on the
        /// target, samples the counter twice one second apart, and compares the second sample
        /// against Value with the configured operator.
        /// </summary>
        public void PerformanceCounter(ICheckRunArguments args, CheckResult result)
        {
            PerformanceCounter_CustomProperties cp = args.AllProperties.CustomPropertiesObject as PerformanceCounter_CustomProperties;

            ComputerInfoWrapper computer = cp.GetComputerInfo(args.ComputerId);
            if (computer == null)
            {
                result.SetEndMessage(false, ComputerNotFound + args.ComputerId.ToString());
                return;
            }

            string host = computer.Name;

            bool check = true;
            string details = "";

            string folderConnection = string.Empty;
            try
            {
                // Returns the share path that was connected for a remote host, or an empty string
                // for this host; the finally block uses that string to decide whether to
                // disconnect.
                folderConnection = ConnectToFolder(host, computer.UserName, computer.Password);

                bool exists = PerformanceCounterCategory.CounterExists(cp.PerformanceCounter, cp.PerformanceCategory, host);
                // Early returns inside the try still run the finally block, so the share is
                // released on these paths too.
                if (!exists)
                {
                    result.SetEndMessage(false, Ex.Translate("Counter not found"));
                    return;
                }
                // The instance check runs only when an instance name is set; a blank name means
                // the counter is read without an instance.
                if (!string.IsNullOrWhiteSpace(cp.PerformanceCounterInstance))
                {
                    exists = PerformanceCounterCategory.InstanceExists(cp.PerformanceCounterInstance, cp.PerformanceCategory, host);
                    if (!exists)
                    {
                        check = false;
                        result.SetEndMessage(false, Ex.Translate("Instance not found"));
                        return;
                    }
                }

                PerformanceCounter counter = new PerformanceCounter(cp.PerformanceCategory, cp.PerformanceCounter, cp.PerformanceCounterInstance, host);
                // Calculated counters need two samples to produce a value, so the first NextValue
                // only primes the counter and the value read after the one-second wait is the one
                // compared.
                double val = counter.NextValue();
                System.Threading.Thread.Sleep(1000);
                val = counter.NextValue();
                details = "Current value: " + val.ToString();
                // Compares the sample with Value; EqualTo and NotEqualTo use exact floating-point
                // equality. Any other operator value throws NotSupportedException, which the catch
                // turns into a failed result.
                switch (cp.Operator)
                {
                    case Equality_Operators.EqualTo:
                        check = val == cp.Value;
                        break;
                    case Equality_Operators.GratherThanOrEqual:
                        check = val >= cp.Value;
                        break;
                    case Equality_Operators.GreaterThan:
                        check = val > cp.Value;
                        break;
                    case Equality_Operators.LessThan:
                        check = val < cp.Value;
                        break;
                    case Equality_Operators.LessThanOrEqual:
                        check = val <= cp.Value;
                        break;
                    case Equality_Operators.NotEqualTo:
                        check = val != cp.Value;
                        break;
                    default:
                        throw new NotSupportedException(cp.Operator.ToString());
                }
            }
            catch (Exception ex)
            {
                // Any exception, from the share connection, the existence checks or sampling,
                // fails the check with its message as details.
                check = false;
                details = ex.Message;
                result.SetErrorOcurred(ex.Message);
            }
            finally
            {
                // Disconnect errors are swallowed so they cannot replace the result already
                // decided.
                try
                {
                    if (!string.IsNullOrWhiteSpace(folderConnection))
                    {
                        ConnectToFolderManager_obsolete.Instance.DisconectFromFolder(folderConnection);
                    }
                }
                catch
                {

                }
            }
            // Reports the comparison or exception outcome; the early returns above have already
            // reported and do not reach this line.
            result.SetEndMessage(check, details);
        }

        /// <summary>
        /// Treats a blank host, "." or a name for which Ex.IsCurrentHost returns true as this
        /// machine and returns an empty string; otherwise it connects \\host\C$ through
        /// ConnectToFolderManager_obsolete.Instance and returns that path, which the caller must
        /// hand back to DisconectFromFolder.
        /// </summary>
        private string ConnectToFolder(string host, string user, string password)
        {
            if (string.IsNullOrWhiteSpace(host))
            {
                host = ".";
            }
            bool isCurrentHost = host == ".";
            isCurrentHost = isCurrentHost || Ex.IsCurrentHost(host);
            if (isCurrentHost)
            {
                host = ".";
            }

            if (!isCurrentHost)
            {
                string folderName = string.Format(@"\\{0}\C$", host);
                folderName = string.Format(folderName, host);
                ConnectToFolderManager_obsolete.Instance.ConnectToFolder(folderName, user, password);
                return folderName;
            }
            else
            {
                return string.Empty;
            }            
        }

        #endregion PerformanceCounter

        #region Ping

        /// <summary>
        /// Sends SendCount echo requests, each allowed TimeOutInMs; in PingResponse mode it counts
        /// the successful replies, in the other mode it counts the failures, and the check passes
        /// when that count reaches Receive_Count.
        /// </summary>
        public void Ping(ICheckRunArguments args, CheckResult result)
        {
            Ping_CustomProperties cp = args.AllProperties.CustomPropertiesObject as Ping_CustomProperties;

            ComputerInfoWrapper computer = cp.GetComputerInfo(args.ComputerId);
            if (computer == null)
            {
                result.SetEndMessage(false, ComputerNotFound + args.ComputerId.ToString());
                return;
            }

            string computerName = computer.Name;

            result.AddMessage("-- Computer -- " + computerName + " " + cp.TimeOutInMs.ToString() + " ms");

            icmp_PingTypes pingType = cp.PingType;

            // One Ping object is reused for every attempt and disposed when the loop ends.
            using (Ping pingSender = new Ping())
            {
                int count = 0;
                int ok = 0;
                // Requests are sent one after another, each waiting for its reply or its timeout;
                // with SendCount 0 no request is sent and ok stays 0.
                while (count < cp.SendCount)
                {
                    result.AddMessage(Ex.Translate("Nr of try: ") + count.ToString());

                    PingReply reply = null;
                    bool chechResult = true;
                    string msg = string.Empty;
                    try
                    {
                        // Send throws PingException for problems such as an unresolvable name; it
                        // is caught per attempt, so the remaining attempts still run and that
                        // attempt counts as a failure.
                        reply = pingSender.Send(computerName, cp.TimeOutInMs);
                        chechResult = PingResult(reply, out msg);
                    }
                    catch (PingException ex)
                    {
                        chechResult = false;
                        msg = ex.Message;
                        result.SetErrorOcurred(ex.Message);
                    }
                    result.AddMessage(msg);
                    // Example: SendCount 4, Receive_Count 3, PingResponse mode and replies
                    // success, success, timeout, success give ok = 3 and a pass; in the other mode
                    // the same replies give ok = 1 and a failure.
                    if (pingType == icmp_PingTypes.PingResponse)
                    {
                        if (chechResult)
                        {
                            ok++;
                        }
                    }
                    else
                    {
                        if (!chechResult)
                        {
                            ok++;
                        }
                    }
                    count++;
                }
                if (ok >= cp.Receive_Count)
                {
                    result.SetEndMessage(true, CheckSucceded);
                }
                else
                {
                    result.SetEndMessage(false, CheckFailed);
                }
            }
        }

        /// <summary>
        /// Turns a reply into a pass flag and a message; only IPStatus.Success gives true, and
        /// every other status gives false with a matching explanation.
        /// </summary>
        private bool PingResult(PingReply pingReply, out string msg)
        {
            #region STRINGS

            // The message texts are built on every call, before the status is examined.
            string errGeneral = Ex.Translate("The ICMP echo request failed for an unknown reason.");
            string errDestination = Ex.Translate("The ICMP echo request failed because the network that contains the destination computer is not reachable.");
            string errNetwork = Ex.Translate("The ICMP echo request failed because the network that contains the destination computer is not reachable.");
            string errHost = Ex.Translate("The ICMP echo request failed because the port on the destination computer is not available.");
            string errNoResources = Ex.Translate("The ICMP echo request failed because of insufficient network resources.");
            string errBadOption = Ex.Translate("The ICMP echo request failed because it contains an invalid option.");
            string errHardware = Ex.Translate("The ICMP echo request failed because of a hardware error.");
            string errPacketTooBig = Ex.Translate("The ICMP echo request failed because the packet containing the request is larger than the maximum transmission unit (MTU) of a node (router or gateway) located between the source and destination. The MTU defines the maximum size of a transmittable packet.");
            string errTimeOut = Ex.Translate("The ICMP echo reply was not received within the allotted time.");
            string errBadRoute = Ex.Translate("The ICMP echo request failed because there is no valid route between the source and destination computers.");
            string errTtlExpired = Ex.Translate("The ICMP echo request failed because its Time to Live (TTL) value reached zero, causing the forwarding node (router or gateway) to discard the packet.");
            string errTtlReassComp = Ex.Translate("The ICMP echo request failed because the packet was divided into fragments for transmission and all of the fragments were not received within the time allotted for reassembly. RFC 2460 (available at www.ietf.org) specifies 60 seconds as the time limit within which all packet fragments must be received.");
            string errParameter = Ex.Translate("The ICMP echo request failed because a node (router or gateway) encountered problems while processing the packet header. This is the status if, for example, the header contains invalid field data or an unrecognized option.");
            string errSourceQuench = Ex.Translate("The ICMP echo request failed because the packet was discarded. This occurs when the source computer's output queue has insufficient storage space, or when packets arrive at the destination too quickly to be processed.");
            string errBadDest = Ex.Translate("The ICMP echo request failed because the destination IP address cannot receive ICMP echo requests or should never appear in the destination address field of any IP datagram. For example, calling Overload:System.Net.NetworkInformation.Ping.Send and specifying IP address '000.0.0.0' returns this status.");
            string errDestUnreach = Ex.Translate("The ICMP echo request failed because the destination computer that is specified in an ICMP echo message is not reachable; the exact cause of problem is unknown.");
            string errTimeExceed = Ex.Translate("The ICMP echo request failed because its Time to Live (TTL) value reached zero, causing the forwarding node (router or gateway) to discard the packet.");
            string errBadHeader = Ex.Translate("The ICMP echo request failed because the header is invalid.");
            string errNextHeader = Ex.Translate("The ICMP echo request failed because the Next Header field does not contain a recognized value. The Next Header field indicates the extension header type (if present) or the protocol above the IP layer, for example, TCP or UDP.");
            string errIcmpError = Ex.Translate("The ICMP echo request failed because of an ICMP protocol error.");
            string errDestScope = Ex.Translate("The ICMP echo request failed because the source address and destination address that are specified in an ICMP echo message are not in the same scope. This is typically caused by a router forwarding a packet using an interface that is outside the scope of the source address. Address scopes (link-local, site-local, and global scope) determine where on the network an address is valid.");
            string errProhibited = Ex.Translate("The ICMP echo request failed because contact with the destination computer is administratively prohibited or The ICMP echo request failed because the destination computer that is specified in an ICMP echo message is not reachable, because it does not support the packet's protocol.");

            #endregion Messages


            bool result = true;
            // The default message is the Success text; a failing status not listed in the inner
            // switch keeps that text while the result is still false.
            string message = PingTestResultType.Success.ToString();
            IPStatus status = pingReply.Status;
            switch (status)
            {
                case IPStatus.Success:
                    message = PingTestResultType.Success.ToString();
                    result = true;
                    break;
                default:
                    result = false;
                    // Nested switch that only picks the message; the pass flag was already set to
                    // false just above.
                    switch (status)
                    {
                        case IPStatus.Unknown:

                            message = errGeneral;
                            break;
                        case IPStatus.DestinationNetworkUnreachable:

                            message = errDestination;
                            break;
                        case IPStatus.DestinationHostUnreachable:

                            message = errNetwork;
                            break;
                        case IPStatus.DestinationProtocolUnreachable:

                            message = errProhibited;
                            break;
                        case IPStatus.DestinationPortUnreachable:

                            message = errHost;
                            break;
                        case IPStatus.NoResources:

                            message = errNoResources;
                            break;
                        case IPStatus.BadOption:

                            message = errBadOption;
                            break;
                        case IPStatus.HardwareError:

                            message = errHardware;
                            break;
                        case IPStatus.PacketTooBig:

                            message = errPacketTooBig;
                            break;
                        case IPStatus.TimedOut:

                            message = errTimeOut;
                            break;
                        case IPStatus.BadRoute:

                            message = errBadRoute;
                            break;
                        case IPStatus.TtlExpired:

                            message = errTtlExpired;
                            break;
                        case IPStatus.TtlReassemblyTimeExceeded:

                            message = errTtlReassComp;
                            break;
                        case IPStatus.ParameterProblem:

                            message = errParameter;
                            break;
                        case IPStatus.SourceQuench:

                            message = errSourceQuench;
                            break;
                        case IPStatus.BadDestination:

                            message = errBadDest;
                            break;
                        case IPStatus.DestinationUnreachable:

                            message = errDestUnreach;
                            break;
                        case IPStatus.TimeExceeded:

                            message = errTimeExceed;
                            break;
                        case IPStatus.BadHeader:

                            message = errBadHeader;
                            break;
                        case IPStatus.UnrecognizedNextHeader:

                            message = errNextHeader;
                            break;
                        case IPStatus.IcmpError:

                            message = errIcmpError;
                            break;
                        case IPStatus.DestinationScopeMismatch:

                            message = errDestScope;
                            break;
                        default:

                            break;
                    }
                    break;
            }
            msg = message;
            return result;
        }

        #endregion Ping

        #region POP3MailBox

        /// <summary>
        /// Connects to the mail server, optionally with an encrypted connection, logs on when
        /// PerformServerAuthentication is set, optionally compares the mailbox count with
        /// MailCountValue, then quits and closes.
        /// </summary>
        public void POP3MailBox(ICheckRunArguments args, CheckResult result)
        {
            string lblMail = Ex.Translate("Mail count: ");

            // These properties are reached through the AllProperties object cast to
            // POP3MailBox_Properties rather than through CustomPropertiesObject.
            POP3MailBox_Properties def = args.AllProperties as POP3MailBox_Properties;
            POP3MailBox_CustomProperties cp = def.CustomProperties;

            ComputerInfoWrapper computer = cp.GetComputerInfo(args.ComputerId);
            if (computer == null)
            {
                result.SetEndMessage(false, ComputerNotFound + args.ComputerId.ToString());
                return;
            }

            string computerName = computer.Name;
            string user = computer.UserName;
            string password = computer.Password;                        
            int port = cp.Port;
            bool performMailCount = cp.PerformMailCount;
            int timeout = cp.TimeoutMs;
            Equality_Operators op = cp.Operator;
            int count = cp.MailCountValue;
            bool auth = cp.PerformServerAuthentication;
            bool isSecure = cp.EncryptedConnection;

            // The using disposes the POP3 object on every path, including exceptions that none of
            // the catch blocks below handle.
            using (POP3 pop3 = new POP3(computerName, port, isSecure))
            {
                try
                {
                    pop3.Connect(timeout);
                    if (auth)
                    {
                        pop3.LogOn(user, password);
                    }

                    string text = string.Empty;
                    bool testOk = true;
                    // When the count is not requested, testOk stays true and text stays empty, so
                    // a pass only means that connect, logon and quit worked.
                    if (performMailCount)
                    {
                        int nr = pop3.GetMailCount();
                        text = lblMail + nr.ToString();
                        // testOk turns false when the count fails the chosen relation; with
                        // LessThan and MailCountValue 10, a count of 12 fails and a count of 9
                        // passes. An operator value not listed leaves testOk true.
                        switch (op)
                        {
                            case Equality_Operators.EqualTo:
                                if (nr != count)
                                {
                                    testOk = false;
                                }
                                break;
                            case Equality_Operators.NotEqualTo:
                                if (nr == count)
                                {
                                    testOk = false;
                                }
                                break;
                            case Equality_Operators.LessThan:
                                if (nr >= count)
                                {
                                    testOk = false;
                                }
                                break;
                            case Equality_Operators.LessThanOrEqual:
                                if (nr > count)
                                {
                                    testOk = false;
                                }
                                break;
                            case Equality_Operators.GreaterThan:
                                if (nr <= count)
                                {
                                    testOk = false;
                                }
                                break;
                            case Equality_Operators.GratherThanOrEqual:
                                if (nr < count)
                                {
                                    testOk = false;
                                }
                                break;
                        }
                    }
                    // QUIT and close are sent before reporting, so a server that fails during quit
                    // ends in one of the catch blocks instead of a pass.
                    pop3.Quit();
                    pop3.Close();
                    if (!testOk)
                    {
                        result.SetEndMessage(false, CheckFailed + " " + text);
                    }
                    else
                    {
                        result.SetEndMessage(true, CheckSucceded + " " + text);
                    }
                }
                catch (TimeoutException)
                {
                    result.SetEndMessage(false, Ex.Translate("Timout exception"));
                    result.SetErrorOcurred(Ex.Translate("Timeout exception"));
                }
                catch (POP3.Pop3Exception ex)
                {
                    result.SetEndMessage(false, ex.Message);
                    result.SetErrorOcurred(ex.Message);
                }
                catch (SocketException ex)
                {
                    // The socket error code is turned into a message by GetSocketError, and that
                    // message is used as both the end message and the error text.
                    SocketError errorCode = ex.SocketErrorCode;
                    string details = GetSocketError(errorCode);
                    result.SetEndMessage(false, details);
                    result.SetErrorOcurred(details);
                }
            }
        }

        #endregion POP3MailBox

        #region CheckHTTP

        /// <summary>
        /// Requests a web page built from cp.Host, fails on a status other than 200, and in
        /// CheckPage mode fails when StringToCheck is missing, or present, according to the
        /// operator. The address and credentials come from the custom properties; the computer
        /// record is only checked for existence and its name traced.
        /// </summary>
        public void CheckHTTP(ICheckRunArguments args, CheckResult result)
        {
            CheckHTTP_AllProperties def = args.AllProperties as CheckHTTP_AllProperties;
            CheckHTTP_CustomProperties cp = def.CustomProperties;

            string invalidWebPage = Ex.Translate("Invalid URL.");
            ComputerInfoWrapper computer = cp.GetComputerInfo(args.ComputerId);
            if (computer == null)
            {
                result.SetEndMessage(false, ComputerNotFound + args.ComputerId.ToString());
                return;
            }
            Trace.WriteLine(computer.Name);

            string host = cp.Host;
            string username = cp.UserName;
            string password = cp.Password;
            NetworkCredential credential = new NetworkCredential(username, password);
            bool useAuths = cp.UseServerVerification;


            bool found = host.ToLowerInvariant().StartsWith("http://");
            found = found || host.ToLowerInvariant().StartsWith("https://");

            string uri = host.Trim();
            if (!found)
            {
                if (useAuths)
                {
                    uri = "https://" + uri;
                }
                else
                {
                    uri = "http://" + uri;
                }
            }

            CheckHTTP_CheckTypes checkType = cp.CheckType;
            CheckHTTP_CheckStringOnPage_Operators checkOp = cp.CheckStringOperator;
            string checkString = cp.StringToCheck;
            bool useAuth = cp.UseAuthentication;
            bool useProxy = cp.UseProxyServer;

            bool check = true;
            // Starts as the success text; the branches below replace it with the reason for
            // failure.
            string description = CheckSucceded;

            try
            {
                HttpWebRequest request = WebRequest.Create(uri) as HttpWebRequest;
                if (useAuth)
                {
                    // Credentials are attached only when UseAuthentication is set; otherwise the
                    // request is sent without them.
                    request.Credentials = credential;
                }
                // GetResponse throws WebException for error status codes, which the catch below
                // handles, so the test that follows sees other non-200 codes such as 204.
                HttpWebResponse response = request.GetResponse() as HttpWebResponse;
                try
                {
                    // The result is set here and set again after the try with the same values; the
                    // body check still runs after a non-200 status.
                    if (response.StatusCode != HttpStatusCode.OK)
                    {
                        check = false;
                        description = response.StatusDescription;
                        result.SetEndMessage(check, description);
                    }
                    if (checkType == CheckHTTP_CheckTypes.CheckPage)
                    {
                        using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                        {
                            string readed = reader.ReadToEnd();
                            // The search is ordinal and case-sensitive over the whole decoded
                            // body.
                            bool contained = readed.Contains(checkString);
                            // With Contains the check fails when the text is absent; with the
                            // other operator it fails when the text is present.
                            if (checkOp == CheckHTTP_CheckStringOnPage_Operators.Contains)
                            {
                                if (!contained)
                                {
                                    check = false;
                                    description = checkString + Ex.Translate(": string not found");
                                    result.SetEndMessage(check, description);
                                }
                            }
                            else
                            {
                                if (contained)
                                {
                                    check = false;
                                    description = checkString + Ex.Translate(": string found");
                                    result.SetEndMessage(check, description);
                                }
                            }
                        }
                    }
                }
                finally
                {
                    // The response is closed on every path through the inner try.
                    response.Close();
                }
            }
            catch (WebException ex)
            {
                check = false;
                string exMessage = ex.Message;
                // The exception text is compared with a fixed English message, ignoring case, to
                // replace it with the shorter invalid-URL text.
                if (string.Compare(exMessage, "Invalid URI: The format of the URI could not be determined", true) == 0)
                {
                    description = invalidWebPage;
                }
                else
                {
                    description = exMessage;
                }
                result.SetErrorOcurred(description);
            }
            result.SetEndMessage(check, description);
        }

        #endregion CheckHTTP

        #region FTP

        /// <summary>
        /// Lists a directory on an FTP server built from cp.Host and passes when the server answers
        /// with FtpStatusCode.OpeningData; on success the listing text itself becomes the details.
        /// </summary>
        public void FTP(ICheckRunArguments args, CheckResult result)
        {
            CheckFTP_AllProperties def = args.AllProperties as CheckFTP_AllProperties;
            CheckFTP_CustomProperties cp = def.CustomProperties;

            ComputerInfoWrapper computer = cp.GetComputerInfo(args.ComputerId);
            if (computer == null)
            {
                result.SetEndMessage(false, ComputerNotFound + args.ComputerId.ToString());
                return;
            }

            string host = cp.Host;
            string username = cp.UserName;
            string password = cp.Password;
            NetworkCredential credential = new NetworkCredential(username, password);
            string uri = host;
            if (!host.ToLowerInvariant().StartsWith("ftp://"))
            {
                uri = "ftp://" + host;
            }
            bool useAuth = cp.UseAuthentication;
            bool useProxy = cp.UseProxyServer;

            bool check = true;
            string description = CheckSucceded;

            try
            {
                FtpWebRequest request = WebRequest.Create(uri) as FtpWebRequest;
                if (useAuth)
                {
                    request.Credentials = credential;
                }
                // A detailed directory listing is requested, which makes the server open a data
                // connection and answer with a status.
                request.Method = WebRequestMethods.Ftp.ListDirectoryDetails;
                FtpWebResponse response = request.GetResponse() as FtpWebResponse;
                // Any status other than OpeningData fails the check with the server's status
                // description, after closing the response.
                if (response.StatusCode != FtpStatusCode.OpeningData)
                {
                    check = false;
                    description = response.StatusDescription;
                    response.Close();
                    result.SetEndMessage(check, description);
                    return;
                }
                // The listing is read to the end; a large directory gives an equally large details
                // text.
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                {
                    description = reader.ReadToEnd();
                }
            }
            catch (WebException ex)
            {
                // Network, login and protocol errors arrive as WebException and fail the check
                // with the message.
                check = false;
                description = ex.Message;
                result.SetErrorOcurred(ex.Message);
            }
            result.SetEndMessage(check, description);
        }

        #endregion FTP

        #region GetNetworkTime

        /// <summary>
        /// Resolves the target name, sends a 48-byte request over UDP to the first address on the
        /// configured port and waits for a reply in the same buffer; the check passes when sending
        /// and receiving raise no socket error.
        /// </summary>
        public void GetNetworkTime(ICheckRunArguments args, CheckResult result)
        {
            NTPTimeServer_CustomProperties cp = args.AllProperties.CustomPropertiesObject as NTPTimeServer_CustomProperties;

            ComputerInfoWrapper computer = cp.GetComputerInfo(args.ComputerId);
            if (computer == null)
            {
                result.SetEndMessage(false, ComputerNotFound + args.ComputerId.ToString());
                return;
            }

            string host = computer.Name;
            IPAddress[] addresses = Dns.GetHostEntry(host).AddressList;
            // A name that resolves to no address ends the check as failed with the host appended.
            if (addresses == null || addresses.Length == 0)
            {
                result.SetEndMessage(false, CouldNotResolveIpAddress + ": " + host);
                return;
            }
            int port = cp.Port;
            int timeout = cp.TimeoutMs;

            string details = string.Empty;
            bool check = true;
            
            IPEndPoint ipAddress = new IPEndPoint(addresses[0], cp.Port);

            try
            {
                // The UDP socket is disposed by the using on every path.
                using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
                {
                    // A UDP connect only fixes the remote endpoint for Send and Receive; the timed
                    // wait still bounds it by TimeoutMs and closes the socket when the wait runs
                    // out.
                    IAsyncResult asynch = socket.BeginConnect(ipAddress, null, null);
                    System.Threading.WaitHandle handle = asynch.AsyncWaitHandle;
                    // The receive timeout makes Receive throw a SocketException when no reply
                    // comes in time, which the catch reports as a failed check.
                    socket.ReceiveTimeout = timeout;
                    socket.SendTimeout = timeout;
                    try
                    {
                        if (!asynch.AsyncWaitHandle.WaitOne(TimeSpan.FromMilliseconds(timeout), false))
                        {
                            socket.Close();
                            throw new TimeoutException();
                        }
                        socket.EndConnect(asynch);
                    }
                    finally
                    {
                        handle.Close();
                    }

                    // Request buffer: the first byte is set as shown and the other 47 bytes are
                    // zero.
                    byte[] time = new byte[48];
                    time[0] = 0x1B;

                    for (int i = 1; i < 48; i++)
                    {
                        time[i] = 0;
                    }

                    // The reply overwrites the request bytes in the same 48-byte buffer.
                    socket.Send(time);
                    socket.Receive(time);

                    // Each reply byte is written to the trace listeners.
                    for (int i = 0; i < 48; i++)
                    {
                        System.Diagnostics.Trace.Write(time[i]);
                        if (!string.IsNullOrWhiteSpace(details))
                        {
                            details += ":";
                        }
                    }
                }
            }
            catch (SocketException ex)
            {
                SocketError errorCode = ex.SocketErrorCode;
                string message = GetSocketError(errorCode);
                check = false;
                details = message;
                result.SetErrorOcurred(details);
            }
            result.SetEndMessage(check, details);
        }

        #endregion GetNetworkTime

        #region LDAPQuery

        /// <summary>
        /// Binds to the rootDSE of the target directory server, reads defaultNamingContext and adds
        /// it as a message; the check passes when that read succeeds.
        /// </summary>
        public void LDAPQuery(ICheckRunArguments args, CheckResult result)
        {
            LDAPQuery_CustomProperties cp = args.AllProperties.CustomPropertiesObject as LDAPQuery_CustomProperties;

            ComputerInfoWrapper computer = cp.GetComputerInfo(args.ComputerId);
            if (computer == null)
            {
                result.SetEndMessage(false, ComputerNotFound + args.ComputerId.ToString());
                return;
            }

            string host = computer.Name;
            string username = computer.UserName;
            string password = computer.Password;

            try
            {
                // rootDSE is the server's root entry, which is readable without knowing the
                // domain's own path.
                DirectoryEntry ldapRoot = new DirectoryEntry("LDAP://" + host + "/rootDSE");
                try
                {
                    // Credentials are set before the first property read, because DirectoryEntry
                    // binds lazily on first use and takes them from these properties.
                    if (cp.PerformServerAuthentication)
                    {
                        ldapRoot.Username = username;
                        ldapRoot.Password = password;
                    }
                    // The first value of defaultNamingContext is read; the bind happens here and
                    // fails here if the server cannot be reached.
                    string defaultNameContext = (string)ldapRoot.Properties["defaultNamingContext"][0];
                    result.AddMessage(defaultNameContext);
                }
                finally
                {
                    // Disposed in a finally so the bound entry is released even when the read
                    // throws.
                    ldapRoot.Dispose();
                }
                result.SetEndMessage(true, string.Empty);
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                result.SetErrorOcurred(ex.Message);
                result.SetEndMessage(false, ex.Message);
            }
        }

        #endregion LDAPQuery   

        #region IMAPMailBox

        /// <summary>
        /// Works like POP3MailBox but through IMAPMail, which also takes the folder name whose mail
        /// is counted; it handles TcpMail.TcpMailException in addition to the POP3 exception types.
        /// </summary>
        public void IMAPMailBox(ICheckRunArguments args, CheckResult result)
        {
            string lblMail = Ex.Translate("Mail count: ");

            IMAPMailServer_AllProperties def = args.AllProperties as IMAPMailServer_AllProperties;
            IMAPMailServer_CustomProperties cp = def.CustomProperties;

            ComputerInfoWrapper computer = cp.GetComputerInfo(args.ComputerId);
            if (computer == null)
            {
                result.SetEndMessage(false, ComputerNotFound + args.ComputerId.ToString());
                return;
            }

            string computerName = computer.Name;
            string user = computer.UserName;
            string password = computer.Password;            
            int port = cp.Port;
            bool performMailCount = cp.PerformMailCount;
            int timeout = cp.TimeoutMs;
            Equality_Operators op = cp.Operator;
            int count = cp.MailCountValue;
            bool auth = cp.PerformServerAuthentication;
            string rootFolder = cp.FolderName;
            bool isSecure = cp.EncryptedConnection;

            // FolderName is passed to the constructor, so the count below refers to that folder.
            using (IMAPMail mail = new IMAPMail(rootFolder, computerName, port, isSecure))
            {
                try
                {
                    mail.Connect(timeout);
                    if (auth)
                    {
                        mail.LogOn(user, password);
                    }

                    string text = string.Empty;
                    bool testOk = true;
                    if (performMailCount)
                    {
                        int nr = mail.GetMailCount();
                        text = lblMail + nr.ToString();
                        // Same relations as in POP3MailBox: testOk turns false when the count
                        // fails the chosen relation, and an unlisted operator leaves it true.
                        switch (op)
                        {
                            case Equality_Operators.EqualTo:
                                if (nr != count)
                                {
                                    testOk = false;
                                }
                                break;
                            case Equality_Operators.NotEqualTo:
                                if (nr == count)
                                {
                                    testOk = false;
                                }
                                break;
                            case Equality_Operators.LessThan:
                                if (nr >= count)
                                {
                                    testOk = false;
                                }
                                break;
                            case Equality_Operators.LessThanOrEqual:
                                if (nr > count)
                                {
                                    testOk = false;
                                }
                                break;
                            case Equality_Operators.GreaterThan:
                                if (nr <= count)
                                {
                                    testOk = false;
                                }
                                break;
                            case Equality_Operators.GratherThanOrEqual:
                                if (nr < count)
                                {
                                    testOk = false;
                                }
                                break;
                        }
                    }
                    // The session is ended before reporting, so failures while quitting end in a
                    // catch block instead of a pass.
                    mail.Quit();
                    mail.Close();
                    if (!testOk)
                    {
                        result.SetEndMessage(false, CheckFailed + " " + text);
                    }
                    else
                    {
                        result.SetEndMessage(true, CheckSucceded + " " + text);
                    }
                }
                catch (TcpMail.TcpMailException ex)
                {
                    result.SetEndMessage(false, ex.Message);
                    result.SetErrorOcurred(ex.Message);
                }
                catch (TimeoutException)
                {
                    result.SetEndMessage(false, Ex.Translate("Timout exception"));
                    result.SetErrorOcurred(Ex.Translate("Timeout exception"));
                }
                catch (POP3.Pop3Exception ex)
                {
                    result.SetEndMessage(false, ex.Message);
                    result.SetErrorOcurred(ex.Message);
                }
                catch (SocketException ex)
                {
                    SocketError errorCode = ex.SocketErrorCode;
                    string details = GetSocketError(errorCode);
                    result.SetEndMessage(false, details);
                    result.SetErrorOcurred(details);
                }
            }
        }

        #endregion IMAPMailBox

        #region SMTPMailBox

        /// <summary>
        /// Works in one of two modes: when SendAnEmailToOneOrMoreRecipients is set it sends a test
        /// message for every sender and recipient pair; otherwise it opens a TCP connection,
        /// optionally with TLS, sends EHLO and requires the first line read to start with 220.
        /// </summary>
        public void SMTPMailBox(ICheckRunArguments args, CheckResult result)
        {
            SMTPMailServer_AllProperties def = args.AllProperties as SMTPMailServer_AllProperties;
            SMTPMailServer_CustomProperties cp = def.CustomProperties;

            ComputerInfoWrapper computer = cp.GetComputerInfo(args.ComputerId);
            if (computer == null)
            {
                result.SetEndMessage(false, ComputerNotFound + args.ComputerId.ToString());
                return;
            }

            string computerName = computer.Name;
            string user = computer.UserName;
            string password = computer.Password;            
            bool sendTest = cp.SendAnEmailToOneOrMoreRecipients;
            int port = cp.Port;
            bool isSecure = cp.EncryptedConnection;
            int timeout = cp.TimeoutMs;
            SMTPEMailRecipient recipient = cp.SMTPEMailRecipient;
            bool perforAuthentication = cp.PerformServerAuthentication;

            try
            {
                if (sendTest)
                {
                    // Each missing piece, the recipient object, its From text or its To text, ends
                    // the check early with its own message.
                    if (recipient == null)
                    {
                        result.SetEndMessage(false, Ex.Translate("No recipient"));
                        return;
                    }
                    string from = recipient.From;
                    if (string.IsNullOrWhiteSpace(from))
                    {
                        result.SetEndMessage(false, Ex.Translate("No 'from' recipient"));
                        return;
                    }
                    string to = recipient.To;
                    if (string.IsNullOrWhiteSpace(to))
                    {
                        result.SetEndMessage(false, Ex.Translate("No 'to' recipients"));
                        return;
                    }


                    // The client is disposed after all messages are sent; the stored credentials
                    // are attached only when PerformServerAuthentication is set.
                    using (SmtpClient client = new SmtpClient(computerName, port))
                    {
                        client.EnableSsl = isSecure;
                        client.Timeout = timeout;
                        if (perforAuthentication)
                        {
                            client.Credentials = new NetworkCredential(user, password);
                        }
                        // Both lists are split on ';' and one message is sent for every pair, so
                        // From "a;b" and To "c;d;e" send six messages; the tokens are used exactly
                        // as split.
                        string[] fromTokens = from.Split(';');
                        foreach (string fromSigle in fromTokens)
                        {
                            MailAddress fromAddress = new MailAddress(fromSigle);
                            string[] toTokens = to.Split(';');
                            foreach (string toSingle in toTokens)
                            {
                                MailAddress toAddress = new MailAddress(toSingle);
                                MailMessage message = new MailMessage(fromAddress, toAddress);
                                message.Body = recipient.MessageBody;
                                message.Subject = recipient.Subject;
                                client.Send(message);
                            }
                        }
                    }
                }
                else
                {
                    using (TcpClient client = new TcpClient())
                    {
                        // Connect is bounded by TimeoutMs: if the wait runs out the client is
                        // closed and a TimeoutException is thrown for the catch below, otherwise
                        // EndConnect raises any connect error as a SocketException.
                        IAsyncResult asynch = client.BeginConnect(computerName, port, null, null);
                        System.Threading.WaitHandle handle = asynch.AsyncWaitHandle;
                        client.SendTimeout = timeout;
                        client.ReceiveTimeout = timeout;
                        try
                        {
                            if (!asynch.AsyncWaitHandle.WaitOne(TimeSpan.FromMilliseconds(timeout), false))
                            {
                                client.Close();
                                throw new TimeoutException();
                            }
                            client.EndConnect(asynch);
                        }
                        finally
                        {
                            handle.Close();
                        }

                        using (NetworkStream netStream = client.GetStream())
                        {
                            Stream stream = null;
                            if (isSecure)
                            {
                                // The TLS handshake checks the server certificate against
                                // computerName, so the configured name must match the certificate.
                                SslStream sslStream = new SslStream(client.GetStream());
                                sslStream.AuthenticateAsClient(computerName);
                                stream = sslStream;
                            }
                            else
                            {
                                stream = client.GetStream();
                            }
                            using (System.IO.StreamWriter writer = new System.IO.StreamWriter(stream))
                            {
                                using (System.IO.StreamReader reader = new System.IO.StreamReader(stream))
                                {
                                    // EHLO is written first, and the first line read afterwards is
                                    // expected to start with 220; any other text, or no line at
                                    // all, fails the check with that text.
                                    writer.WriteLine("EHLO " + computerName);
                                    writer.Flush();

                                    // Read acknowledge from smtp server.
                                    string str = reader.ReadLine();
                                    if (str == null)
                                    {
                                        str = string.Empty;
                                    }
                                    if (!str.StartsWith("220"))
                                    {
                                        result.SetEndMessage(false, str);
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
                // Reached after all test messages were sent or after a 220 line was read.
                result.SetEndMessage(true, string.Empty);
            }
            catch (TimeoutException)
            {
                result.SetEndMessage(false, Ex.Translate("Timout exception"));
                result.SetErrorOcurred("Timeout exception");
            }
            catch (SocketException ex)
            {
                SocketError errorCode = ex.SocketErrorCode;
                string details = GetSocketError(errorCode);
                result.SetEndMessage(false, details);
                result.SetErrorOcurred(details);
            }

        }

        #endregion SMTPMailBox

        #region TCPIP

        /// <summary>
        /// Connects to the port within TimeoutMs, optionally over TLS, optionally sends a command
        /// and reads the reply until the stream ends or a read fails, and fails when
        /// CheckResponseText is set and the reply lacks ResponseText, ignoring case.
        /// </summary>
        public void TCPIP(ICheckRunArguments args, CheckResult result)
        {
            TCPIP_CustomProperties cp = args.AllProperties.CustomPropertiesObject as TCPIP_CustomProperties;
            
            ComputerInfoWrapper computer = cp.GetComputerInfo(args.ComputerId);
            if (computer == null)
            {
                result.SetEndMessage(false, ComputerNotFound + args.ComputerId.ToString());
                return;
            }

            string computerName = computer.Name;

            bool connected = true;
            string details = "";
            int port = cp.Port;
            bool sendcommand = cp.SendCommandWhenConnected;
            string command = cp.CommadText;
            bool checkText = cp.CheckResponseText;
            string responseText = cp.ResponseText;
            int timeout = cp.TimeoutMs;
            bool isSecure = cp.EncryptedConnection;
            // Template whose {0} receives the expected text in the failure message below.
            string txtNotContains = Ex.Translate("response don't contains: {0}");

            try
            {
                using (TcpClient client = new TcpClient())
                {
                    IAsyncResult asynch = client.BeginConnect(computerName, port, null, null);
                    System.Threading.WaitHandle handle = asynch.AsyncWaitHandle;
                    client.SendTimeout = timeout;
                    client.ReceiveTimeout = timeout;
                    try
                    {
                        if (!asynch.AsyncWaitHandle.WaitOne(TimeSpan.FromMilliseconds(timeout), false))
                        {
                            client.Close();
                            throw new TimeoutException();
                        }
                        client.EndConnect(asynch);
                    }
                    finally
                    {
                        handle.Close();
                    }
                    // After a completed connect the socket reports connected; details start as
                    // "connected" and are replaced only on failure.
                    connected = client.Connected;
                    details = connected ? "connected" : "not connected";
                    if (!client.Connected)
                    {
                        // This return, the one further down and the exception path all pass
                        // through the finally block, which reports connected and details once.
                        return;
                    }
                    using (NetworkStream netStream = client.GetStream())
                    {
                        Stream stream = null;
                        // The TLS handshake checks the server certificate against computerName.
                        if (isSecure)
                        {
                            SslStream sslStream = new SslStream(client.GetStream());
                            sslStream.AuthenticateAsClient(computerName);
                            stream = sslStream;
                        }
                        else
                        {
                            stream = client.GetStream();
                        }

                        if (sendcommand)
                        {
                            using (StreamWriter writer = new StreamWriter(stream))
                            {
                                using (StreamReader reader = new StreamReader(stream))
                                {
                                    // Send command to remote server.
                                    writer.WriteLine(command);
                                    writer.Flush();
                                    string response = string.Empty;

                                    #region read response

                                    // The first line is read with ReadLine, which drops its line
                                    // ending, and the remaining characters are then appended one
                                    // at a time.
                                    response = reader.ReadLine();
                                    int ch = 0;

                                    // Reading stops at end of stream or when a read throws, for
                                    // example once ReceiveTimeout passes with no data, so a server
                                    // that keeps the connection open adds up to TimeoutMs of
                                    // waiting after its last byte.
                                    while (true)
                                    {

                                        try
                                        {
                                            ch = reader.Read();
                                        }
                                        catch
                                        {
                                            break;
                                        }

                                        if (ch == -1)
                                        {
                                            break;
                                        }

                                        response += (char)ch;

                                        // Sleeps two milliseconds after each character read.
                                        System.Threading.Thread.Sleep(2);
                                    }

                                    #endregion

                                    // Comparison ignores case through ToUpperInvariant; an empty
                                    // ResponseText is contained in every reply and always passes.
                                    if (checkText && !response.ToUpperInvariant().Contains(responseText.ToUpperInvariant()))
                                    {
                                        connected = false;
                                        details = string.Format(txtNotContains, responseText) + Environment.NewLine + Ex.Translate("response text:") + response;
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                connected = false;
                details = ex.Message;
                result.SetErrorOcurred(ex.Message);
            }
            finally
            {
                // The single reporting point for this method, run on every path including the
                // early returns inside the try.
                result.SetEndMessage(connected, details);
            }

        }

        #endregion TCPIP

        #region NNTPNewsServer

        /// <summary>
        /// Connects to the news server within TimeoutMs, optionally over TLS, requires the greeting
        /// to start with 200 or 201, optionally sends one command and checks its first reply line,
        /// reports the result and then sends QUIT.
        /// </summary>
        public void NNTPNews(ICheckRunArguments args, CheckResult result)
        {
            NNTPNewsServer_CustomProperties cp = args.AllProperties.CustomPropertiesObject as NNTPNewsServer_CustomProperties;

            ComputerInfoWrapper computer = cp.GetComputerInfo(args.ComputerId);
            if (computer == null)
            {
                result.SetEndMessage(false, ComputerNotFound + args.ComputerId.ToString());
                return;
            }

            string computerName = computer.Name;
            string user =  computer.UserName;
            string password = computer.Password;
            
            int port = cp.Port;
            bool sendcommand = cp.SendCommandWhenConnected;
            string command = cp.CommadText;
            bool checkText = cp.CheckResponseText;
            string responseText = cp.ResponseText;
            int timeout = cp.TimeoutMs;
            bool isSecure =cp.EncryptedConnection;

            // This method has no catch, so a connect timeout, socket error or TLS failure leaves
            // it as an exception for the caller.
            using (TcpClient client = new TcpClient())
            {
                IAsyncResult asynch = client.BeginConnect(computerName, port, null, null);
                System.Threading.WaitHandle handle = asynch.AsyncWaitHandle;
                client.SendTimeout = timeout;
                client.ReceiveTimeout = timeout;
                try
                {
                    if (!asynch.AsyncWaitHandle.WaitOne(TimeSpan.FromMilliseconds(timeout), false))
                    {
                        client.Close();
                        throw new TimeoutException();
                    }
                    client.EndConnect(asynch);
                }
                finally
                {
                    handle.Close();
                }

                using (NetworkStream netStream = client.GetStream())
                {
                    Stream stream = null;
                    if (isSecure)
                    {
                        SslStream sslStream = new SslStream(client.GetStream());
                        sslStream.AuthenticateAsClient(computerName);
                        stream = sslStream;
                    }
                    else
                    {
                        stream = client.GetStream();
                    }

                    using (StreamWriter writer = new StreamWriter(stream))
                    {
                        using (StreamReader reader = new StreamReader(stream))
                        {
                            // The greeting is read before anything is written; a missing line
                            // counts as empty and fails the prefix test.
                            string str = reader.ReadLine();
                            if (str == null)
                            {
                                str = string.Empty;
                            }
                            if (!str.StartsWith("200") && !str.StartsWith("201"))
                            {
                                result.SetEndMessage(false, Ex.Translate("Unable to connect: ") + "\n" + str);
                                return;
                            }

                            string response = string.Empty;
                            if (sendcommand)
                            {
                                writer.WriteLine(command);
                                writer.Flush();
                                // Only one reply line is read, so text that arrives on later lines
                                // is not searched.
                                response = reader.ReadLine();
                                if (checkText)
                                {
                                    if (response == null)
                                    {
                                        response = string.Empty;
                                    }
                                    // Comparison ignores case; an empty ResponseText always
                                    // passes.
                                    if (!response.ToUpperInvariant().Contains(responseText.ToUpperInvariant()))
                                    {
                                        result.SetEndMessage(false, Ex.Translate("Response don't contains: ") + responseText + "\n" + response);
                                        return;
                                    }
                                }
                            }
                            // The pass is reported before QUIT is sent, so a failure while
                            // quitting only logs the exception and sets the error text.
                            result.SetEndMessage(true, response);
                            try
                            {
                                writer.WriteLine("QUIT");
                                writer.Flush();
                            }
                            catch (Exception ex)
                            {
                                NSMLog.LogException(ex);
                                result.SetErrorOcurred(ex.Message);
                            }

                        }
                    }
                }
            }
        }

        #endregion NNTPNewsServer

        #region FolderSize

        /// <summary>
        /// Adds up the sizes of all files under the folder, recursively, converts the byte total
        /// into the chosen unit and passes when the rounded value is at most SizeValue; on a remote
        /// host the folder is reached through its administrative share path.
        /// </summary>
        public void FolderSize(ICheckRunArguments args, CheckResult result)
        {
            FolderSize_CustomProperties cp = args.AllProperties.CustomPropertiesObject as FolderSize_CustomProperties;

            ComputerInfoWrapper computer = cp.GetComputerInfo(args.ComputerId);
            if (computer == null)
            {
                result.SetEndMessage(false, ComputerNotFound + args.ComputerId.ToString());
                return;
            }

            string machine = computer.Name;
            string username = computer.UserName;
            string password = computer.Password;
            ConnectionOptions connectionOptions = Ex.GetConnectionOptions(computer);

            bool check = true;
            string details = string.Empty;

            string folderName = cp.FolderName;
            UMTypes umType = cp.UMType;
            // unity is looked up for umType with Ex.GetMultiplier and divides the byte total
            // below.
            ulong unity = Ex.GetMultiplier(umType);
            long value = cp.SizeValue;
            long size = 0;
            double calc = 0;

            string origFolder = folderName;
            bool isCurrentHost = Ex.IsCurrentHost(machine);
            string folderConnected = string.Empty;

            // Created even for this host and disposed in the finally block on every path.
            ConnectToFolderManager2 connectionMgr = new ConnectToFolderManager2();
            try
            {
                // Declared as null first so the anonymous method can call itself through the
                // variable for each subdirectory.
                Func<string, long> slowScanForSize = null;
                slowScanForSize =
                    delegate(string dirName)
                    {
                        long info = 0;

                        // Adds the length of each file in this directory, then the totals of its
                        // subdirectories; an unreadable directory throws and ends the whole scan.
                        foreach (string filename in Directory.GetFiles(dirName))
                        {
                            FileInfo file = new FileInfo(filename);
                            info += file.Length;
                        }

                        foreach (string subDir in Directory.GetDirectories(dirName))
                        {
                            info += slowScanForSize(subDir);
                        }

                        return info;
                    };

                // A local path is mapped onto the share of its drive: "D:\Data\Logs" on "srv"
                // gives root "D:\", folder "Data\Logs", share "D$" and the path
                // \\srv\D$\Data\Logs. The connection itself is always made to the C$ share.
                if (!isCurrentHost)
                {
                    folderConnected = string.Format(@"\\{0}\C$", machine);
                    connectionMgr.ConnectToFolder(folderConnected, username, password);
                    string path = Path.GetPathRoot(origFolder);
                    string folder = origFolder.Replace(path, string.Empty);
                    path = path.Replace(":\\", "$");                    
                    folderName = string.Format(@"\\{0}\{1}\{2}", machine, path, folder);
                }
                // A missing folder fails the check with the path as it was configured, not the
                // rewritten share path.
                if (!Directory.Exists(folderName))
                {
                    result.SetEndMessage(false, Ex.Translate("Folder not found: ") + origFolder);
                    return;
                }

                size = slowScanForSize(folderName);

                // Rounded to two decimals: 1536 bytes with a unity of 1024 give 1.5.
                calc = Math.Round((double)size / unity, 2);

                // The comparison uses the rounded value, so 10.004 rounds to 10 and passes against
                // a SizeValue of 10.
                check = calc <= value;

                details = string.Format(Ex.Translate("current size: {0} {1} ({2} bytes)"), calc ,umType, size);
                result.SetEndMessage(check, details);
                // The raw byte count is also recorded as a browse column.
                result.AddBrowseColumn("check size", size);
            }
            finally
            {
                if (connectionMgr != null)
                {
                    connectionMgr.Dispose();
                }
            }            
        }

        #endregion FolderSize

        #region TerminalServicesPortCheck

        /// <summary>
        /// Connects to the configured port within TimeoutMs, optionally sends a command and, when
        /// CheckResponseText is set, reads one reply line and requires it to contain ResponseText,
        /// ignoring case.
        /// </summary>
        public void TerminalServicesPortCheck(ICheckRunArguments args, CheckResult result)
        {
            TerminalServicesPortCheck_CustomProperties cp = args.AllProperties.CustomPropertiesObject 
                as TerminalServicesPortCheck_CustomProperties;

            ComputerInfoWrapper computer = cp.GetComputerInfo(args.ComputerId);
            if (computer == null)
            {
                result.SetEndMessage(false, ComputerNotFound + args.ComputerId.ToString());
                return;
            }

            bool connected = true;
            string details = "";
            
            string computerName = computer.Name;
            int port = cp.Port;
            bool sendcommand = cp.SendCommandWhenConnected;
            string command = cp.CommadText;
            bool checkText = cp.CheckResponseText;
            string responseText = cp.ResponseText;
            int timeout = cp.TimeoutMs;
            string txtNotContains = Ex.Translate("response don't contains: {0}");

            // The try has an empty finally and no catch, so a connect timeout or socket error
            // leaves the method as an exception.
            try
            {
                using (TcpClient client = new TcpClient())
                {
                    IAsyncResult asynch = client.BeginConnect(computerName, port, null, null);
                    System.Threading.WaitHandle handle = asynch.AsyncWaitHandle;
                    client.SendTimeout = timeout;
                    client.ReceiveTimeout = timeout;
                    try
                    {
                        if (!asynch.AsyncWaitHandle.WaitOne(TimeSpan.FromMilliseconds(timeout), false))
                        {
                            client.Close();
                            throw new TimeoutException();
                        }
                        client.EndConnect(asynch);
                    }
                    finally
                    {
                        handle.Close();
                    }
                    // After a completed connect the socket reports connected, and details start as
                    // "connected".
                    connected = client.Connected;
                    details = connected ? "connected" : "not connected";
                    if (!client.Connected)
                    {
                        return;
                    }
                    using (NetworkStream netStream = client.GetStream())
                    {
                        Stream stream = null;
                        // The network stream is used directly; this check has no TLS option.
                        stream = client.GetStream();

                        if (sendcommand)
                        {
                            using (StreamWriter writer = new StreamWriter(stream))
                            {
                                using (StreamReader reader = new StreamReader(stream))
                                {
                                    // Send command to remote server.
                                    writer.WriteLine(command);
                                    writer.Flush();
                                    string response = string.Empty;
                                    // The reply is read only when it will be checked; otherwise
                                    // the command is sent and nothing is read.
                                    if (checkText)
                                    {
                                        response = reader.ReadLine();
                                        if (response == null)
                                        {
                                            response = string.Empty;
                                        }
                                        if (!response.ToUpperInvariant().Contains(responseText.ToUpperInvariant()))
                                        {
                                            connected = false;
                                            details = string.Format(txtNotContains, responseText) + "\n" + response;
                                            return;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

            }
            finally
            {

            }
            // Reports the connection outcome with the details set above.
            result.SetEndMessage(connected, details);
        }

        #endregion TerminalServicesPortCheck

        #region PowerShell

        /// <summary>
        /// Reads a script file, runs it in a new PowerShell instance with the comma-separated
        /// Parameters as positional arguments, joins the output objects into lines, and passes when
        /// that text contains ResultText, ignoring case; NotContainsString inverts the outcome.
        /// </summary>
        public void PowerShellMethod(ICheckRunArguments args, CheckResult result)
        {
            PowerShell_CustomProperties cp = args.AllProperties.CustomPropertiesObject as PowerShell_CustomProperties;
            bool success = true;
            string results = "";
            string errorMsg = Ex.Translate("File not found: {0}");
            string command =
                "\r\n#Param($Param1,$Param2)\r\nWrite-Output $Param1\r\n#'llll'\r\nget-process\r\nget-process | where ($_.handles -gt 400)\r\n#Out-String\r\n";
            try
            {
                // A missing script file fails the check with its path; the return still runs the
                // finally block, which reports it.
                if (!File.Exists(cp.ScriptToRun))
                {
                    success = false;
                    results = string.Format(errorMsg, cp.ScriptToRun);
                    return;
                }

                command = File.ReadAllText(cp.ScriptToRun);

                using (PowerShell PowerShellInstance = PowerShell.Create())
                {
                    // Both branches add the script; arguments are added only when Parameters is
                    // not blank. "a,b" gives two arguments, and "a, b" gives "a" and " b" because
                    // tokens are not trimmed.
                    if (!string.IsNullOrWhiteSpace(cp.Parameters))
                    {
                        PowerShellInstance.Commands.AddScript(command);
                        string[] args2 = cp.Parameters.Split(new char[] { ',' });
                        foreach (string arg in args2)
                        {
                            PowerShellInstance.AddArgument(arg);
                        }
                    }
                    else
                    {
                        PowerShellInstance.Commands.AddScript(command);
                    }

                    StringBuilder builder = new StringBuilder();
                    // Invoke runs the script synchronously on this thread and returns its pipeline
                    // output.
                    Collection<PSObject> pSOutput = PowerShellInstance.Invoke();
                    foreach (PSObject outputItem in pSOutput)
                    {
                        // Each output object becomes one line through its ToString.
                        builder.AppendLine(outputItem.ToString());
                    }
                    results = builder.ToString();

                    // Both sides are lowercased with the invariant culture before the search; an
                    // empty ResultText is contained in any output and passes.
                    success = results.ToLowerInvariant().Contains(cp.ResultText.ToLowerInvariant());
                    if (cp.SuccessType == CommandLineSuccessTypes.NotContainsString)
                    {
                        success = !success;
                    }
                }
            }
            finally
            {
                // The finally block reports once on every path, including the missing-file return.
                result.SetEndMessage(success, results);
            }
        }

        #endregion PowerShell

        #region SNMP

        /// <summary>
        /// Sends one SNMP get request for ObjectID with the configured community over UDP, parses
        /// the reply and compares its value with Value, numerically or as text according to
        /// DataType.
        /// </summary>
        public void SNMP(ICheckRunArguments args, CheckResult result)
        {
            SNMP_CustomProperties cp = args.AllProperties.CustomPropertiesObject as SNMP_CustomProperties;

            ComputerInfoWrapper computer = cp.GetComputerInfo(args.ComputerId);
            if (computer == null)
            {
                result.SetEndMessage(false, ComputerNotFound + args.ComputerId.ToString());
                return;
            }

            string computerName = computer.Name;
            string community = cp.CommunityString;
            int port = cp.Port;
            int timeout = cp.TimeoutMs;
            string oid = cp.ObjectID;
            SNMP_Operators op = cp.Operator;
            string value = cp.Value;

            bool valueOk = true;
            string response = string.Empty;

            // Format template, so the reported response is just the value read from the reply.
            string numObtained = "{0}";

            try
            {
                // The UDP socket is disposed by the using on every path.
                using (Socket SnmpSock = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
                {
                    SnmpSock.SendTimeout = timeout;
                    SnmpSock.ReceiveTimeout = timeout;
                    IAsyncResult asynch = SnmpSock.BeginConnect(computerName, port, null, null);
                    System.Threading.WaitHandle handle = asynch.AsyncWaitHandle;
                    SnmpSock.ReceiveTimeout = timeout;
                    SnmpSock.SendTimeout = timeout;
                    try
                    {
                        // The connect wait is bounded by TimeoutMs; on expiry the socket is closed
                        // and a TimeoutException is thrown.
                        if (!asynch.AsyncWaitHandle.WaitOne(TimeSpan.FromMilliseconds(timeout), false))
                        {
                            SnmpSock.Close();
                            throw new TimeoutException();
                        }
                        SnmpSock.EndConnect(asynch);
                    }
                    finally
                    {
                        handle.Close();
                    }


                    // Get request
                    SNMPPacket packet = new SNMPPacket();
                    // A get request for the single configured object id; the SNMPPacket class
                    // turns it into bytes for the send.
                    packet.PacketType = SnmpType.GetRequestPDU;
                    packet.Community = community;
                    packet.ObjectID = oid;

                    SnmpSock.Send(packet.GetBytes(), SocketFlags.None);

                    // Replies are received into a 10240-byte buffer; a datagram larger than that
                    // raises a SocketException, which the catch reports.
                    byte[] RecData = new byte[10240];
                    SnmpSock.Receive(RecData, SocketFlags.None);

                    // The reply is parsed from the received buffer by the SNMPPacket constructor.
                    SNMPPacket Reply = new SNMPPacket(ref RecData);

                    // Convert.ToString gives an empty string when the value is null.
                    string readed = Convert.ToString(Reply.Value);

                    // A data type other than Numeric or String leaves valueOk true, so only the
                    // send and receive are checked.
                    switch (cp.DataType)
                    {
                        case SNMP_DataTypes.Numeric:
                            valueOk = ResolveNumeric(op, value, readed);
                            break;
                        case SNMP_DataTypes.String:
                            valueOk = ResolveString(op, value, readed);
                            break;
                    }
                    response = string.Format(numObtained, readed);
                }
            }
            catch (SocketException ex)
            {
                SocketError errorCode = ex.SocketErrorCode;
                string details = GetSocketError(errorCode);
                valueOk = false;
                response = details;
                result.SetErrorOcurred(details);
            }
            result.SetEndMessage(valueOk, response);
        }

        /// <summary>
        /// Parses the configured value and the received value as 64-bit integers and tests the
        /// received one against the configured one: with value "100" and data "42", LessThan is
        /// true. Text that does not parse throws, and Contains or NotContains fall to the default
        /// case, which throws.
        /// </summary>
        private static bool ResolveNumeric(SNMP_Operators op, string value, string data)
        {
            bool toRet;

            long val;
            if (!Int64.TryParse(value, out val))
            {
                throw new Exception(Ex.Translate("The value: '{0}' is not a numeric value.", value));
            }
            long dataTest;
            if (!Int64.TryParse(data, out dataTest))
            {
                throw new Exception(Ex.Translate("The SNMP result value: '{0}' is not a numeric value.", data));
            }
            switch (op)
            {
                case SNMP_Operators.EqualTo:
                    toRet = (val == dataTest);
                    break;
                case SNMP_Operators.NotEqualTo:
                    toRet = (val != dataTest);
                    break;
                case SNMP_Operators.LessThan:
                    toRet = (dataTest < val);
                    break;
                case SNMP_Operators.LessOrEqualTo:
                    toRet = (dataTest <= val);
                    break;
                case SNMP_Operators.GreaterThan:
                    toRet = (dataTest > val);
                    break;
                case SNMP_Operators.GreaterOrEqualTo:
                    toRet = (dataTest >= val);
                    break;
                default:
                    throw new Exception(Ex.Translate("Invalid operator"));
            }
            return toRet;
        }

        /// <summary>
        /// Compares the received text against the configured text ignoring case with invariant
        /// culture rules: data "abc" is LessThan value "ABD". Contains and NotContains lowercase
        /// both sides first; an empty configured value is contained in every reply.
        /// </summary>
        private static bool ResolveString(SNMP_Operators op, string value, string data)
        {
            bool toRet;

            switch (op)
            {
                case SNMP_Operators.Contains:
                    toRet = data.ToLowerInvariant().Contains(value.ToLowerInvariant());
                    break;
                case SNMP_Operators.NotContains:
                    toRet = !data.ToLowerInvariant().Contains(value.ToLowerInvariant());
                    break;
                case SNMP_Operators.EqualTo:
                    toRet = (0 == string.Compare(data, value, StringComparison.InvariantCultureIgnoreCase));
                    break;
                case SNMP_Operators.NotEqualTo:
                    toRet = !(0 == string.Compare(data, value, StringComparison.InvariantCultureIgnoreCase));
                    break;
                case SNMP_Operators.LessThan:
                    toRet = (string.Compare(data, value, StringComparison.InvariantCultureIgnoreCase) < 0);
                    break;
                case SNMP_Operators.LessOrEqualTo:
                    // The or-equal relations are built from an equality test combined with the
                    // strict comparison.
                    toRet = (0 == string.Compare(data, value, StringComparison.InvariantCultureIgnoreCase));
                    toRet = toRet | (string.Compare(data, value, StringComparison.InvariantCultureIgnoreCase) < 0);
                    break;
                case SNMP_Operators.GreaterThan:
                    toRet = (string.Compare(data, value, StringComparison.InvariantCultureIgnoreCase) > 0);
                    break;
                case SNMP_Operators.GreaterOrEqualTo:
                    toRet = (0 == string.Compare(data, value, StringComparison.InvariantCultureIgnoreCase));
                    toRet = toRet | (string.Compare(data, value, StringComparison.InvariantCultureIgnoreCase) > 0);
                    break;
                default:
                    throw new Exception(Ex.Translate("Invalid operator"));
            }
            return toRet;
        }

        #endregion SNMP
    }
}
