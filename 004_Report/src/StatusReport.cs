/*
 * Writes HTML and CSV status reports into m_exportFolder: an activity report that totals scanned
 * messages per machine and log kind, and a message report that lists operational messages. Before
 * calling a generator, the caller sets the static fields m_exportFolder, m_licenceOk and
 * m_statsPeriod, and also m_statsOptions when hasOptions is true. The activity generators merge
 * the monitored computers with the servers from the SQL audit settings into one machine list, then
 * scan the given MachineStats once per machine. The HTML activity path first fills m_enabledLogs,
 * which WriteActivityStatsTable reads to print "N/A" for log kinds a machine does not collect.
 * Without a licence, every row loop stops after four rows and masks every second row.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Web.UI;

using renrorel;
using renrorel.ComputersSettings;
using renrorel.Reporting;
using renrorel.SQLServerAudit;
using monitorop;
using static monitorop.MonitorData;

namespace Report
{
    public class StatusReport
    {
        /// <summary>
        /// One computer manager shared by every call; it lists all computers and resolves their
        /// groups.
        /// </summary>
        private static ComputersManager m_computersMgr = new ComputersManager();
        /// <summary>
        /// Source of operational messages for the error-message sections, queried by m_statsPeriod.
        /// </summary>
        private static XMLStatisticsWriter m_statsMgr = new XMLStatisticsWriter(false);
        /// <summary>
        /// Scratch field overwritten for each computer in GetEnabledLogsForComputers; it holds the
        /// group whose settings are used when a computer inherits them.
        /// </summary>
        static ComputerGroupInfo m_groupInfo;
        /// <summary>
        /// Scratch field overwritten for each SQL server in GenerateActivityStatsReport with that
        /// server's audit group.
        /// </summary>
        static SQLGroupInfo m_sqlGroupInfo;
        /// <summary>
        /// Every generator writes to m_exportFolder + "\" + fileName + extension with
        /// FileMode.Create, so an existing file of that name is replaced.
        /// </summary>
        public static string m_exportFolder;
        /// <summary>
        /// False switches every row loop into evaluation mode: rows at even positions are masked,
        /// and the loop exits when its position reaches 5.
        /// </summary>
        public static bool m_licenceOk;
        /// <summary>
        /// Shown in section titles in DateFormatShort and passed to GetMessagesByDate for the
        /// message sections.
        /// </summary>
        public static DateTime m_statsPeriod;
        /// <summary>
        /// Matched by substring for "only with issues" and "error messages"; it is read only when
        /// hasOptions is true.
        /// </summary>
        public static string m_statsOptions;
        /// <summary>
        /// Maps a machine name to its enabled log kinds: "windows", "text logs", "syslog", "snmp",
        /// "sql" or "oracle". GenerateActivityStatsReport rebuilds it, and WriteActivityStatsTable
        /// indexes it, so every machine passed to that method needs a key here.
        /// </summary>
        public static Dictionary<string, List<string>> m_enabledLogs = new Dictionary<string, List<string>>();

        //Computer , Enabled Source
        public static Dictionary<string, List<string>> GetEnabledLogsForComputers(List<ComputerInfo> computers)
        {
            // Each of the four kinds is taken from the group's settings when the computer's
            // matching InheritSettings flag is set, and from the computer's own settings
            // otherwise. Windows and text logs count as enabled when their list is non-empty,
            // syslog and SNMP when their ProcessEvents flag is true. Example: a computer that
            // inherits Windows from a group with 2 logs, has its own SyslogProcessEvents true and
            // nothing else gives ["windows","syslog"].
            Dictionary<string, List<string>> enabledLogsPerComputer = new Dictionary<string, List<string>>();

            List<string> computerEnabledLogs;
            string computerGroup;

            foreach (ComputerInfo computer in computers)
            {
                computerEnabledLogs = new List<string>();

                // The group is found by id and then looked up again by its name; the result in
                // m_groupInfo supplies the inherited settings below.
                computerGroup = m_computersMgr.GetGroup(computer.GroupId).Name;
                m_groupInfo = m_computersMgr.GetGroupByName(computerGroup);

                if (computer.WindowsEventsInheritSettings)
                {
                    if (m_groupInfo.WindowsEventsLogs.Count > 0)
                    {
                        computerEnabledLogs.Add("windows");
                    }
                }
                else
                {
                    if (computer.WindowsEventsLogs.Count > 0)
                    {
                        computerEnabledLogs.Add("windows");
                    }
                }

                if (computer.W3CInheritSettings)
                {
                    if (m_groupInfo.W3CFolders.Count > 0)
                    {
                        computerEnabledLogs.Add("text logs");
                    }
                }
                else
                {
                    if (computer.W3CFolders.Count > 0)
                    {
                        computerEnabledLogs.Add("text logs");
                    }
                }

                if (computer.SyslogInheritSettings)
                {
                    if (m_groupInfo.SyslogProcessEvents)
                    {
                        computerEnabledLogs.Add("syslog");
                    }
                }
                else
                {
                    if (computer.SyslogProcessEvents)
                    {
                        computerEnabledLogs.Add("syslog");
                    }
                }

                if (computer.SNMPTrapsInheritSettings)
                {

                    if (m_groupInfo.SNMPTrapsProcessEvents)
                    {
                        computerEnabledLogs.Add("snmp");
                    }
                }
                else
                {
                    if (computer.SNMPTrapsProcessEvents)
                    {
                        computerEnabledLogs.Add("snmp");
                    }
                }

                // Dictionary.Add throws ArgumentException if two computers share a name. A
                // computer with nothing enabled still gets an empty list, so later lookups find
                // its key.
                enabledLogsPerComputer.Add(computer.Name, computerEnabledLogs);
            }

            return enabledLogsPerComputer;
        }

        /// <summary>
        /// Writes the HTML activity report, one row per machine with totals of ScannedMessages per
        /// log kind and the latest TimeStamp, then optionally the message section. Stats entries
        /// for machines outside the computer and SQL server lists are never matched and so are
        /// ignored.
        /// </summary>
        public static void GenerateActivityStatsReport(List<MachineStats> machineStats, string fileName, bool hasOptions)
        {
            // writer wraps tw, which wraps f; writer.Close at the end flushes and closes this
            // whole chain down to the file.
            FileStream f = new FileStream(m_exportFolder + "\\" + fileName + ".html", FileMode.Create);
            TextWriter tw = new StreamWriter(f);
            HtmlTextWriter writer = new HtmlTextWriter(tw);
            // This table stays open through the title and header rows and is closed after the
            // machine loop.
            writer.WriteLine("<html><head>" + Utils.CreateStyle() + "</head><body><table>");
            
            GenerateReportHeader(writer, "Activity Overview for period: " + m_statsPeriod.ToString(FormatUtils.DateFormatShort));
            WriteActivityStatsTableHeader(writer);

            // The counters are reset at the top of each machine pass. computersCount starts at 1,
            // so the first row is odd and not striped.
            int windows = 0, oracle = 0, snmp = 0, sql = 0, syslog = 0, w3c = 0;
            DateTime maxDate = DateTime.MinValue;
            int computersCount = 1;
            bool zeebraStriped = false;
            bool limitData = false;

            Utils.DisplayProgressInfo(5, 3, 50, "Get computers!", "");
            Console.WriteLine("Get all computers!");
            List<ComputerInfo> allComputers = m_computersMgr.GetAllComputers();

            // Has to run before any row is written, because WriteActivityStatsTable indexes
            // m_enabledLogs by machine name.
            m_enabledLogs = GetEnabledLogsForComputers(allComputers);

            List<SQLServerInfo> sqlMachines = GetSQLServerMachines();

            Utils.DisplayProgressInfo(5, 4, 55, "Generating status report!", "");
            Console.WriteLine("Generating status report for all computers!");

            List<string> allMachines = new List<string>();

            // Computer names come first, in GetAllComputers order; SQL servers not already listed
            // are appended after them, and the rows follow this order.
            foreach (ComputerInfo ci in allComputers)
                allMachines.Add(ci.Name);

            if (sqlMachines.Count > 0)
            {
                // The settings are loaded once. Each server's group, found by name, decides
                // through its SqlServerType whether "sql" or "oracle" is added; any other type
                // adds nothing.
                SQLServerAuditSettings settings = SQLServerAuditSettingsMgr.LoadSettings();
                foreach (SQLServerInfo sqlInfo in sqlMachines)
                {
                    m_sqlGroupInfo = settings.LookupGroupByServerName(sqlInfo.Name);

                    if (!allMachines.Contains(sqlInfo.Name))
                        allMachines.Add(sqlInfo.Name);

                    // A server that shares a name with a monitored computer gets its kind appended
                    // to that computer's list. Any other server gets a new, possibly empty, list,
                    // so every name in allMachines has a key. A server listed in two groups takes
                    // this first branch on its second pass.
                    if (m_enabledLogs.ContainsKey(sqlInfo.Name))
                    {
                        if (m_sqlGroupInfo.SqlServerType == SQLServerType.SQLServer)
                            m_enabledLogs[sqlInfo.Name].Add("sql");
                        else if (m_sqlGroupInfo.SqlServerType == SQLServerType.OracleServer)
                            m_enabledLogs[sqlInfo.Name].Add("oracle");
                    }
                    else
                    {
                        List<string> enabledSQLServerLogs = new List<string>();

                        if (m_sqlGroupInfo.SqlServerType == SQLServerType.SQLServer)
                            enabledSQLServerLogs.Add("sql");
                        else if (m_sqlGroupInfo.SqlServerType == SQLServerType.OracleServer)
                            enabledSQLServerLogs.Add("oracle");

                        m_enabledLogs.Add(sqlInfo.Name, enabledSQLServerLogs);
                    }
                }
            }

            // Each machine gets one pass over all of machineStats, so the work grows with machines
            // times stats entries.
            foreach (string machine in allMachines)
            {
                oracle = 0;
                snmp = 0;
                sql = 0;
                syslog = 0;
                w3c = 0;
                windows = 0;
                maxDate = DateTime.MinValue;

                Console.WriteLine("Generate activity report for computer: {0}", machine);

                // Names are compared with ordinal ==, so a difference in case does not match.
                // Example: (srv1,"sql",10), (srv1,"Security",5) and (srv1,"text",3) give sql 10,
                // windows 5 and w3c 3, because any LogName outside the five named cases counts as
                // Windows.
                foreach (MachineStats machineStat in machineStats)
                {
                    if (machineStat.Machine == machine)
                    {
                        switch (machineStat.LogName)
                        {
                            case "oracle":
                                {
                                    oracle += machineStat.ScannedMessages;
                                    break;
                                }
                            case "snmp":
                                {
                                    snmp += machineStat.ScannedMessages;
                                    break;
                                }
                            case "sql":
                                {
                                    sql += machineStat.ScannedMessages;
                                    break;
                                }
                            case "syslog":
                                {
                                    syslog += machineStat.ScannedMessages;
                                    break;
                                }
                            case "text":
                                {
                                    w3c += machineStat.ScannedMessages;
                                    break;
                                }
                            default:
                                {
                                    windows += machineStat.ScannedMessages;
                                    break;
                                }
                        }
                        // maxDate stays DateTime.MinValue when no entry matched; that value later
                        // prints "No Activity" and marks the machine for the "only with issues"
                        // filter.
                        if (machineStat.TimeStamp > maxDate)
                            maxDate = machineStat.TimeStamp;
                    }
                }

                // Evaluation cap: positions 2 and 4 are masked, and the loop exits at position 5
                // before writing, so at most four rows are written, with rows 1 and 3 in full.
                // With a licence, limitData keeps its initial false.
                if (!m_licenceOk)
                {
                    limitData = (computersCount % 2) == 0;
                    if (computersCount == 5)
                        break;
                }
                
                // Rows at even positions get the grey background, e.g. rows 2 and 4.
                zeebraStriped = (computersCount % 2) == 0;

                // With "only with issues", only machines without matching stats are written.
                // computersCount still advances for machines that are skipped, so striping and the
                // evaluation cap count machines examined, not rows written.
                if (hasOptions && m_statsOptions.Contains("only with issues"))
                {
                    Utils.DisplayProgressInfo(5, 4, 60, "Generating status report!", "Get computers with scan issues!");
                    Console.WriteLine("Create a list with computers that have scan issues!");

                    if (maxDate == DateTime.MinValue)
                        WriteActivityStatsTable(writer, zeebraStriped, limitData, maxDate, machine, windows, oracle, snmp, sql, syslog, w3c);
                }
                else
                {
                    WriteActivityStatsTable(writer, zeebraStriped, limitData, maxDate, machine, windows, oracle, snmp, sql, syslog, w3c);
                }
                
                computersCount++;
            }

            // Closes the table opened together with the document head.
            writer.WriteLine("</table>");

            if (!m_licenceOk)
                writer.WriteLine("<span class=\"evaluationWarning\">You are running LANDETRO ESM in evaluation mode. This tool will only output the first five rows of data for every computer. Only two entries will be shown in full.</span>");

            // Optional second section listing the messages for m_statsPeriod. index restarts at 1,
            // so its cap and striping do not depend on the activity rows.
            if (hasOptions && m_statsOptions.Contains("error messages"))
            {
                Utils.DisplayProgressInfo(5, 4, 60, "Generating error messages report!", "Error messages list!");
                Console.WriteLine("Create error messages report!");

                // Messages are written in the order GetMessagesByDate returns them.
                List<Message> messages = m_statsMgr.GetMessagesByDate(m_statsPeriod);

                writer.WriteLine("<br>");
                writer.WriteLine("<table>");
                writer.WriteLine("<div class=\"secondTitle\">Operational History for period: " + m_statsPeriod.ToString(FormatUtils.DateFormatShort) + "</div><hr />");

                WriteMessageStatsTableHeader(writer);

                int index = 1;
                bool zeebraActiviyaStriped = false;
                bool limitActivityData = false;

                foreach (Message message in messages)
                {
                    if (!m_licenceOk)
                    {
                        limitActivityData = (index % 2) == 0;
                        if (index == 5)
                            break;
                    }
                    
                    zeebraActiviyaStriped = (index % 2) == 0;
                    WriteMessageStatsTable(writer, message, zeebraActiviyaStriped, limitActivityData);

                    index++;
                }

                writer.WriteLine("</table>");

                if (!m_licenceOk)
                    writer.WriteLine("<span class=\"evaluationWarning\">You are running LANDETRO ESM in evaluation mode. This tool will only output the first five rows of data for every computer. Only two entries will be shown in full.</span>");
            }

            writer.WriteLine("</body></html>");

            // Nothing is guaranteed to be on disk until this Close flushes the writers.
            writer.Close();
        }

        /// <summary>
        /// Writes one row of eight cells: machine name, six log counts and last activity. A count
        /// is shown only when m_enabledLogs[computer] lists its kind, otherwise "N/A", so a
        /// non-zero count for a disabled kind stays hidden; limitData turns every cell into
        /// "Limited output". A name with no key in m_enabledLogs throws KeyNotFoundException.
        /// </summary>
        public static void WriteActivityStatsTable(HtmlTextWriter writer, bool highlightRow, bool limitData, DateTime maxDate, string computer, int windows, int oracle, int snmp, int sql, int syslog, int w3c)
        {
            writer.WriteLine("<tr>");
            {
                writer.WriteLine(highlightRow ? "<td style=\"background-color:rgb(224,224,224)\">" : "<td>");
                // The machine name is HTML-encoded; the counts and dates are numbers or formatted
                // dates and are written as they are.
                writer.WriteLine(limitData ? "<span class=\"evaluationWarning\">Limited output</span>" : HttpUtility.HtmlEncode(computer));
                writer.WriteLine("</td>");

                writer.WriteLine(highlightRow ? "<td style=\"background-color:rgb(224,224,224)\">" : "<td>");
                writer.WriteLine(limitData ? "<span class=\"evaluationWarning\">Limited output</span>" : m_enabledLogs[computer].Contains("windows") ? windows.ToString() : "N/A");
                writer.WriteLine("</td>");

                writer.WriteLine(highlightRow ? "<td style=\"background-color:rgb(224,224,224)\">" : "<td>");
                // The enabled check uses the tag "text logs" from GetEnabledLogsForComputers,
                // while the count came from stats whose LogName is "text".
                writer.WriteLine(limitData ? "<span class=\"evaluationWarning\">Limited output</span>" : m_enabledLogs[computer].Contains("text logs") ? w3c.ToString() : "N/A");
                writer.WriteLine("</td>");


                writer.WriteLine(highlightRow ? "<td style=\"background-color:rgb(224,224,224)\">" : "<td>");
                writer.WriteLine(limitData ? "<span class=\"evaluationWarning\">Limited output</span>" : m_enabledLogs[computer].Contains("syslog") ? syslog.ToString() : "N/A");
                writer.WriteLine("</td>");

                writer.WriteLine(highlightRow ? "<td style=\"background-color:rgb(224,224,224)\">" : "<td>");
                writer.WriteLine(limitData ? "<span class=\"evaluationWarning\">Limited output</span>" : m_enabledLogs[computer].Contains("snmp") ? snmp.ToString() : "N/A");
                writer.WriteLine("</td>");

                writer.WriteLine(highlightRow ? "<td style=\"background-color:rgb(224,224,224)\">" : "<td>");
                writer.WriteLine(limitData ? "<span class=\"evaluationWarning\">Limited output</span>" : m_enabledLogs[computer].Contains("sql") ? sql.ToString() : "N/A");
                writer.WriteLine("</td>");

                writer.WriteLine("</td>");
                writer.WriteLine(highlightRow ? "<td style=\"background-color:rgb(224,224,224)\">" : "<td>");
                writer.WriteLine(limitData ? "<span class=\"evaluationWarning\">Limited output</span>" : m_enabledLogs[computer].Contains("oracle") ? oracle.ToString() : "N/A");
                writer.WriteLine("</td>");

                writer.WriteLine("</td>");
                writer.WriteLine(highlightRow ? "<td style=\"background-color:rgb(224,224,224)\">" : "<td>");
                // DateTime.MinValue here means no stats matched the machine, so "No Activity"
                // replaces the date; otherwise the time is written in DateFormatExtraLong.
                if (maxDate != DateTime.MinValue)
                    writer.WriteLine(limitData ? "<span class=\"evaluationWarning\">Limited output</span>" : maxDate.ToString(FormatUtils.DateFormatExtraLong));
                else
                    writer.WriteLine(limitData ? "<span class=\"evaluationWarning\">Limited output</span>" : "No Activity");
                writer.WriteLine("</td>");
            }
            writer.WriteLine("</tr>");
        }

        /// <summary>
        /// Writes the given messages as an HTML table in list order, one row each, under a title
        /// with the period. m_statsOptions is not consulted here.
        /// </summary>
        public static void GenerateMessageStatsReport(List<Message> messages, string fileName)
        {
            FileStream f = new FileStream(m_exportFolder + "\\" + fileName + ".html", FileMode.Create);
            TextWriter tw = new StreamWriter(f);
            HtmlTextWriter writer = new HtmlTextWriter(tw);
            writer.WriteLine("<html><head>" + Utils.CreateStyle() + "</head><body><table>");

            GenerateReportHeader(writer, "Operational History for period: " + m_statsPeriod.ToString(FormatUtils.DateFormatShort));

            WriteMessageStatsTableHeader(writer);

            int index = 1;
            bool zeebraStriped = false;
            bool limitData = false;

            // Both progress calls report the same total, messages.Count.
            Utils.DisplayProgressInfo(5, 3, 60, "Total number of messages: " + messages.Count, "");
            Console.WriteLine("Total number of messages: {0}", messages.Count);

            Utils.DisplayProgressInfo(5, 4, 70, "Total number of messages: " + messages.Count, "");
            Console.WriteLine("Write messages!");

            foreach (Message message in messages)
            {
                // Same evaluation cap as the activity rows: messages 1 and 3 in full, 2 and 4
                // masked, and the loop exits before writing the fifth.
                if (!m_licenceOk)
                {
                    limitData = (index % 2) == 0;
                    if (index == 5)
                        break;
                }
                
                zeebraStriped = (index % 2) == 0;
                WriteMessageStatsTable(writer, message, zeebraStriped, limitData);
                index++;
            }

            writer.WriteLine("</table>");

            if (!m_licenceOk)
                writer.WriteLine("<span class=\"evaluationWarning\">You are running LANDETRO ESM in evaluation mode. This tool will only output the first five rows of data for every computer. Only two entries will be shown in full.</span>");

            writer.WriteLine("</body></html>");

            writer.Close();
        }

        /// <summary>
        /// Writes seven cells in the order of WriteMessageStatsTableHeader: time, type, machine,
        /// source, job id, log name and text. Machine, source, job id, log name and text are
        /// HTML-encoded.
        /// </summary>
        public static void WriteMessageStatsTable(HtmlTextWriter writer, Message message, bool highlightRow, bool limitData)
        {
            writer.WriteLine("<tr>");
            {
                writer.WriteLine(highlightRow ? "<td style=\"background-color:rgb(224,224,224)\">" : "<td>");
                // TimeStamp.ToString uses the current culture's default format, unlike the
                // FormatUtils formats in the activity table.
                writer.WriteLine(limitData ? "<span class=\"evaluationWarning\">Limited output</span>" : message.TimeStamp.ToString());
                writer.WriteLine("</td>");

                writer.WriteLine(highlightRow ? "<td style=\"background-color:rgb(224,224,224)\">" : "<td>");
                writer.WriteLine(limitData ? "<span class=\"evaluationWarning\">Limited output</span>" : message.Type.ToString());
                writer.WriteLine("</td>");

                writer.WriteLine(highlightRow ? "<td style=\"background-color:rgb(224,224,224)\">" : "<td>");
                writer.WriteLine(limitData ? "<span class=\"evaluationWarning\">Limited output</span>" : HttpUtility.HtmlEncode(message.Machine.ToString()));
                writer.WriteLine("</td>");
                
                writer.WriteLine(highlightRow ? "<td style=\"background-color:rgb(224,224,224)\">" : "<td>");
                writer.WriteLine(limitData ? "<span class=\"evaluationWarning\">Limited output</span>" : HttpUtility.HtmlEncode(message.Source.ToString()));
                writer.WriteLine("</td>");

                writer.WriteLine(highlightRow ? "<td style=\"background-color:rgb(224,224,224)\">" : "<td>");
                writer.WriteLine(limitData ? "<span class=\"evaluationWarning\">Limited output</span>" : HttpUtility.HtmlEncode(message.JobId.ToString()));
                writer.WriteLine("</td>");

                writer.WriteLine(highlightRow ? "<td style=\"background-color:rgb(224,224,224)\">" : "<td>");
                writer.WriteLine(limitData ? "<span class=\"evaluationWarning\">Limited output</span>" : HttpUtility.HtmlEncode(message.LogName.ToString()));
                writer.WriteLine("</td>");

                writer.WriteLine(highlightRow ? "<td style=\"background-color:rgb(224,224,224)\">" : "<td>");
                writer.WriteLine(limitData ? "<span class=\"evaluationWarning\">Limited output</span>" : HttpUtility.HtmlEncode(message.MessageText.ToString()));
                writer.WriteLine("</td>");
            }
            writer.WriteLine("</tr>");
        }

        /// <summary>
        /// CSV counterpart of GenerateActivityStatsReport with the same machine list, totals and
        /// evaluation cap. It does not read m_enabledLogs, so every count is written as a number
        /// and no "N/A" appears, and it has no striping.
        /// </summary>
        public static void GenerateCSVActivityStatsReport(List<MachineStats> machineStats, string fileName, bool hasOptions)
        {
            FileStream f = new FileStream(m_exportFolder + "\\" + fileName + ".csv", FileMode.Create);
            TextWriter writer = new StreamWriter(f);

            int windows = 0, oracle = 0, snmp = 0, sql = 0, syslog = 0, w3c = 0;
            DateTime maxDate = DateTime.MinValue;
            int computersCount = 1;
            bool limitData = false;

            List<ComputerInfo> allComputers = m_computersMgr.GetAllComputers();
            List<SQLServerInfo> sqlMachines = GetSQLServerMachines();

            List<string> allMachines = new List<string>();

            foreach (ComputerInfo ci in allComputers)
                allMachines.Add(ci.Name);

            // Same merge as the HTML path but without group lookups: SQL servers are appended
            // after the computers, skipping names already present.
            foreach (SQLServerInfo sql_info in sqlMachines)
                if (!allMachines.Contains(sql_info.Name))
                    allMachines.Add(sql_info.Name);

            // The column order must match the row concatenations below: machine, windows, w3c,
            // syslog, snmp, sql, oracle, activity.
            writer.WriteLine("Source,Windows Events,W3C Events,Syslog Messages,SNMP Traps Messages,SQL Server Messages,Oracle Server Messages,Activity");

            foreach (string machine in allMachines)
            {
                oracle = 0;
                snmp = 0;
                sql = 0;
                syslog = 0;
                w3c = 0;
                windows = 0;
                maxDate = DateTime.MinValue;

                Console.WriteLine("Generate activity report for computer: {0}", machine);

                // Same tally as the HTML path: LogName "text" goes to w3c, and any name outside
                // the five cases goes to Windows.
                foreach (MachineStats machineStat in machineStats)
                {
                    if (machineStat.Machine == machine)
                    {
                        switch (machineStat.LogName)
                        {
                            case "oracle":
                                {
                                    oracle += machineStat.ScannedMessages;
                                    break;
                                }
                            case "snmp":
                                {
                                    snmp += machineStat.ScannedMessages;
                                    break;
                                }
                            case "sql":
                                {
                                    sql += machineStat.ScannedMessages;
                                    break;
                                }
                            case "syslog":
                                {
                                    syslog += machineStat.ScannedMessages;
                                    break;
                                }
                            case "text":
                                {
                                    w3c += machineStat.ScannedMessages;
                                    break;
                                }
                            default:
                                {
                                    windows += machineStat.ScannedMessages;
                                    break;
                                }
                        }
                        if (machineStat.TimeStamp > maxDate)
                            maxDate = machineStat.TimeStamp;
                    }
                }

                // When masked, the whole line becomes the single field "Limited output", so that
                // line has one column instead of eight.
                if (!m_licenceOk)
                {
                    limitData = (computersCount % 2) == 0;
                    if (computersCount == 5)
                        break;
                }

                // With "only with issues", only machines without stats are written. Otherwise a
                // machine with stats gets its last TimeStamp in the default format, and one
                // without gets "No Activity". Example: srv1 with 5 Windows entries gives
                // "srv1,5,0,0,0,0,0,<last time>".
                if (hasOptions && m_statsOptions.Contains("only with issues"))
                {
                    Console.WriteLine("Create a list with computers that have scan issues!");

                    if (maxDate == DateTime.MinValue)
                        writer.WriteLine((limitData ? "Limited output" : machine + "," + windows.ToString() + "," + w3c.ToString() + "," + syslog.ToString() + "," + snmp.ToString() + "," + sql.ToString() + "," + oracle.ToString() + ",No Activity"));
                }
                else if (maxDate != DateTime.MinValue)
                    writer.WriteLine((limitData ? "Limited output" : machine + "," + windows.ToString() + "," + w3c.ToString() + "," + syslog.ToString() + "," + snmp.ToString() + "," + sql.ToString() + "," + oracle.ToString() + "," + maxDate.ToString()));
                else
                    writer.WriteLine((limitData ? "Limited output" : machine + "," + windows.ToString() + "," + w3c.ToString() + "," + syslog.ToString() + "," + snmp.ToString() + "," + sql.ToString() + "," + oracle.ToString() + ",No Activity"));

                computersCount++;
            }

            // The notice is written as its own line after the machine rows.
            if (!m_licenceOk)
                writer.WriteLine("You are running LANDETRO ESM in evaluation mode. This tool will only output the first five rows of data for every computer. Only two entries will be shown in full.");

            // The optional message block follows after an empty line with its own header row. Its
            // cap restarts with index at 1.
            if (hasOptions && m_statsOptions.Contains("error messages"))
            {
                int index = 1;
                bool limitActivityData = false;

                Console.WriteLine("Create error messages report!");

                List<Message> messages = m_statsMgr.GetMessagesByDate(m_statsPeriod);
                Console.WriteLine("Total number of messages: {0}", messages.Count);
                Console.WriteLine("Write messages!");

                writer.WriteLine("");
                writer.WriteLine("Date/Time,Machine,Source,JodID,Log file/name,Message");

                foreach (Message message in messages)
                {
                    if (!m_licenceOk)
                    {
                        limitActivityData = (index % 2) == 0;
                        if (index == 5)
                            break;
                    }
                    
                    // Machine, LogName and MessageText go through ConfigurationReport.CsvText,
                    // while time, source and job id are written with ToString. Unlike the HTML
                    // table, there is no Type column.
                    writer.WriteLine((limitActivityData ? "Limited output" : message.TimeStamp.ToString() + "," + ConfigurationReport.CsvText(message.Machine) + "," + message.Source.ToString() + "," + message.JobId.ToString() + "," + ConfigurationReport.CsvText(message.LogName.ToString()) + "," + ConfigurationReport.CsvText(message.MessageText.ToString())));
                    index++;
                }

                if (!m_licenceOk)
                    writer.WriteLine("You are running LANDETRO ESM in evaluation mode. This tool will only output the first five rows of data for every computer. Only two entries will be shown in full.");
            }

            writer.Close();
        }

        /// <summary>
        /// CSV counterpart of GenerateMessageStatsReport: a header line, then one line per message
        /// in list order, under the same evaluation cap. Masked lines are the single field "Limited
        /// output".
        /// </summary>
        public static void GenerateCSVMessageReport(List<Message> messages, string fileName)
        {
            FileStream f = new FileStream(m_exportFolder + "\\" + fileName + ".csv", FileMode.Create);
            TextWriter writer = new StreamWriter(f);

            int index = 1;
            bool limitData = false;

            Utils.DisplayProgressInfo(5, 3, 60, "Total number of messages: " + messages.Count, "");
            Console.WriteLine("Total number of messages: {0}", messages.Count);

            Utils.DisplayProgressInfo(5, 4, 70, "Total number of messages: " + messages.Count, "");
            Console.WriteLine("Write messages!");
            writer.WriteLine("Date/Time,Machine,Source,JodID,Log file/name,Message");

            foreach (Message message in messages)
            {
                if (!m_licenceOk)
                {
                    limitData = (index % 2) == 0;
                    if (index == 5)
                        break;
                }

                writer.WriteLine((limitData ? "Limited output" : message.TimeStamp.ToString() + "," + ConfigurationReport.CsvText(message.Machine) + "," + message.Source.ToString() + "," + message.JobId.ToString() + "," + ConfigurationReport.CsvText(message.LogName.ToString()) + "," + ConfigurationReport.CsvText(message.MessageText.ToString())));
                index++;
            }

            if (!m_licenceOk)
                writer.WriteLine("You are running LANDETRO ESM in evaluation mode. This tool will only output the first five rows of data for every computer. Only two entries will be shown in full.");

            writer.Close();
        }

        /// <summary>
        /// Loads the SQL audit settings and flattens every group's Servers into one list in group
        /// order. A server listed in several groups appears once per group, and the callers check
        /// names with Contains before adding them. With no servers, the list is empty.
        /// </summary>
        public static List<SQLServerInfo> GetSQLServerMachines()
        {
            SQLServerAuditSettings settings = SQLServerAuditSettingsMgr.LoadSettings();
            List<SQLGroupInfo> sqlGroups = settings.Groups;

            List<SQLServerInfo> sqlMachines = new List<SQLServerInfo>();

            foreach (SQLGroupInfo sqlGroup in sqlGroups)
            {
                if (sqlGroup.Servers.Count != 0)
                {
                    foreach (SQLServerInfo sqlServer in sqlGroup.Servers)
                    {
                        sqlMachines.Add(sqlServer);
                    }
                }
            }

            return sqlMachines;
        }

        /// <summary>
        /// The seven header cells must stay in the cell order of WriteMessageStatsTable; the
        /// message column is given half the table width.
        /// </summary>
        public static void WriteMessageStatsTableHeader(HtmlTextWriter writer)
        {
            writer.WriteLine("<thead ><tr>");
            {
                writer.WriteLine("<td >Date/Time</td>");
                writer.WriteLine("<td >Type</td>");
                writer.WriteLine("<td >Machine</td>");
                writer.WriteLine("<td >Source</td>");
                writer.WriteLine("<td >Job ID</td>");
                writer.WriteLine("<td >Log file/name</td>");
                writer.WriteLine("<td width = \"50%\" >Message</td>");
            }
            writer.WriteLine("</tr></thead>");
        }

        /// <summary>
        /// The eight header cells follow the cell order of WriteActivityStatsTable; "Text Logs
        /// Events" holds the w3c count.
        /// </summary>
        public static void WriteActivityStatsTableHeader(HtmlTextWriter writer)
        {
            writer.WriteLine("<thead ><tr>");
            {
                writer.WriteLine("<td >Source</td>");
                writer.WriteLine("<td >Windows Events</td>");
                writer.WriteLine("<td >Text Logs Events</td>");
                writer.WriteLine("<td >Syslog Messages</td>");
                writer.WriteLine("<td >SNMP Traps Messages</td>");
                writer.WriteLine("<td >SQL Server Messages</td>");
                writer.WriteLine("<td >Oracle Server Messages</td>");
                writer.WriteLine("<td >Last Activity</td>");
            }
            writer.WriteLine("</tr></thead>");
        }

        /// <summary>
        /// The title text is written without encoding, followed by a horizontal rule. Both callers
        /// pass fixed text plus a formatted date.
        /// </summary>
        private static void GenerateReportHeader(HtmlTextWriter writer, string text)
        {
            writer.WriteLine("<div class=\"logoAndTitle\">" + text + "</div><hr />");
        }
    }


}
