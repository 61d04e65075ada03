/*
 * Derives server, computer and workstation counts from the computer list, the computer groups and
 * the SQL Server audit settings, and logs each total. ServersCount and ComputersCount each hold
 * the configuration mutex while they read the stores. Both remove the computers that match an
 * audited SQL server and add back the number of distinct SQL host names from GetSqlServerCount, so
 * a host audited under several instances counts once. WorkstationsCount is the difference of the
 * two counts. An exception inside either count is logged and yields 0.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using renrorel.ComputersSettings;
using renrorel.SQLServerAudit;
using renrorel.ServiceState;

namespace renrorel
{
    public static class ComputerTypes
    {
        /// <summary>
        /// A computer counts as a server in three cases: it inherits the flag and its group is a
        /// server, it has its own server flag, or its functional type is 1 or 8. A computer that
        /// does not inherit also counts when the SQL audit settings match its name exactly or by
        /// prefix.
        /// </summary>
        public static int ServersCount
        {
            get
            {
                int result = 0;
                int sqlCount = 0;

                // The mutex is released after the catch, so a failed count still frees it for the
                // refresh thread and other readers.
                ConfigMgr.CfgMutex.WaitOne();

                try
                {
                    ComputersManager cm = new ComputersManager();
                    List<ComputerGroupInfo> lcg = ComputersManager.GetGroups();
                    List<ComputerInfo> lc = cm.GetAllComputers();

                    // Groups are keyed by Id so that each inheriting computer needs one lookup. A
                    // GroupId that is not among the groups makes the indexer throw, and the catch
                    // turns the whole count into 0.
                    Dictionary<Guid, ComputerGroupInfo> cgDic = new Dictionary<Guid, ComputerGroupInfo>();

                    SQLServerAuditSettings sqlSer = SQLServerAudit.SQLServerAuditSettingsMgr.LoadSettings();

                    foreach (ComputerGroupInfo cg in lcg)
                        cgDic[cg.Id] = cg;

                    foreach (ComputerInfo ci in lc)
                    {
                        // Only the low 16 bits of the functional type are compared. For example,
                        // 65537 % 65536 gives 1, which counts as a server.
                        int machFuncType = ci.MachineFunctionalType % 65536;

                        if (ci.InheritIsServer)
                        {
                            if (cgDic[ci.GroupId].IsServer)
                                result++;
                            else if (machFuncType == 1 || machFuncType == 8)
                                result++;
                        }
                        else
                        {
                            if(ci.IsServer || machFuncType == 1 || machFuncType == 8)
                                result++;
                            else if (sqlSer.LookupServerByName(ci.Name) != null || sqlSer.LookupServerStartingWith(ci.Name) != null)
                                result++;
                        }

                        // Counts every computer that matches a SQL audit entry, whichever branch
                        // above handled it, because step 58 subtracts this whole number.
                        if (sqlSer.LookupServerByName(ci.Name) != null || sqlSer.LookupServerStartingWith(ci.Name) != null)
                            sqlCount++;
                    }

                    // Worked example: 10 servers, 3 of them matching SQL entries, and 2 distinct
                    // SQL hosts give 10 - 3 + 2 = 9.
                    result -= sqlCount;
                    result += GetSqlServerCount();
                }
                catch (Exception e)
                {
                    LANDETROLog.LogException(e);
                    result = 0;
                }

                ConfigMgr.CfgMutex.Release();

                LANDETROLog.LogInfo("Server count is {0}", result);
                return result;
            }
        }

        /// <summary>
        /// Collects distinct host names across all SQL audit groups. It loads the settings itself
        /// and does not take the mutex.
        /// </summary>
        private static int GetSqlServerCount()
        {
            List<string> sqlNames = new List<string>();
            SQLServerAuditSettings sas = SQLServerAuditSettingsMgr.LoadSettings();

            foreach (SQLGroupInfo group in sas.Groups)
            {
                foreach (SQLServerInfo server in group.Servers)
                {
                    string normalizedName = server.Name;
                    // Cuts the instance part after the first backslash and lowercases with the
                    // invariant culture. So 'DB1\A', 'db1\B' and 'DB1' all become 'db1' and count
                    // as one host.
                    if (normalizedName.Contains(@"\"))
                        normalizedName = normalizedName.Substring(0, normalizedName.IndexOf(@"\"));
                    normalizedName = normalizedName.ToLower(CultureInfo.InvariantCulture);
                    if (!sqlNames.Contains(normalizedName))
                        sqlNames.Add(normalizedName);
                }
            }

            LANDETROLog.LogInfo("Sql server count is {0}", sqlNames.Count);
            return sqlNames.Count;
        }

        public static int ComputersCount
        {
            get
            {
                int result = 0;

                ConfigMgr.CfgMutex.WaitOne();

                try
                {
                    ComputersManager cm = new ComputersManager();
                    SQLServerAuditSettings sqlSer;
                    // Starts from every computer name, removes each one that a SQL audit entry
                    // matches, and adds the distinct SQL host count, the same adjustment
                    // ServersCount makes.
                    List<string> allComputers = cm.GetComputerNames();
                    sqlSer = SQLServerAuditSettingsMgr.LoadSettings();
                    result = allComputers.Count;

                    foreach (string s in allComputers)
                    {
                        if (sqlSer.LookupServerByName(s) != null || sqlSer.LookupServerStartingWith(s) != null)
                            result--;
                    }

                    result += GetSqlServerCount();
                }
                catch (Exception e)
                {
                    LANDETROLog.LogException(e);
                    result = 0;
                }

                ConfigMgr.CfgMutex.Release();

                LANDETROLog.LogInfo("Computer count is {0}", result);
                return result;
            }
        }

        public static int WorkstationsCount
        {
            get
            {
                // Each count takes the mutex separately, so the two totals are separate readings.
                // A count that failed returns 0 and goes straight into this difference.
                return ComputersCount - ServersCount;
            }
        }

        public static int DisabledByServiceCount
        {
            get
            {
                return ComputersInfo.DisabledMachinesCount;
            }
        }
    }
}
