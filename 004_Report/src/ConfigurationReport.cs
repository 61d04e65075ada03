/*
 * Produces configuration reports of monitored computers and their processing rules, as HTML pages
 * and a CSV file in the export folder. GetRuleFoldersForComputer decides, for each of four log
 * formats, whether a computer uses its own profile list or its group's. GetFoldersForLogFormat
 * then loads those rule folders, keeps only that format's rules and drops folders left empty.
 * GenerateComputersReport lists the computers with links to a per-computer page written by
 * GenerateComputerReport and to the per-folder pages that ExportProfiles writes under RuleSets.
 * Every HTML rule table is built by GenerateTableForRuleFolder, and the Get* helpers turn a rule's
 * filter lines into text shared by the HTML and CSV outputs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Web.UI;
using System.Web.UI.WebControls;
using renrorel.ComputersSettings;
using renrorel.DbStructure;
using renrorel.RulesConfig;
using renrorel;
using Microsoft.Win32;
using System.Data;
using Rule = renrorel.RulesConfig.Rule;
using renrorel.FilteringConfig;
using renrorel.UsersSettings;
using renrorel.ProfilesSettings;
using CommonUtils;


namespace Report
{
    /// <summary>
    /// All state is static, so the class works as one process-wide set of report routines. The
    /// export folder, program folder and licence flag must hold their values before any export
    /// method runs, because every output path and the evaluation limits read them directly.
    /// </summary>
    public class ConfigurationReport
    {
        /// <summary>
        /// Shared manager used to look up computer groups and the full computer list. GetGroup is
        /// called per computer for the group name, the enabled flag and the scan interval.
        /// </summary>
        private static ComputersManager m_computersMgr = new ComputersManager();

        /// <summary>
        /// The order of this array fixes the order of the sections and anchor links in each
        /// per-computer page. The values must equal the strings used in RuleFolder.LogFormat and
        /// Rule.LogFormats, since matching is by exact string equality.
        /// </summary>
        private static string[] LogFormats = new string[] {"windows", "syslog", "text", "snmp"};

        /// <summary>
        /// Root directory for every file written: the CSV, the computers page, the per-computer
        /// pages and the RuleSets tree. Paths below it are built by concatenating with backslashes.
        /// </summary>
        public static string m_exportFolder;
        /// <summary>
        /// Installation folder from which Data\Graphics\logo_reports.png is copied into each
        /// rule-set output folder.
        /// </summary>
        public static string m_programFolder;
        /// <summary>
        /// When false, the HTML tables switch to evaluation output. At most five rows are written
        /// per table, rows at indexes 0, 2 and 4 are masked as "Limited output" so only rows 1 and
        /// 3 appear in full, and a notice is added at the end of the page. The CSV export does not
        /// read this flag.
        /// </summary>
        public static bool m_licenceOk;
        /// <summary>
        /// Lazily filled cache of log table descriptions for the basic and SNMP log types; null
        /// means not yet loaded. GenerateLogsMap and CreateWindowsTableHeader each fill it on first
        /// use, and later calls reuse it for the life of the process.
        /// </summary>
        private static List<LogTableInfo> m_logs = null;
        /// <summary>
        /// Index of m_logs by table Id, built in the same step. A later table overwrites an earlier
        /// one that has the same Id.
        /// </summary>
        private static Dictionary<Guid, LogTableInfo> m_logsMap;

        #region Export rule lists
        /// <summary>
        /// Writes one HTML page per rule folder for each of the four log formats, under
        /// RuleSets\Windows, \Syslog, \Text Logs and \SNMP below the export folder. These subfolder
        /// names are the same labels CreateRuleFolderLink puts into its links.
        /// Directory.CreateDirectory does nothing when a folder already exists, so running the
        /// export again writes over the existing tree.
        /// </summary>
        public static void ExportProfiles()
        {
            string ruleSetsFolder = m_exportFolder + "\\RuleSets";
            Directory.CreateDirectory(ruleSetsFolder);

            string windowsFolder = ruleSetsFolder + "\\Windows";
            Directory.CreateDirectory(windowsFolder);
            // Progress is reported before each format with a rising percentage; the step and
            // percentage arguments are passed as given.
            Utils.DisplayProgressInfo(8, 3, 15, "Export rule sets!", "Exporting \"Windows Event Logs\" rule sets!");
            ExportRuleFolders(windowsFolder, "windows");

            string syslogFolder = ruleSetsFolder + "\\Syslog";
            Directory.CreateDirectory(syslogFolder);
            Utils.DisplayProgressInfo(8, 4, 25, "Export rule sets!", "Exporting \"Syslog\" rule sets!");
            ExportRuleFolders(syslogFolder, "syslog");

            string textFolder = ruleSetsFolder + "\\Text Logs";
            Directory.CreateDirectory(textFolder);
            Utils.DisplayProgressInfo(8, 5, 35, "Export rule sets!", "Exporting \"Text Logs\" rule sets!");
            ExportRuleFolders(textFolder, "text");

            string snmpFolder = ruleSetsFolder + "\\SNMP";
            Directory.CreateDirectory(snmpFolder);
            Utils.DisplayProgressInfo(8, 6, 45, "Export rule sets!", "Exporting \"SNMP Traps Logs\" rule sets!");
            ExportRuleFolders(snmpFolder, "snmp");
        }
        #endregion

        #region Export configuration report to CSV
        /// <summary>
        /// Writes one CSV row per rule of every rule folder that applies to each computer. A
        /// computer with no applicable rules adds no rows, and an empty computer list yields a file
        /// holding only the header. Each row has 16 fields to match the header: 13 fields passed
        /// through CsvText, the archive value that carries two fields, and the threshold state. The
        /// file is created or overwritten as &lt;fileName&gt;.csv in the export folder.
        /// </summary>
        public static void ExportConfigurationReportToCSV(List<ComputerInfo> computers, string fileName)
        {
            FileStream fs = new FileStream(m_exportFolder + "\\" + fileName + ".csv", FileMode.Create);
            TextWriter tw = new StreamWriter(fs);
            // Fills the static log-table cache before any rows are written; the row values
            // themselves come from the rule and its filter.
            GenerateLogsMap();

            tw.WriteLine("Group Name,Computer Name,Status,Rule Folder,Rule Name,Rule Importance,Log File Monitored,Event IDS,Source,Category,User,Type,Advanced,Archive,Send email to,Threshold");

            foreach (ComputerInfo computer in computers)
            {
                string computerGroupName = m_computersMgr.GetGroup(computer.GroupId).Name;
                string status = "";
                // A computer counts as enabled only when both it and its group are enabled, so a
                // disabled group marks all of its computers "No".
                if (computer.Enabled && m_computersMgr.GetGroup(computer.GroupId).Enabled)
                    status = "Yes";
                else status = "No";
                
                List<RuleFolder> ruleSets = new List<RuleFolder>();
                // Rule folders are resolved per log format, so a folder with rules for two formats
                // appears twice, each copy holding only that format's rules.
                ruleSets = GetRuleFoldersForComputer(computer);
                foreach (RuleFolder folder in ruleSets)
                {
                    foreach (Rule rule in folder.Rules)
                    {
                        string importance = rule.Classification.GetDictionaryValue();

                        string logFile = "";
                        // Joins the monitored log names with semicolons; for example, Application
                        // and System give "Application;System", and no names give an empty field.
                        for (int i = 0; i < rule.LogNames.Count; i++)
                        {
                            logFile += rule.LogNames[i];
                            if (i < rule.LogNames.Count - 1)
                                logFile += ";";
                        }
                        
                        // This value fills two CSV fields at once, the Archive flag and the
                        // recipient list, split by the comma already in it. With no action profile
                        // the pair is the fixed "No,Nobody". Otherwise "Yes," or "No," is followed
                        // by the recipients, which CsvText quotes when several names are joined by
                        // commas.
                        string archive ;
                        // check null ActionProfile
                        if (rule.ActionProfile != null)
                          archive = rule.ActionProfile.Archive ? "Yes," : "No,";
                        else
                          archive = "No,Nobody";

                        // Recipients are added only when a profile exists, because
                        // GetEmailUsersAndGroupsList reads the profile's properties directly.
                        if (rule.ActionProfile != null)
                            archive += CsvText(GetEmailUsersAndGroupsList(rule.ActionProfile));
                        // The CSV shows only whether a threshold is on; the HTML tables show the
                        // threshold mode instead.
                        string threshold = rule.ThresholdEnabled ? "Enabled" : "Disabled";

                        // Status, archive and threshold are built from fixed strings, so they skip
                        // CsvText; the comma inside archive is meant to act as a field separator.
                        tw.WriteLine (CsvText(computerGroupName) + "," + 
                            CsvText(computer.Name) + "," + 
                            status + "," + 
                            CsvText(RulesConfig.GetFullFolderName (folder.Id)) + "," + 
                            CsvText(rule.Name) + "," + 
                            CsvText(importance) + "," + 
                            CsvText(logFile) + "," + 
                            CsvText(GetEventIDS(rule.Filter)) + "," + 
                            CsvText(GetSource(rule.Filter))+ "," + 
                            CsvText(GetCategory(rule.Filter)) + "," + 
                            CsvText(GetUser(rule.Filter)) + "," + 
                            CsvText(GetType(rule.Filter)) + "," + 
                            CsvText(CreateFilterExpression(rule.Filter)) + "," + 
                            archive + "," + 
                            threshold);
                    }
                }
            }
            // Closing the StreamWriter flushes buffered text and closes the FileStream beneath it;
            // without this the file can end truncated.
            tw.Close();
        }

        // Generate Computers Report
        public static void WriteComputersTableHeader(HtmlTextWriter writer)
        {
            
            // Five header cells, matching the five cells each computer row fills: group, computer,
            // interval, enabled and rule sets.
            writer.WriteLine("<thead ><tr>");
            writer.WriteLine("<td >Group name</td>");
            writer.WriteLine("<td >Computer name</td>");
            // The interval is printed by TimeSpan.ToString, so 90061 seconds appears as
            // 1.01:01:01.
            writer.WriteLine("<td >Scan interval (D.H:M:S)</td>");
            writer.WriteLine("<td >Enabled</td>");
            writer.WriteLine("<td width = \"70%\" >Rule sets</td>");
            writer.WriteLine("</tr></thead>");
        }

        /// <summary>
        /// Writes &lt;fileName&gt;.html listing each computer with its group, scan interval,
        /// enabled state and links to its rule-set pages. It also writes a
        /// &lt;computer&gt;-Rules.html page for each listed computer through
        /// GenerateComputerReport. Computers are processed in list order; in evaluation mode the
        /// loop stops after five, so later computers get neither a row nor their own page.
        /// </summary>
        public static void GenerateComputersReport(List<ComputerInfo> computers, string fileName)
        {
            FileStream fs = new FileStream (m_exportFolder + "\\" + fileName + ".html", FileMode.Create);
            TextWriter tw = new StreamWriter(fs);
            HtmlTextWriter writer = new HtmlTextWriter(tw);
            writer.WriteLine("<html><head>" + Utils.CreateStyle() + "</head><body><table>");

            GenerateReportHeader(writer, "Monitored computers");
            WriteComputersTableHeader(writer);

            // With no computers, the page gets one placeholder row and is closed here, and no
            // per-computer page is written.
            if (computers.Count == 0)
            {
                writer.WriteLine("<tr><td span class=\"noDataWarning\">No data available</td><td span class=\"noDataWarning\">No data available</td><td span class=\"noDataWarning\">No data available</td><td span class=\"noDataWarning\">No data available</td><td span class=\"noDataWarning\">No data available</td></tr>");
                writer.WriteLine("</table>");
                writer.WriteLine("</body></html>");
                writer.Close();
                return;
            }

            bool evaluation = false;
            for (int i = 0; i < computers.Count; i ++)
            {
                // Evaluation limit: computers at indexes 0, 2 and 4 are masked and those at 1 and
                // 3 are shown in full. At index 5 the loop breaks before doing any work, so at
                // most five computers are processed.
                if (!m_licenceOk)
                {
                    evaluation = i % 2 == 0;
                    if (i == 5)
                        break;
                }
                List<RuleFolder> ruleSets = new List<RuleFolder>();
                ComputerInfo computer = computers[i];
                string computerStatus = string.Empty;
                string ruleSetString;
            
                ruleSets = GetRuleFoldersForComputer(computer);
            
                ComputerGroupInfo computerGroup = m_computersMgr.GetGroup(computer.GroupId);
                // The link target is the page GenerateComputerReport writes for this computer,
                // <Name>-Rules.html, in the same export folder. The name is attribute-encoded in
                // the href and HTML-encoded as the link text.
                string txtComputerNameLink = @"<a href=""" + HtmlAttribute(computer.Name) + "-Rules.html\" target=\"_blank\">" + HtmlText(computer.Name) + "</a>";
                int scanInterval = computerGroup.ScanFrequency;
                // ScanFrequency is taken as seconds; for example, 3600 becomes a TimeSpan printed
                // as 01:00:00.
                TimeSpan scanIntervalTS = TimeSpan.FromSeconds(scanInterval);
                if (computer.Enabled && computerGroup.Enabled)
                   computerStatus = "Yes";
                else computerStatus = "No";
                // Without rule sets, the computer takes a single row whose last cells carry the
                // "No processing rules apply" notice.
                if (ruleSets.Count == 0)
                {
                    writer.WriteLine("<tr><td>" + HtmlText(computerGroup.Name) + "</td><td>" + txtComputerNameLink + "</td><td>" + scanIntervalTS.ToString () + "</td><td>" + computerStatus + "</td><td span class=\"noDataWarning\">No processing rules apply</td><td span class=\"noDataWarning\">No processing rules apply</td></tr>");
                }
                else
                {
                    // The first row holds the four computer cells, each with a rowspan one larger
                    // than the number of rule sets. Each rule set then gets its own row holding
                    // only the fifth cell. For example, three rule sets give rowspan 4: one
                    // computer row plus three rule-set rows.
                    int rows = ruleSets.Count + 1;
                    writer.WriteLine("<tr><td rowspan = \"" + rows + "\">");
                    writer.WriteLine(evaluation ? "<span class=\"evaluationWarning\">Limited output</span>" : HtmlText(computerGroup.Name));
                    writer.WriteLine("</td><td rowspan = \"" + rows + "\">");
                    writer.WriteLine(evaluation ? "<span class=\"evaluationWarning\">Limited output</span>" : txtComputerNameLink);
                    writer.WriteLine("</td>");
                    writer.WriteLine("<td rowspan = \"" + rows + "\">");
                    writer.WriteLine(evaluation ? "<span class=\"evaluationWarning\">Limited output</span>" : scanIntervalTS.ToString());
                    writer.WriteLine("</td>");
                    writer.WriteLine("<td rowspan = \"" + rows + "\">");
                    writer.WriteLine(evaluation ? "<span class=\"evaluationWarning\">Limited output</span>" : computerStatus);
                    writer.WriteLine("</tr>");

                    int ruleSetCount = 1;

                    // Rule-set rows alternate shading by their 1-based position, so the second,
                    // fourth and other even rows get the gray background.
                    bool isEven = false;
                    foreach (RuleFolder set in ruleSets)
                    {
                        isEven = ruleSetCount % 2 == 0;
                        // The name is sanitized before CreateRuleFolderLink runs, because the link
                        // builds the page file name from set.Name and the exported pages are also
                        // written under the sanitized name. The change persists on the folder
                        // object.
                        set.Name = Utils.SanitizeString(set.Name);
                        ruleSetString = CreateRuleFolderLink(set);
                        writer.WriteLine("<tr>");
                        writer.WriteLine(isEven ? "<td style=\"background-color:rgb(224,224,224)\">" : "<td>");
                        writer.WriteLine(evaluation ? "<span class=\"evaluationWarning\">Limited output</span>" : ruleSetString);
                        writer.WriteLine("</td>");
                        writer.WriteLine("</tr>");

                        ruleSetCount++;
                    }
                }

                Utils.DisplayProgressInfo(8, 7, 70, "Generate computer report!", "Generating report for computer: " + computer.Name);
                // The per-computer page is written inside the loop, after the computer's row, so
                // it covers exactly the computers listed in the table.
                GenerateComputerReport(m_exportFolder, computer);
            }

            writer.WriteLine("</table>");

            // The evaluation notice is written after the table is closed, once per page.
            if (!m_licenceOk)
            {
                writer.WriteLine("<span class=\"evaluationWarning\">You are running LANDETRO ESM in evaluation mode. This tool will only output the first five rows of data for every computer. Only two entries will be shown in full.</span>");
            }

            writer.WriteLine("</body></html>");
            writer.Close();
        }

        // Generate Rule folder report
        #region Helper functions
        public static void FilterRules(ref List<RuleFolder> folders, string logFormat)
        {
            // Replaces each folder's Rules list with only the rules whose LogFormats contains
            // logFormat, and tags the folder with that format. The folder objects are changed in
            // place, and folders left without rules stay in the list for FilterEmptyFolders to
            // drop. For example, a folder with rules for windows, syslog, and windows plus snmp,
            // filtered for windows, keeps the first and third rules.
            List<Rule> rules;

            foreach (RuleFolder folder in folders)
            {
                rules = folder.Rules;
                // A new list is assigned before copying, so the loop reads the old list while the
                // folder receives the filtered one.
                folder.Rules = new List<Rule>();
                foreach (Rule rule in rules)
                {
                    if (rule.LogFormats.Contains(logFormat))
                        folder.Rules.Add(rule);
                }

                folder.LogFormat = logFormat;
            }
        } 
        /// <summary>
        /// Returns a new list of the folders that still hold at least one rule, in their original
        /// order; the input list is not changed.
        /// </summary>
        public static List<RuleFolder> FilterEmptyFolders(List<RuleFolder> folders)
        {
            List<RuleFolder> nonEmptyFolders = new List<RuleFolder > ();
            foreach (RuleFolder folder in folders)
            {
                if (folder.Rules.Count > 0)
                    nonEmptyFolders.Add(folder);
            }

            return nonEmptyFolders;
        }

        /// <summary>
        /// Loads the given folder ids together with whatever RulesConfig.CompleteFolderIdsList adds
        /// to them. It then keeps only the rules for logFormat and drops folders left empty. Each
        /// call builds fresh RuleFolder objects, so filtering for one format does not affect
        /// folders loaded for another.
        /// </summary>
        public static List<RuleFolder> GetFoldersForLogFormat (List<Guid> foldersIds, string logFormat)
        {
            List<RuleFolder> folders = new List<RuleFolder>();
            List<Guid> ids = RulesConfig.CompleteFolderIdsList(foldersIds);

            RuleFolder folder;
            foreach (Guid id in ids)
            {
                folder = new RuleFolder();
                folder.Id = id;
                // Only the Id is set before loading; LoadSingleFolder fills the rest of the folder
                // from the rules configuration.
                RulesConfig.LoadSingleFolder(ref folder);
                folders.Add(folder);
            }

            FilterRules(ref folders, logFormat);
            folders = FilterEmptyFolders(folders);

            return folders;
        }

        /// <summary>
        /// Applies the same filtering as GetFoldersForLogFormat, but over every folder returned by
        /// RulesConfig.GetFolderList; used for the per-format export of all rule sets.
        /// </summary>
        public static List<RuleFolder> GetAllFoldersForLogFormat (string logFormat)
        {
            List<RuleFolder> folders = new List<RuleFolder>();
            folders = RulesConfig.GetFolderList();

            // complete remaining props
            for (int i = 0; i < folders.Count; i++)
            {
                RuleFolder folder = folders[i];
                RulesConfig.LoadSingleFolder(ref folder);
            }
            FilterRules(ref folders, logFormat);
            folders = FilterEmptyFolders(folders);

            return folders;
        }
        #endregion 
        /// <summary>
        /// For each of the four log formats, picks which profile list applies: the group's when the
        /// computer inherits that format's settings, otherwise the computer's own. When the chosen
        /// side archives all events for that format, the list stays empty and the format adds no
        /// folders. The same Profiles list feeds every format, and GetFoldersForLogFormat then
        /// keeps only that format's rules. For example, a computer that inherits Windows settings
        /// from a group archiving all Windows events, and has its own Syslog settings, gets no
        /// windows folders and gets syslog folders from its own Profiles.
        /// </summary>
        private static List<RuleFolder> GetRuleFoldersForComputer(ComputerInfo computer)
        {
            List<RuleFolder> folders = new List<RuleFolder>();
            List<Guid> foldersIds = new List<Guid>();
            ComputerGroupInfo computerGroup = m_computersMgr.GetGroup(computer.GroupId);

            // Windows
            if (computer.WindowsEventsInheritSettings)
            {
                if (!computerGroup.WindowsArchiveAllEvents)
                {
                    foldersIds = computerGroup.Profiles;
                }
            }
            else
            {
                if (!computer.WindowsArchiveAllEvents)
                    foldersIds = computer.Profiles;
            }
            folders.AddRange(GetFoldersForLogFormat(foldersIds, "windows"));

            // SNMP
            foldersIds = new List<Guid>();
            if (computer.SNMPTrapsInheritSettings)
            {
                if (!computerGroup.SNMPTrapsArchiveAll)
                    foldersIds = computerGroup.Profiles;
            }
            else
            {
                if (!computer.SNMPTrapsArchiveAll) 
                    foldersIds = computer.Profiles;
            }
            folders.AddRange(GetFoldersForLogFormat(foldersIds, "snmp"));

            // Syslog
            foldersIds = new List<Guid>();
            if (computer.SyslogInheritSettings)
            {
                if (!computerGroup.SyslogArchiveAll)
                    foldersIds = computerGroup.Profiles;
            }

            else
            {
                if (!computer.SyslogArchiveAll)
                 foldersIds = computer.Profiles;
            }
            folders.AddRange(GetFoldersForLogFormat(foldersIds, "syslog"));

            // text logs
            foldersIds = new List<Guid>();
            if (computer.W3CInheritSettings)
            {
                if (!computerGroup.W3cArchiveAll)
                    foldersIds = computerGroup.Profiles;
            }
            else
            {
                if (!computer.W3cArchiveAll)
                    foldersIds = computer.Profiles;
            }
            folders.AddRange(GetFoldersForLogFormat(foldersIds, "text"));

            return folders;
        }

        /// <summary>
        /// Writes anchor links to every log-format section except the current one, letting a reader
        /// jump between the sections that GenerateTableHeader names.
        /// </summary>
        private static void GenerateLinkMenu (HtmlTextWriter writer, string text)
        {
            writer.WriteLine("<p>");
            foreach (string item in LogFormats)
            {
                if (item != text)
                {
                    writer.WriteLine("<a href=\"" + "#" + item + "\">" + item + "</a> ");
                }
            }
            writer.WriteLine("</p><hr />");
        }

        private static void GenerateTableHeader(HtmlTextWriter writer, string text)
        {
            // The anchor name equals the log-format string, which is what the "#format" links from
            // GenerateLinkMenu point to.
            writer.WriteLine("<h1 class=\"tableTitle\"><a name=\"" + text + "\">" + text + "</a></h1>");
        }

        private static void GenerateReportHeader(HtmlTextWriter writer, string text)
        {
            // The title is HTML-encoded, so folder and computer names containing markup characters
            // print literally.
            writer.WriteLine("<div class=\"logoAndTitle\">" + HtmlText(text) + "</div><hr />");
        }

        /// <summary>
        /// Writes &lt;folder&gt;\&lt;computer name&gt;-Rules.html with one section per log format,
        /// in LogFormats order. Each section shows that format's rule folders as full 12-column
        /// tables, or a single placeholder row when the computer has none for that format.
        /// </summary>
        public static void GenerateComputerReport(string folder, ComputerInfo computer)
        {
            Console.WriteLine("Generating report for computer " + computer.Name);
            List<RuleFolder> ruleSets = GetRuleFoldersForComputer(computer);
            // Sorting by LogFormat and then reversing gives descending format order. Sections are
            // still written in LogFormats order, since each is selected with FindAll, which keeps
            // the sorted order within a format.
            ruleSets.Sort(delegate(RuleFolder f1, RuleFolder f2) { return f1.LogFormat.CompareTo(f2.LogFormat); });
            ruleSets.Reverse();

            // The file name uses computer.Name as is and must match the link written in
            // GenerateComputersReport.
            FileStream fs = new FileStream(folder + "\\" + computer.Name + "-Rules.html", FileMode.Create);
            TextWriter tw = new StreamWriter(fs);
            HtmlTextWriter writer = new HtmlTextWriter(tw);
            writer.WriteLine("<html><head>" + Utils.CreateStyle() + "</head><body>");

            GenerateReportHeader(writer, "Rule sets for computer '" + computer.Name + "'");

            foreach (string logFormat in LogFormats)
            {
                GenerateTableHeader(writer, logFormat);
                GenerateLinkMenu(writer, logFormat);

                List<RuleFolder> formatFolders = ruleSets.FindAll(delegate(RuleFolder f) { return f.LogFormat == logFormat; });

                // The placeholder row reuses the full table header and fills all 12 columns.
                if (formatFolders.Count == 0)
                {
                    writer.WriteLine("<table>");
                    CreateWindowsTableHeader(writer);
                    writer.WriteLine("<tr><td span class=\"noDataWarning\">No processing rules apply</td><td span class=\"noDataWarning\">No processing rules apply</td><td span class=\"noDataWarning\">No processing rules apply</td><td span class=\"noDataWarning\">No processing rules apply</td><td span class=\"noDataWarning\">No processing rules apply</td><td span class=\"noDataWarning\">No processing rules apply</td><td span class=\"noDataWarning\">No processing rules apply</td><td span class=\"noDataWarning\">No processing rules apply</td><td span class=\"noDataWarning\">No processing rules apply</td><td span class=\"noDataWarning\">No processing rules apply</td><td span class=\"noDataWarning\">No processing rules apply</td><td span class=\"noDataWarning\">No processing rules apply</td></tr>");
                    writer.WriteLine("</table>");
                    continue;
                }

                foreach (RuleFolder ruleFolder in formatFolders)
                {
                    // Passing true adds the folder's full name above each table, since one section
                    // can hold several folders.
                    GenerateTableForRuleFolder(ruleFolder, writer, true);
                    writer.WriteBreak();
                }
            }

            if (!m_licenceOk)
            {
                writer.WriteLine("<span class=\"evaluationWarning\">You are running LANDETRO ESM in evaluation mode. This tool will only output the first five rows of data for every computer. Only two entries will be shown in full.</span>");
            }

            writer.WriteLine("</body></html>");
            writer.Close();
        }

        /// <summary>
        /// Exports every rule folder that has rules for logFormat, each into a subdirectory named
        /// by the folder's full name below the given folder, and dispatches to the writer for that
        /// format. A format that matches no case still gets its directories created, but no page is
        /// written.
        /// </summary>
        public static void ExportRuleFolders(string folder, string logFormat)
        {
            List<RuleFolder> folders = GetAllFoldersForLogFormat(logFormat);
            string ruleSetFolder;
            foreach (RuleFolder ruleFolder in folders)
            {
                ruleFolder.Name = Utils.SanitizeString(ruleFolder.Name);
                // GetFullFolderName is looked up by Id, so the directory path does not depend on
                // the sanitized Name set just above. The page written inside the directory is
                // named from that sanitized Name.
                ruleSetFolder = folder + "\\" + RulesConfig.GetFullFolderName(ruleFolder.Id);
                Directory.CreateDirectory(ruleSetFolder);
                Console.WriteLine("Generating report for rule folder " + ruleFolder.Name);
                switch (logFormat)
                {
                    case "windows":
                        WindowsFolderToHtml(ruleSetFolder, ruleFolder);
                        break;
                    case "text":
                        W3CFolderToHtml(ruleSetFolder, ruleFolder);
                        break;
                    case "syslog":
                        SyslogFolderToHtml(ruleSetFolder, ruleFolder);
                        break;
                    case "snmp":
                        SNMPFolderToHtml(ruleSetFolder, ruleFolder);
                        break;
                    default:
                        break;
                }
            }
        }
        #endregion

        #region Generate htmls
        #region Create header structure for Windows Logs

        /// <summary>
        /// Writes the two-row header of the 12-column rule table used for every log format: three
        /// columns that span both rows, then six condition columns and three action columns. On
        /// first use it also fills the log-table cache, in the same way as GenerateLogsMap.
        /// </summary>
        private static void CreateWindowsTableHeader(HtmlTextWriter writer)
        {
            if (m_logs == null)
            {
                m_logs = DbStructureInfo.GetLogTablesInfo(LogType.LogTypeBasic);
                m_logs.AddRange(DbStructureInfo.GetLogTablesInfo(LogType.LogTypeSnmp));
                m_logsMap = new Dictionary<Guid, LogTableInfo>();
                foreach (LogTableInfo table in m_logs)
                    m_logsMap[table.Id] = table;
            }


            writer.WriteLine("<thead><tr>");
            writer.WriteLine("<td rowspan=\"2\" class=\"ruleName\" >Rule name</td>");
            writer.WriteLine("<td rowspan=\"2\" class=\"importance\" >Importance</td>");
            writer.WriteLine("<td rowspan=\"2\" class=\"logfiles\">Logfile monitored</td>");
            // The colspans 6 and 3 must equal the number of condition and action cells in the
            // second header row and in each rule row written by GenerateTableForRuleFolder.
            writer.WriteLine("<td colspan=\"6\" class=\"conditions\">Conditions</td>");
            writer.WriteLine("<td colspan=\"3\" class=\"actions\">Actions</td>");
            writer.WriteLine("</tr>");
            writer.WriteLine("<tr>");
            writer.WriteLine("<td >Event ID's</td>");
            writer.WriteLine("<td >Source</td>");
            writer.WriteLine("<td >Category</td>");
            writer.WriteLine("<td >User</td>");
            writer.WriteLine("<td >Type</td>");
            writer.WriteLine("<td >Advanced</td>");
            writer.WriteLine("<td >Archive</td>");
            writer.WriteLine("<td >Send email to</td>");
            writer.WriteLine("<td >Threshold</td>");
            writer.WriteLine("</tr></thead>");
        }
        #endregion

        /// <summary>
        /// Writes a standalone page, &lt;sanitized name&gt;.html, for a Windows rule folder into
        /// the given directory, titled with the folder's full name. The four *FolderToHtml writers
        /// follow the same sequence and differ only in the title wording.
        /// </summary>
        public static void WindowsFolderToHtml(string folder, RuleFolder ruleFolder)
        {
            Console.WriteLine("Generating report for ruleset " + ruleFolder.Name);
            // The logo is copied only when missing, because File.Copy without the overwrite flag
            // throws if the target already exists.
            if (!File.Exists(folder + "\\logo_reports.png"))
            {
                File.Copy(m_programFolder + "\\Data\\Graphics\\logo_reports.png", folder + "\\logo_reports.png");
            }

            ruleFolder.Name = Utils.SanitizeString(ruleFolder.Name);
            FileStream fs = new FileStream(folder + "\\" + ruleFolder.Name + ".html", FileMode.Create);
            TextWriter tw = new StreamWriter(fs);
            HtmlTextWriter writer = new HtmlTextWriter(tw);
            writer.WriteLine("<html><head>" + Utils.CreateStyle() + "</head><body>");

            GenerateReportHeader(writer, "Rules in rule folder '" + RulesConfig.GetFullFolderName(ruleFolder.Id) + "'");

            // Passing false skips the name line above the table, since the page title already
            // names the folder.
            GenerateTableForRuleFolder(ruleFolder, writer, false);

            if (!m_licenceOk)
            {
                writer.WriteLine("<span class=\"evaluationWarning\">You are running LANDETRO ESM in evaluation mode. This tool will only output the first five rows of data for every computer. Only two entries will be shown in full.</span>");
            }
            writer.WriteLine("</body></html>");
            writer.Close();
        }

        /// <summary>
        /// Same page layout as WindowsFolderToHtml, for a text-log rule folder; the title calls it
        /// a rule set.
        /// </summary>
        public static void W3CFolderToHtml(string folder, RuleFolder ruleFolder)
        {
            Console.WriteLine("Generating report for ruleset " + ruleFolder.Name);
            if (!File.Exists(folder + "\\logo_reports.png"))
            {
                File.Copy(m_programFolder + "\\Data\\Graphics\\logo_reports.png", folder + "\\logo_reports.png");
            }

            ruleFolder.Name = Utils.SanitizeString(ruleFolder.Name);
            FileStream fs = new FileStream(folder + "\\" + ruleFolder.Name + ".html", FileMode.Create);
            TextWriter tw = new StreamWriter(fs);
            HtmlTextWriter writer = new HtmlTextWriter(tw);
            writer.WriteLine("<html><head>" + Utils.CreateStyle() + "</head><body>");

            GenerateReportHeader(writer, "Rules in rule set '" + RulesConfig.GetFullFolderName(ruleFolder.Id) + "'");

            GenerateTableForRuleFolder(ruleFolder, writer, false);

            if (!m_licenceOk)
            {
                writer.WriteLine("<span class=\"evaluationWarning\">You are running LANDETRO ESM in evaluation mode. This tool will only output the first five rows of data for every computer. Only two entries will be shown in full.</span>");
            }
            writer.WriteLine("</body></html>");
            writer.Close();
        }

        /// <summary>
        /// Same page layout as WindowsFolderToHtml, for a syslog rule folder; the title calls it a
        /// rule set.
        /// </summary>
        public static void SyslogFolderToHtml(string folder, RuleFolder ruleFolder)
        {
            Console.WriteLine("Generating report for ruleset " + ruleFolder.Name);
            if (!File.Exists(folder + "\\logo_reports.png"))
            {
                File.Copy(m_programFolder + "\\Data\\Graphics\\logo_reports.png", folder + "\\logo_reports.png");
            }

            ruleFolder.Name = Utils.SanitizeString(ruleFolder.Name);
            FileStream fs = new FileStream(folder + "\\" + ruleFolder.Name + ".html", FileMode.Create);
            TextWriter tw = new StreamWriter(fs);
            HtmlTextWriter writer = new HtmlTextWriter(tw);
            writer.WriteLine("<html><head>" + Utils.CreateStyle() + "</head><body>");

            GenerateReportHeader(writer, "Rules in rule set '" + RulesConfig.GetFullFolderName(ruleFolder.Id) + "'");

            GenerateTableForRuleFolder(ruleFolder, writer, false);

            if (!m_licenceOk)
            {
                writer.WriteLine("<span class=\"evaluationWarning\">You are running LANDETRO ESM in evaluation mode. This tool will only output the first five rows of data for every computer. Only two entries will be shown in full.</span>");
            }
            writer.WriteLine("</body></html>");
            writer.Close();
        }

        /// <summary>
        /// Same page layout as WindowsFolderToHtml, for an SNMP rule folder; the title calls it a
        /// rule set.
        /// </summary>
        public static void SNMPFolderToHtml (string folder, RuleFolder ruleFolder)
        {
            Console.WriteLine("Generating report for ruleset " + ruleFolder.Name);
            if (!File.Exists(folder + "\\logo_reports.png"))
            {
               File.Copy(m_programFolder + "\\Data\\Graphics\\logo_reports.png", folder + "\\logo_reports.png");
            }

            ruleFolder.Name = Utils.SanitizeString(ruleFolder.Name);
            FileStream fs = new FileStream(folder + "\\" + ruleFolder.Name + ".html", FileMode.Create);
            TextWriter tw = new StreamWriter(fs);
            HtmlTextWriter writer = new HtmlTextWriter(tw);
            writer.WriteLine("<html><head>" + Utils.CreateStyle() + "</head><body>");

            GenerateReportHeader(writer, "Rules in rule set '" + RulesConfig.GetFullFolderName(ruleFolder.Id) + "'");

            GenerateTableForRuleFolder(ruleFolder, writer, false);

            if (!m_licenceOk)
            {
                writer.WriteLine("<span class=\"evaluationWarning\">You are running LANDETRO ESM in evaluation mode. This tool will only output the first five rows of data for every computer. Only two entries will be shown in full.</span>");
            }

            writer.WriteLine("</body></html>");
            writer.Close();
        }

        /// <summary>
        /// Writes one table for the folder's rules, one row per rule, with 12 cells in the header's
        /// order. When writeProfileName is set, a heading with the folder's full name comes before
        /// the table. In evaluation mode at most five rules are written. Rules at indexes 0, 2 and
        /// 4 show "Limited output" in every cell, except the archive and email cells of rules
        /// without an action profile, which print fixed text.
        /// </summary>
        private static void GenerateTableForRuleFolder(RuleFolder ruleFolder, HtmlTextWriter writer, bool writeProfileName)
        {
            if (writeProfileName)
            {
                writer.WriteLine("<div class=\"profileName\">Rules in rule folder '" + HtmlText(RulesConfig.GetFullFolderName(ruleFolder.Id)) + "'</div>");
                writer.WriteBreak();
            }
            writer.WriteLine("<table>");

            CreateWindowsTableHeader(writer);
            ResStrings resStr = new ResStrings();
            resStr.SetModule("renrorel");
            int rowCount = 1;
            bool isEven = false;
            bool evaluation = false;
            for (int i = 0; i < ruleFolder.Rules.Count; i++)
            {
                if (!m_licenceOk)
                {
                    evaluation = i % 2 == 0;
                    if (i == 5)
                        break;
                }

                // rowCount starts at 1 and rises with i, so the first rule row is white and the
                // second is gray.
                isEven = (rowCount % 2) == 0;
                Rule rule = ruleFolder.Rules[i];
                string gray = "<td style=\"background-color:rgb(224,224,224)\">";

                #region rule name
                writer.WriteLine(isEven ? "<tr><td class=\"ruleName\" style=\"background-color:rgb(224,224,224)\">" : "<tr><td class=\"ruleName\">");
                writer.WriteLine(evaluation ? "<span class=\"evaluationWarning\">Limited output</span>" : HtmlText(rule.Name));
                writer.WriteLine("</td>");
                #endregion
                #region importance
                writer.WriteLine(isEven ? gray : "<td>");
                writer.WriteLine(evaluation ? "<span class=\"evaluationWarning\">Limited output</span>" : HtmlText(rule.Classification.GetDictionaryValue()));
                string logfile = "";
                // Builds the semicolon-joined log names here; they are written in the next cell.
                for (int k = 0; k < rule.LogNames.Count; k++)
                {
                    logfile += rule.LogNames[k];
                    if (k < rule.LogNames.Count - 1)
                        logfile += ";";
                }
                #endregion

                writer.WriteLine("</td>");
                #region conditions
                #region log file
                writer.WriteLine(isEven ? gray : "<td>");
                writer.WriteLine(evaluation ? "<span class=\"evaluationWarning\">Limited output</span>" : HtmlText(logfile));
                #endregion
                writer.WriteLine("</td>");
                writer.WriteLine(isEven ? gray : "<td>");
                writer.WriteLine(evaluation ? "<span class=\"evaluationWarning\">Limited output</span>" : HtmlText(GetEventIDS (rule.Filter)));
                writer.WriteLine("</td>");
                writer.WriteLine(isEven ? gray : "<td>");
                writer.WriteLine(evaluation ? "<span class=\"evaluationWarning\">Limited output</span>" : HtmlText(GetSource(rule.Filter)));
                writer.WriteLine("</td>");
                writer.WriteLine(isEven ? gray : "<td>");
                writer.WriteLine(evaluation ? "<span class=\"evaluationWarning\">Limited output</span>" : HtmlText(GetCategory(rule.Filter)));
                writer.WriteLine("</td>");
                writer.WriteLine(isEven ? gray : "<td>");
                writer.WriteLine(evaluation ? "<span class=\"evaluationWarning\">Limited output</span>" : HtmlText(GetUser(rule.Filter)));
                writer.WriteLine("</td>");
                writer.WriteLine(isEven ? gray : "<td>");
                writer.WriteLine(evaluation ? "<span class=\"evaluationWarning\">Limited output</span>" : GetType(rule.Filter));    
                writer.WriteLine("</td>");
                #region advanced
                writer.WriteLine(isEven ? gray : "<td>");
                writer.WriteLine(evaluation ? "<span class=\"evaluationWarning\">Limited output</span>" : HtmlText(CreateFilterExpression(rule.Filter)));
                #endregion
                #endregion
                #region actions
                // check null ActionProfile
                if (rule.ActionProfile != null)
                {
                    // Each branch first closes the Advanced cell left open above, then writes the
                    // Archive cell and opens the email cell, which the shared closing tag after
                    // the branch ends.
                    writer.WriteLine("</td>");
                    writer.WriteLine(isEven ? gray : "<td>");
                    // Evaluation masking is checked first; otherwise the Archive flag prints "Yes"
                    // or "No".
                    writer.WriteLine(evaluation ? "<span class=\"evaluationWarning\">Limited output</span>" : rule.ActionProfile.Archive ? "Yes" : "No");
                    writer.WriteLine("</td>");
                    writer.WriteLine(isEven ? gray : "<td>");
                    writer.WriteLine(evaluation ? "<span class=\"evaluationWarning\">Limited output</span>" : HtmlText(GetEmailUsersAndGroupsList(rule.ActionProfile)));
                }
                else
                {
                    // Without an action profile the rule shows "No" and "Nobody", the same
                    // defaults the CSV writes as "No,Nobody".
                    writer.WriteLine("</td>");
                    writer.WriteLine(isEven ? gray : "<td>");
                    writer.WriteLine("No");
                    writer.WriteLine("</td>");
                    writer.WriteLine(isEven ? gray : "<td>");
                    writer.WriteLine("Nobody");
                }
                writer.WriteLine("</td>");
                writer.WriteLine(isEven ? gray : "<td>");
                // When the threshold is on, the cell shows the label from GetThresholdMode; when
                // off, it shows "Disabled".
                writer.WriteLine(evaluation ? "<span class=\"evaluationWarning\">Limited output</span>" : rule.ThresholdEnabled ? GetThresholdMode(rule) : "Disabled");
                writer.WriteLine("</td></tr>");
                #endregion

                rowCount++;
            }
            writer.WriteLine("</table>");
        }


        #endregion

        #region Generate helpers
        /// <summary>
        /// Maps the threshold mode to a label: per occurrence gives "Mode 1", per span gives "Mode
        /// 2", and any other value gives an empty string.
        /// </summary>
        public static string GetThresholdMode (Rule rule)
        {
            string mode = "";
            if (rule.ThresholdMode == RuleThresholdMode.ThresholdPerOccurence)
                mode = "Mode 1";
            if (rule.ThresholdMode == RuleThresholdMode.ThresholdPerSpan)
                mode = "Mode 2";

            return mode;
        }
        /// <summary>
        /// Returns the computers whose GroupId equals the group's Id, in the order GetAllComputers
        /// returns them; a group with no computers gives an empty list.
        /// </summary>
        public static List<ComputerInfo> GetComputersInGroup(ComputerGroupInfo group)
        {
            List<ComputerInfo> allComputers, returnComputers = new List<ComputerInfo>();

            allComputers = m_computersMgr.GetAllComputers();
            foreach (ComputerInfo info in allComputers)
            {
                if (info.GroupId == group.Id)
                {
                    returnComputers.Add(info);
                }
            }

            return returnComputers;
        }

        /// <summary>
        /// Loads the log-table list once, basic tables first and SNMP tables after, and indexes it
        /// by Id; later calls return at once. It shares the null test with
        /// CreateWindowsTableHeader, so whichever runs first builds the cache.
        /// </summary>
        public static void GenerateLogsMap()
        {
            if (m_logs == null)
            {
                m_logs = DbStructureInfo.GetLogTablesInfo(LogType.LogTypeBasic);
                m_logs.AddRange(DbStructureInfo.GetLogTablesInfo(LogType.LogTypeSnmp));
                m_logsMap = new Dictionary<Guid, LogTableInfo>();
                foreach (LogTableInfo table in m_logs)
                    m_logsMap[table.Id] = table;
            }
        }

        //Gets all user and user groups for email notifications
        public static string GetEmailUsersAndGroupsList(ActionProfile actProfile)
        {
            // When email notification is off, the result is "Nobody". When it is on, group names
            // come first and user names after, joined by commas without spaces; for example, group
            // Admins and user Ann give "Admins,Ann". Ids that match no group or user, and users
            // without a name, are skipped, so an enabled profile with nothing resolved gives an
            // empty string.
            if (actProfile.SendEmailNotification)
            {
                List<string> emailRecipients;
                UsersManager usrMgr = new UsersManager();
                emailRecipients = new List<string>();

                foreach (Guid id in actProfile.EmailNotificationGroups)
                {
                    Group grp = usrMgr.GetGroupById(id);

                    if (grp != null)
                        emailRecipients.Add(grp.Name);
                }

                foreach (Guid id in actProfile.EmailNotificationUsers)
                {
                    User usr = usrMgr.GetUserById(id);
                    if (usr != null && usr.Name != null)
                        emailRecipients.Add(usr.Name);
                }
                string listOfEmailRecipients = "";
                for (int j = 0; j < emailRecipients.Count; j++)
                {
                    listOfEmailRecipients += emailRecipients[j];
                    if (j < emailRecipients.Count - 1)
                        listOfEmailRecipients += ",";
                }
                return listOfEmailRecipients;
            }
            else
                return "Nobody";
        }

        /// <summary>
        /// Gets the filter expression line
        /// </summary>
        /// <param name="filter">the Filter</param>
        /// <returns>string</returns>
        public static string CreateFilterExpression(Filter filter)
        {
            // Joins the display text of every filter line, each prefixed with a space, so a
            // non-empty result starts with a space and an empty filter gives "". Only the last
            // line is rendered with GetDisplayValue(true); the others use false.
            string text = "";

            for (int i = 0; i < filter.Lines.Count; i++)
            {
                FilterLine line = (FilterLine)filter.Lines[i];
                if (i + 1 == filter.Lines.Count)
                    text = text + " " + line.GetDisplayValue(true);
                else
                    text = text + " " + line.GetDisplayValue(false);
            }

            return text;
        }

        /// <summary>
        /// Gets Event IDs for the Filter line
        /// </summary>
        /// <param name="filter">the Filter</param>
        /// <returns>string</returns>
        public static string GetEventIDS(Filter filter)
        {
            // Builds the event-ID text from filter lines whose field name is "event ID" in any
            // letter case. Equal adds the value and ";", Less adds the value minus 1 and ";", and
            // Greater adds the value plus 1 and "-". For example, "> 100" followed by "< 200"
            // gives "101-199;", and dropping the last character leaves "101-199". int.Parse throws
            // FormatException when a Less or Greater value is not an integer.
            string text = "";
            int count = 0;

            for (int i = 0; i < filter.Lines.Count; i++)
            {
                // The counter counts every filter line, not only event-ID lines, and a newline is
                // added after each tenth line.
                count++;
                FilterLine line = (FilterLine)filter.Lines[i];
                if (string.Compare("event ID", line.FieldName, true) == 0)
                {
                    if (line.FieldOperator == FieldOperator.Equal)
                        text = text + line.StringValue + ";";

                    if (line.FieldOperator == FieldOperator.Less)
                        text = text + (int.Parse(line.StringValue) - 1).ToString() + ";";

                    if (line.FieldOperator == FieldOperator.Greater)
                        text = text + (int.Parse(line.StringValue) + 1).ToString() + "-";
                }
                if (count == 10)
                {
                    text += "\n";
                    count = 0;
                }
            }

            // Drops the last character, which is the separator after the final entry when the last
            // line matched. With no matching lines the result is "All".
            if (text.Length > 0)
            {
                text = text.Remove(text.Length - 1);
                return text;
            }

            return "All";
        }

        /// <summary>
        /// Gets Sources for the Filter line
        /// </summary>
        /// <param name="filter">the Filter</param>
        /// <returns>string</returns>
        public static string GetSource(Filter filter)
        {
            // Collects the values of lines named "source" in any letter case, each followed by
            // ";", and adds a newline after every fourth filter line. The last character is then
            // dropped, and the result is "All" when no source line exists.
            string text = "";
            int count = 0;

            for (int i = 0; i < filter.Lines.Count; i++)
            {
                count++;
                FilterLine line = (FilterLine)filter.Lines[i];
                if (string.Compare("source", line.FieldName, true) == 0)
                    text = text + line.StringValue + ";";

                if (count == 4)
                {
                    text += "\n";
                    count = 0;
                }
            }

            if (text.Length > 0)
            {
                text = text.Remove(text.Length - 1);
                return text;
            }

            return "All";
        }

        /// <summary>
        /// Gets User for the Filter line
        /// </summary>
        /// <param name="filter">the Filter</param>
        /// <returns>string</returns>
        public static string GetUser(Filter filter)
        {
            // Collects "username" values, matched in any letter case, separated by semicolons; the
            // result is "All" when there are none.
            string text = "";

            for (int i = 0; i < filter.Lines.Count; i++)
            {
                FilterLine line = (FilterLine)filter.Lines[i];
                if (string.Compare("username", line.FieldName, true) == 0)
                    text = text + line.StringValue + ";";
            }

            if (text.Length > 0)
            {
                text = text.Remove(text.Length - 1);
                return text;
            }

            return "All";
        }

        /// <summary>
        /// Gets Type for the Filter line
        /// </summary>
        /// <param name="filter">the Filter</param>
        /// <returns>string</returns>
        public static string GetType(Filter filter)
        {
            // Collects the display text of each "type" line, as returned by
            // FieldValuesInfo.GetDisplayValue, separated by commas, and removes the trailing
            // comma. The result is "All" when no type line exists.
            string text;
            ResStrings resStr = new ResStrings();
            resStr.SetModule("renrorel");
            text = "";

            for (int i = 0; i < filter.Lines.Count; i++)
            {
                FilterLine line = (FilterLine)filter.Lines[i];
                if (string.Compare("type", line.FieldName, true) == 0)
                {
                    text = text + FieldValuesInfo.GetDisplayValue("type", line.StringValue)+",";
                }
            }

            if (text.Length > 0)
            {
                text = text.Remove(text.Length - 1);
                return text;
            }

            return "All";
        }

        /// <summary>
        /// Gets Category for the Filter line
        /// </summary>
        /// <param name="filter">the Filter</param>
        /// <returns>string</returns>
        public static string GetCategory(Filter filter)
        {
            // Collects "category" values, matched in any letter case, separated by semicolons; the
            // result is "All" when there are none.
            string text = "";

            for (int i = 0; i < filter.Lines.Count; i++)
            {
                FilterLine line = (FilterLine)filter.Lines[i];
                if (string.Compare("category", line.FieldName, true) == 0)
                    text = text + line.StringValue + ";";
            }

            if (text.Length > 0)
            {
                text = text.Remove(text.Length - 1);
                return text;
            }

            return "All";
        }

        /// <summary>
        /// Builds the link to a rule folder's exported page, relative to the export folder:
        /// RuleSets\&lt;format label&gt;\&lt;full name with "/" turned into
        /// "-"&gt;\&lt;Name&gt;.html. For example, full name "Security/Logon", name "Logon" and
        /// format windows give href RuleSets\Windows\Security-Logon\Logon.html with link text
        /// "Security-Logon". The format labels match the subfolder names ExportProfiles creates,
        /// and an unknown format gives an empty label.
        /// </summary>
        private static string CreateRuleFolderLink (RuleFolder ruleFolder)
        {
            string folderName;
            string url;

            folderName = RulesConfig.GetFullFolderName(ruleFolder.Id);
            if (folderName.Contains("/"))
                folderName = folderName.Replace("/", "-");

            url = folderName + "\\" + ruleFolder.Name;

            string logFormat;

            switch (ruleFolder.LogFormat)
            {
                case "windows":
                    logFormat = "Windows";
                    break;
                case "text":
                    logFormat = "Text Logs";
                    break;
                case "syslog":
                    logFormat = "Syslog";
                    break;
                case "snmp":
                    logFormat = "SNMP";
                    break;
                default:
                    logFormat = "";
                    break;
            }

            // Placeholder {0} is HTML-encoded for the link text, while {1} and {2} are
            // attribute-encoded for the href.
            folderName = string.Format(@"<a href=""RuleSets\{1}\{2}.html"" target=""_blank"">{0}</a>", HtmlText(folderName), HtmlAttribute(logFormat), HtmlAttribute(url));        
            return folderName;
        }

        private static string HtmlText(string value)
        {
            // Encodes markup characters such as <, > and & so the value appears as literal text
            // inside an element.
            return System.Web.HttpUtility.HtmlEncode(value);
        }

        private static string HtmlAttribute(string value)
        {
            // Encodes the value for use inside a double-quoted attribute, such as the href of a
            // link.
            return System.Web.HttpUtility.HtmlAttributeEncode(value);
        }

        internal static string CsvText(string value)
        {
            // Quotes a CSV field only when it contains a comma, a double quote, CR or LF, and
            // doubles any inner quotes; for example, the text a"b,c becomes "a""b,c" with
            // enclosing quotes. Other values, including null, are returned unchanged, and a null
            // then concatenates as an empty field.
            if (value != null && value.IndexOfAny(new char[] { ',', '"', '\r', '\n' }) >= 0)
                return "\"" + value.Replace("\"", "\"\"") + "\"";
            return value;
        }
        #endregion
    }
}
