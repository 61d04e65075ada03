/*
 * Gives the rest of the program one static place to ask about log database tables and registered
 * log sources. On first use it parses the log database schema and loads the "renrorel" resource
 * strings; the table and column lookups then read that parsed schema. The log-source methods read
 * and write the child objects of O_EventLogs._DObj. Each child is keyed by its Guid in string form
 * and carries LogName, TableName, Type, Index and ModuleStringId values. The lookup methods catch
 * and log their own exceptions instead of throwing, so callers see failures as null, empty or
 * default results.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using renrorel.ESMSettings;
using renrorel.ESMSettings.Data;

using NSESMSettings;
using NSESMSettings.NSEventLogs;

namespace renrorel.DbStructure
{

    /// <summary>
    /// Holds only static state, so every caller shares one parsed schema, one string table and one
    /// text-column list.
    /// </summary>
    static public class DbStructureInfo
    {
        /// <summary>
        /// Resource strings for the "renrorel" module, used for column captions and log display
        /// names.
        /// </summary>
        static private ResStrings m_strings;
        /// <summary>
        /// Distinct names of every schema column whose type is "longstring", gathered once in the
        /// static constructor.
        /// </summary>
        static private List<string> m_textColumns;
        /// <summary>
        /// Schema parsed once from SchemaLoader.LogDatabaseSchema; both GetTableDefinition
        /// overloads read from it.
        /// </summary>
        static private SchemaParser m_parser;

        /// <summary>
        /// Runs once, before any member is used; an exception here is not caught, so the type
        /// cannot be used after a schema or string-load failure.
        /// </summary>
        static DbStructureInfo()
        {
            m_strings = new ResStrings();
            m_strings.SetModule("renrorel");
            m_parser = new SchemaParser();
            m_parser.Parse(SchemaLoader.LogDatabaseSchema);

            m_textColumns = new List<string>();
            foreach (TableDefinition table in m_parser.Tables)
            {
                foreach (ColumnDefinition column in table.Columns)
                {
                    // The type name is lowercased with the invariant culture, so "LongString" and
                    // "LONGSTRING" also count as text columns.
                    if ("longstring" == column.SchemaTypeName.ToLower(CultureInfo.InvariantCulture))
                    {
                        // Names are kept once even when the same column name appears in several
                        // tables, so the list holds names, not table-column pairs.
                        if (false == m_textColumns.Contains(column.Name))
                        {
                            m_textColumns.Add(column.Name);
                        }

                    }
                }
            }

        }

        /// <summary>
        /// Returns the shared list itself, not a copy, so a caller that adds or removes items
        /// changes it for every other caller.
        /// </summary>
        static public List<string> TextColumns
        {
            get
            {
                return m_textColumns;
            }
        }


        /// <summary>
        /// Builds a resource id from the log type's prefix and a normalised column name, then looks
        /// it up; for example Syslog with "Count(Host)" becomes "count(host)", then "counthost",
        /// then "IDS_syslog_messages_counthost".
        /// </summary>
        static public string GetStringForColumn(LogType type, string columnName)
        {
            string retStr = "";
            string idName = "";

            // Normalising first means "Host", "host" and "(HOST)" all resolve to the same resource
            // id.
            columnName = columnName.ToLower(CultureInfo.InvariantCulture);
            columnName = columnName.Replace("(", "");
            columnName = columnName.Replace(")", "");

            idName = "";
            
            try
            {
                switch (type)
                {
                    case LogType.WindowsEvents:
                        idName = "IDS_events_" + columnName;
                        break;

                    case LogType.Syslog:
                        idName = "IDS_syslog_messages_" + columnName;
                        break;

                    case LogType.W3CELFF:
                        idName = "IDS_w3celf_entries_" + columnName;
                        break;

                    case LogType.SNMPTraps:
                        idName = "IDS_SNMP_TRAPS_" + columnName;
                        break;

                    case LogType.SqlServerAudit:
                        idName = "IDS_SQL_SERVER_AUDIT_" + columnName;
                        break;

                    case LogType.OracleAudit:
                        idName = "IDS_ORACLE_AUDIT_" + columnName;
                        break;

                    // Types without a case here, such as VistaEventLogs or CustomTextLog, leave
                    // idName empty before the lookup.
                    default:
                        break;
                }

                // ResStrings.GetString returns an empty string when the id has no entry, so an
                // unknown column yields "" instead of an exception.
                retStr = m_strings.GetString(idName);

            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }

            

            return retStr;

        }

		/// <summary>
		/// Looks a table up by its schema name directly; null comes back when the parser throws.
		/// </summary>
		static public TableDefinition GetTableDefinition(string tableName)
		{
			TableDefinition retVal = null;

			try
			{
				retVal = DbStructureInfo.m_parser.GetTableDefinition(tableName);

			}
			catch (Exception ex)
			{
				retVal = null;
                LANDETROLog.LogException(ex);
			}

			return retVal;

		}

        /// <summary>
        /// Maps each built-in log type to its fixed table name; types not listed here return null.
        /// </summary>
        static public TableDefinition GetTableDefinition(LogType type)
        {
            TableDefinition retVal = null;

            try
            {

                switch (type)
                {
                    case LogType.WindowsEvents:
                        retVal = DbStructureInfo.m_parser.GetTableDefinition("EVENTS");
                        break;

                    case LogType.Syslog:
                        retVal = DbStructureInfo.m_parser.GetTableDefinition("SYSLOG_MESSAGES");
                        break;

                    case LogType.W3CELFF:
                        retVal = DbStructureInfo.m_parser.GetTableDefinition("W3CELF_ENTRIES");
                        break;

                    case LogType.SqlServerAudit:
                        retVal = DbStructureInfo.m_parser.GetTableDefinition("SQL_SERVER_AUDIT");
                        break;

                    case LogType.OracleAudit:
                        retVal = DbStructureInfo.m_parser.GetTableDefinition("ORACLE_AUDIT");
                        break;

                    case LogType.SNMPTraps:
                        retVal = DbStructureInfo.m_parser.GetTableDefinition("SNMP_TRAPS");
                        break;

                    default:
                        break;
                }

            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }

            return retVal;

        }

        /// <summary>
        /// Creates or updates the event-log entry for info, then writes the entry's Guid back into
        /// info.Id so the caller can use it later.
        /// </summary>
        static public void AddLogTableInfo(LogTableInfo info)
        {
            try
            {
                DObj logInfoObj;

                // An empty Id marks a new log source: a new object is created and registered under
                // its own Id string, which is the key that the delete and by-id lookups expect.
                if (Guid.Empty == info.Id)
                {
                    logInfoObj = new DObj();
                    // Naming the object after its Id keeps the Objs key and the Guid equal, so
                    // Objs.ContainsKey(id.ToString()) can find it later.
                    logInfoObj.Name = logInfoObj.Id.ToString();
                    O_EventLogs._DObj.Objs[logInfoObj.Name] = logInfoObj;
                    logInfoObj.Parent = O_EventLogs._DObj;
                }
                else
                {
                    // For a known Id the existing object is reused.
                    logInfoObj = O_EventLogs._DObj.LookupObjectById(info.Id);
                }


                // The values are assigned through a C_LogInfo bound to the parent's full name and
                // this object's name.
                C_LogInfo logInfo = new C_LogInfo(O_EventLogs._DObj.GetFullName(), logInfoObj.Name);
                logInfo.Type = (int)info.Type;
                logInfo.LogName = info.LogName;
                logInfo.ModuleStringId = info.DisplayStringId;
                logInfo.TableName = info.TableName;
                logInfo.Index = info.Index;

                // For a new entry this hands the newly created Guid back to the caller; for an
                // existing one it rewrites the same value.
                info.Id = logInfoObj.Id;
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }
        }

        /// <summary>
        /// An update is the same work as an add: info with a non-empty Id reaches the lookup branch
        /// of AddLogTableInfo.
        /// </summary>
        static public void UpdateLogTableInfo(LogTableInfo info)
        {
            try
            {
                AddLogTableInfo(info);

            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }
        }

        /// <summary>
        /// Removes the entry whose key is the Id string and flags the parent as modified; an Id
        /// that is not present does nothing.
        /// </summary>
        static public void DeleteLogTableInfo(LogTableInfo info)
        {
            try
            {
                if (O_EventLogs._DObj.Objs.ContainsKey(info.Id.ToString()))
                {
                    O_EventLogs._DObj.Objs.Remove(info.Id.ToString());
                    O_EventLogs._DObj.IsModified = true;
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }
        }


        /// <summary>
        /// Rebuilds a LogTableInfo from the stored values of one entry; an unknown id returns null.
        /// </summary>
        static public LogTableInfo GetLogTableInfoById(Guid id)
        {
            LogTableInfo retVal = null;
            try
            {
                if (GlobalConfig.VerboseLogging)
                {
                    LANDETROLog.LogInfo("Getting log table info for id: '{0}'", id.ToString());
                }

                // The membership check uses the Id string key, the same key AddLogTableInfo
                // registers under.
                if (O_EventLogs._DObj.Objs.ContainsKey(id.ToString()))
                {
                    C_LogInfo logInfo = new C_LogInfo(id.ToString());

                    retVal = new LogTableInfo();
                    retVal.Id = id;
                    retVal.DisplayStringId = logInfo.ModuleStringId;
                    // A resource id, when present, gives a localised display string; without one
                    // the raw log name is shown.
                    if (logInfo.ModuleStringId != null)
                    {
                        retVal.DisplayString = m_strings.GetString(logInfo.ModuleStringId);
                    }
                    else
                    {
                        retVal.DisplayString = logInfo.LogName;
                    }
                    retVal.Type = (LogType)logInfo.Type;
                    retVal.Index = logInfo.Index;
                    retVal.LogName = logInfo.LogName;
                    retVal.TableName = logInfo.TableName;
                    retVal.Index = logInfo.Index;

                    if (GlobalConfig.VerboseLogging)
                    {
                        LANDETROLog.LogInfo("Log table info for {0} retreived.", retVal.LogName);
                    }
                }

            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }
            return retVal;
        }


        /// <summary>
        /// Scans every entry for an exact, case-sensitive TableName match and hands the Guid to
        /// GetLogTableInfoById; null when nothing matches.
        /// </summary>
        static public LogTableInfo GetLogTableInfoByName(string tableName)
        {
            LogTableInfo retVal = null;
            try
            {
                LANDETROLog.LogInfo("Getting log table info for name: '{0}'", tableName);

                Guid foundObjId;
                bool found = false;

                foundObjId = Guid.Empty;
                // The loop does not stop at a match, so when several entries share a table name
                // the last one enumerated wins.
                foreach (DObj obj in O_EventLogs._DObj.Objs.Values)
                {
                    if ((string)obj["TableName"] == tableName)
                    {
                        foundObjId = obj.Id;
                        found = true;
                    }
                }

                if (found)
                {
                    retVal = GetLogTableInfoById(foundObjId);
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
                retVal = null;
            }
            return retVal;
        }


        /// <summary>
        /// Collects the Guid of every entry whose LogName matches exactly; an exception part-way
        /// returns the ids gathered so far.
        /// </summary>
        static public List<Guid> GetLogIdsFromName(string logName)
        {
            List<Guid> retVal = new List<Guid>();
            try
            {
                foreach (DObj obj in O_EventLogs._DObj.Objs.Values)
                {
                    if ((string)obj["LogName"] == logName)
                    {
                        retVal.Add(obj.Id);
                    }
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }
            return retVal;
        }


        /// <summary>
        /// Returns the first matching entry in enumeration order, or Guid.Empty when none matches.
        /// </summary>
        static public Guid GetLogIdFromName(string logName)
        {
            Guid retVal = Guid.Empty;
            try
            {
                foreach (DObj obj in O_EventLogs._DObj.Objs.Values)
                {
                    if ((string)obj["LogName"] == logName)
                    {
                        retVal = obj.Id;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }
            return retVal;
        }

        /// <summary>
        /// Returns the stored LogName with every "IDS_LOG_" removed, for example
        /// "IDS_LOG_Application" gives "Application"; an unknown id gives "".
        /// </summary>
        static public string GetLogNameFromId(Guid id)
        {
            string retVal = "";
            try
            {
                LANDETROLog.LogInfo("Getting log name from id: '{0}'", id.ToString());
                DObj foundObj = O_EventLogs._DObj.LookupObjectById(id);
                if (foundObj != null)
                {
                    retVal = (string)foundObj["LogName"];
                }

                // Replace removes the text wherever it occurs, not only as a leading prefix.
                retVal = retVal.Replace("IDS_LOG_", "");
                LANDETROLog.LogInfo("Log name retreived is: '{0}'", retVal);
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }
            return retVal;
        }

        /// <summary>
        /// Resolves the entry's ModuleStringId through the resource strings; an unknown id or a
        /// failure gives "".
        /// </summary>
        static public string GetLogDisplayNameFromId(Guid logId)
        {
            String retVal = "";  
            try
            {
                DObj logObj = O_EventLogs._DObj.LookupObjectById(logId);

                if (logObj != null)
                {
                    retVal = m_strings.GetString((string)logObj["ModuleStringId"]);
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
                retVal = "";
            }
            return retVal;
        }


        /// <summary>
        /// Finds the entry with this exact table name and returns its stored Type; LogType.None
        /// when none matches or on failure.
        /// </summary>
        static public LogType GetLogTypeFromTableName(string tableName)
        {
            LogType retVal = LogType.None;
            try
            {
                Guid foundObjId;
                bool found = false;

                foundObjId = Guid.NewGuid();
                // As in GetLogTableInfoByName, later matches overwrite earlier ones; the found
                // flag, not foundObjId's initial value, decides whether Type is read.
                foreach (DObj obj in O_EventLogs._DObj.Objs.Values)
                {
                    if ((string)obj["TableName"] == tableName)
                    {
                        foundObjId = obj.Id;
                        found = true;
                    }
                }

                if (found)
                {
                    retVal = (LogType)(int)O_EventLogs._DObj.Objs[foundObjId.ToString()]["Type"];
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
                retVal = LogType.None;
            }
            return retVal;
        }

        /// <summary>
        /// Builds a LogTableInfo for every entry whose stored Type equals the given type, going
        /// through GetLogTableInfoById for each.
        /// </summary>
        static public List<LogTableInfo> GetLogTablesInfo(LogType type)
        {
            List<LogTableInfo> retVal = new List<LogTableInfo>();
            
            try
            {
                LANDETROLog.LogInfo("Getting log tables info for logtype {0}", type.ToString());
                LogTableInfo temp;
                

                foreach (DObj obj in O_EventLogs._DObj.Objs.Values)
                {
                    if (GlobalConfig.VerboseLogging)
                    {
                        LANDETROLog.LogInfo("Checking object '{0}', type {1}", obj.Name, (int)type);
                    }
                    
                    // Type is stored as an int, so the enum is compared by its numeric value.
                    if ((int)obj["Type"] == (int)type)
                    {
                        temp = GetLogTableInfoById(obj.Id);

                        if (temp != null)
                        {
                            if (GlobalConfig.VerboseLogging)
                            {
                                LANDETROLog.LogInfo("Found log table info '{0}', of type {1}.", temp.Id.ToString(), (int)temp.Type);
                            }

                            retVal.Add(temp);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
                // On failure the list is emptied, so callers never get a partly filled result.
                retVal.Clear();
            }

            return retVal;
        }

        /// <summary>
        /// Returns the highest Index among the entries of one type, for example 5 for indexes 2, 5
        /// and 3; with no entries, or only indexes of zero or less, it returns 0.
        /// </summary>
        static public int GetMaxIndexForType(LogType type)
        {
            int retVal = 0;
            try
            {
                List<LogTableInfo> logInfo = GetLogTablesInfo(type);

                foreach (LogTableInfo info in logInfo)
                {
                    if (info.Index > retVal)
                    {
                        retVal = info.Index;
                    }
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
                retVal = 0;
            }
            return retVal;
        }

        /// <summary>
        /// Builds a root node with two children keyed by tree name: the flat Windows and custom
        /// text logs, and the nested Vista logs.
        /// </summary>
        static public LogTableInfo GetLogsTree()
        {
            LogTableInfo retVal = new LogTableInfo();
            try
            {
                LogTableInfo temp = new LogTableInfo();
                temp.TreeName = "Windows Logs";
                temp.Children = GetWindowsLogTree();
                retVal.Children[temp.TreeName] = temp;

                temp = new LogTableInfo();
                temp.TreeName = "Applications and Services Logs";
                temp.Children = GetVistaLogTree();
                retVal.Children[temp.TreeName] = temp;

            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }
            return retVal;
        }
        /// <summary>
        /// Keys entries by TreeName; a later entry with the same TreeName replaces an earlier one,
        /// so custom text logs can replace Windows event logs of the same name.
        /// </summary>
        static public Dictionary<string, LogTableInfo> GetWindowsLogTree()
        {
            Dictionary<string, LogTableInfo> retVal = new Dictionary<string, LogTableInfo>();
            try
            {
                List<LogTableInfo> list = GetLogTablesInfo(LogType.WindowsEvents);
                foreach (LogTableInfo info in list)
                {
                    retVal[info.TreeName] = info;
                }

                list = GetLogTablesInfo(LogType.CustomTextLog);
                foreach (LogTableInfo info in list)
                {
                    retVal[info.TreeName] = info;
                }
                
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }
            return retVal;
        }
        /// <summary>
        /// Gathers the Vista event-log entries keyed by TreeName and groups them with ListToTree;
        /// if anything throws, it returns null instead of an empty dictionary.
        /// </summary>
        static public Dictionary<string, LogTableInfo> GetVistaLogTree()
        {
            Dictionary<string, LogTableInfo> tree;
            Dictionary<string, LogTableInfo> retVal = new Dictionary<string, LogTableInfo>();
            tree = null;

            try
            {
                List<LogTableInfo> list = null;

                list = GetLogTablesInfo(LogType.VistaEventLogs);
                foreach (LogTableInfo info in list)
                {
                    retVal[info.TreeName] = info;
                }

                tree = ListToTree(retVal);
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException( ex);
            }
            return tree;
        }
        /// <summary>
        /// Groups entries by the first backslash-separated segment of their key. For example,
        /// "Microsoft\Windows\Foo" is added under a node named "Microsoft", while a plain
        /// "Microsoft" entry becomes that node itself.
        /// </summary>
        static public Dictionary<string, LogTableInfo> ListToTree(Dictionary<string, LogTableInfo> list)
        {
            Dictionary<string , LogTableInfo> retVal = new Dictionary<string , LogTableInfo>();

            try
            {
                foreach (string key in list.Keys)
                {
                    // Only the first segment is used for grouping; deeper segments stay in the
                    // child's own key and are not nested further here.
                    string[] arr_tree = key.Split('\\');
                    if (arr_tree.Length > 1)
                    {
                        // The first multi-segment key under a prefix creates a placeholder
                        // LogTableInfo named after it; later keys are appended to it with
                        // AddChild.
                        if (retVal.ContainsKey(arr_tree[0]))
                        {
                            retVal[arr_tree[0]].AddChild(list[key]);
                        }
                        else
                        {
                            retVal[arr_tree[0]] = new LogTableInfo();
                            retVal[arr_tree[0]].TreeName = arr_tree[0];
                            retVal[arr_tree[0]].AddChild(list[key]);
                        }
                    }
                    else
                    {
                        // A single-segment key replaces any placeholder made earlier and takes
                        // over its children, so the grouping is the same whichever order the keys
                        // arrive in.
                        if (retVal.ContainsKey(key))
                        {
                            list[key].Children = retVal[arr_tree[0]].Children;
                            retVal[arr_tree[0]] = list[key];
                        }
                        else
                        {
                            retVal[arr_tree[0]] = list[key];
                        }
                    }
                }

                
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }
            return retVal;
        }
	}

}
