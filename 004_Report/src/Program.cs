/*
 * Builds one of three kinds of report (configuration, status or events) from command-line
 * parameters. Main checks /type, prepares the export location and calls ReportManager.
 * ReportManager settles the output formats and may run a license check, then hands off to
 * StatusReportManager, ConfigurationReportManager or EventsReportManager. All of them share the
 * static fields below: Main and ReportManager fill them, the managers read them and copy some into
 * static fields of StatusReport and ConfigurationReport. When Main reaches its end it shows 100%
 * progress and kills its own process. An unexpected exception is logged and ends with a "crashed"
 * progress message.
 */
using AlerterDataProtocols;
using CmdLineCommon;
using CommonUtils.Reporter;
using renrorel.LicenseValidator;
using monitorop;
using static monitorop.MonitorData;
using renrorel;
using renrorel.ComputersSettings;
using renrorel.FilteringConfig;
using renrorel.Reporting;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using Alerter;

namespace Report
{
    /// <summary>
    /// Holds all run state in static fields filled during a single Main call. The type and format
    /// flags are only ever set to true here, never reset. So when ConfigurationReportManager calls
    /// ReportManager again, the recursive call still sees the flags chosen in the first call.
    /// </summary>
    class Program
    {
        /// <summary>
        /// Raw /repid text. EventsReport code turns it into a Guid with Guid.Parse, so text that is
        /// not a GUID throws a FormatException, which Main's handler catches.
        /// </summary>
        static string m_repId;
        /// <summary>
        /// Name from /repname. It is used only when m_repId is empty, so /repid wins if both are
        /// given.
        /// </summary>
        static string m_repName;
        /// <summary>
        /// Export location. For status and configuration reports it is a directory, later extended
        /// with a dated "Reports yyyy-MM-dd" subfolder. For events reports it is treated as an HTML
        /// file path, and ".html" is swapped for ".pdf" to build the PDF path.
        /// </summary>
        static string m_exportFolder;
        /// <summary>
        /// Directory of the running assembly. It is the base for the default Reports folders and
        /// for the logo that ReportManager copies.
        /// </summary>
        static string m_programFolder;
        /// <summary>
        /// Raw /connid text. EventsReportManager parses it with Guid.Parse; null or empty becomes a
        /// null Guid? passed to the HTML generator.
        /// </summary>
        static string m_dbConnId;        
        //Date range for HTML report generation
        private static string m_dateFrom = null;
        /// <summary>
        /// Set together with m_dateFrom. A /datefrom without /dateto stops the run before m_dateTo
        /// would be needed.
        /// </summary>
        private static string m_dateTo = null;
        //By default no license!
        static bool m_licenceOk = false;
        //Objects
        static ComputersManager m_computersMgr = new ComputersManager();
        /// <summary>
        /// Source of messages and machine statistics for status reports.
        /// </summary>
        static XMLStatisticsWriter m_statsMgr = new XMLStatisticsWriter(false);
        /// <summary>
        /// Carries the LastReport timestamp. It is loaded from and saved to ReportInfo.xml and
        /// compared with configuration change times to decide whether to regenerate.
        /// </summary>
        static Report reportInfo = new Report();
        /// <summary>
        /// Format flags set by ReportManager. With no /format, HTML is on together with PDF
        /// (events) or CSV (status, configuration).
        /// </summary>
        static bool m_htmlFormat = false;
        static bool m_csvFormat = false;
        static bool m_pdfFormat = false;
        /// <summary>
        /// Set by a bare /scheduled. It only matters for events reports that also produce a PDF,
        /// where it triggers the email.
        /// </summary>
        static bool m_isScheduled = false;
        /// <summary>
        /// True when dates come from /datefrom plus /dateto, or from the opened report's saved
        /// generation filter.
        /// </summary>
        static bool m_hasDateRange = false;
        /// <summary>
        /// At most one of these three flags is set. /type is compared with three distinct keywords,
        /// so only one of the three branches in Main and ReportManager runs.
        /// </summary>
        static bool m_configurationReport = false;
        static bool m_statusReport = false;
        static bool m_eventsReport = false;
        /// <summary>
        /// Value of /source, matched case-insensitively against computer names.
        /// </summary>
        static string m_computerName = string.Empty;
        /// <summary>
        /// Value of /group. It is looked up by name and also forms the report file name.
        /// </summary>
        static string m_groupName = string.Empty;
        /// <summary>
        /// Raw /format value. The case-insensitive comparison sets the flags.
        /// </summary>
        static string m_reportFormat = string.Empty;
        /// <summary>
        /// Raw /type value as typed. Its case is kept for the console echo.
        /// </summary>
        static string m_reportType = string.Empty;
        /// <summary>
        /// Raw /subtype. Its original casing becomes part of the status report file name.
        /// </summary>
        static string m_statsSubType= string.Empty;
        /// <summary>
        /// Raw /options. StatusReportManager lowercases it before passing it on; it stays empty
        /// when /options is absent.
        /// </summary>
        static string m_statsOptions = string.Empty;
        /// <summary>
        /// Defaults to UTC now and is replaced by a parsed /period date. It dates both the data
        /// query and the file name.
        /// </summary>
        static DateTime m_statsPeriod;
        /// <summary>
        /// Path of ReportInfo.xml inside the dated configuration folder. Only the configuration
        /// branch sets it, and ConfigurationReportManager saves to it.
        /// </summary>
        static string m_reportInfoFile = string.Empty;
        /// <summary>
        /// Group found by /group. It stays null when the lookup fails, and then no group report is
        /// made.
        /// </summary>
        static ComputerGroupInfo m_groupInfo;
        /// <summary>
        /// Usage text with three placeholders: {0} is a leading message (empty or an error), {1} a
        /// line break and {2} a tab. Every caller passes "\n" and "\t" for the last two.
        /// </summary>
        static string fullCommandSyntax = " {0} {1} Syntax: {1} esmreport.exe /type:<CONFIGURATION|STATUS|EVENTS> [/target:<path>] [/format:<HTML|CSV>]" +
                                                    "{1}{2}{2} /type:configuration /source:<name> or /group:<\"name\"> " +
                                                    "{1}{2}{2} /type:status\t/subtype:<MESSAGES|STATS> " +
                                                    "{1}{2}{2} /type:status\t/subtype:MESSAGES /period:<CURRENT|\"date\">" +
                                                    "{1}{2}{2} /type:status\t/subtype:STATS /period:<\"ALL TIME\"|date> /options:<\"ERROR MESSAGES\"|\"ONLY WITH ISSUES\">" +
                                                    "{1}{2}{2} /type:events\t/repname:<full report name> [/target:<path>] [/format:<HTML|PDF>] " +
                                                    "{1}{2}{2} /type:events\t/repid:<report ID> [/target:<path>] [/format:<HTML|PDF>] [/scheduled]" +
                                                    "{1}{2}{2} /type:events\t/repid:<report ID> [/target:<path>] [/datefrom:<datefrom> /dateto:<dateto>] [/format:<HTML|PDF>] [/scheduled]" +
                                                    "{1}{2}{2} /type:events\t/repid:<report ID> [/target:<path>] [/datefrom:<datefrom> /dateto:<dateto>] [/format:<HTML|PDF>] [/scheduled]" +
                                                    "{1} [/connid:<connid>]";
        /// <summary>
        /// One reused instance. DisplayProgressInfo overwrites its fields on each call instead of
        /// creating a new one.
        /// </summary>
        static ProgressInfo progressInfo = new ProgressInfo();
        /// <summary>
        /// Report loaded by id or name for events runs. EventsReportManager treats null as invalid
        /// report info and stops.
        /// </summary>
        static ReportHeader CurrentReport = null;

        /// <summary>
        /// Entry point. The order is fixed: help check, then type check, folder preparation for the
        /// chosen type, ReportManager, and finally the process kill.
        /// </summary>
        static void Main(string[] args)
        {
	        // Catches anything thrown by parsing, folder moves or generation, including exceptions
	        // that ReportManager and EventsReportManager rethrow. It logs them instead of letting
	        // them escape, so the kill at the end is skipped on that path.
	        try
	        {
		        //No parameters
		        if (args.Length == 0)
		        {
			        // With no arguments at all, the usage is shown with an empty leading message
			        // and nothing else happens.
			        Utils.ShowMessage(string.Format(fullCommandSyntax, "", "\n", "\t"));
			        return;
		        }

		        Params p = new Params(args);

		        //Set progress stuff
		        ProgressUtils.Init(args);
                // First progress step: 3 tasks in total, 0 finished, 25%. Later steps in Main move
                // to 50%, 75% and 100%.
                DisplayProgressInfo(3, 0, 25, "Initializing process...", "Evaluating parameters");
                m_programFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                
                //Check to see if help parameter is applied
                foreach (string argument in args)
                {
                    // Every argument is logged before the help check, so even a help request
                    // leaves the full argument list in the log.
                    LANDETROLog.LogInfo("Argument used: {0}", argument.ToString());
                    // Help is recognised only when an argument is exactly "?" or "/?". It may
                    // appear anywhere in the list and stops the run before /type is checked.
                    if (argument == "?" || argument == "/?")
                    {
                        Utils.ShowMessage(string.Format(fullCommandSyntax, "", "\n", "\t"));
                        return;
                    }
                }

                DisplayProgressInfo(3, 1, 50, "Gether parameters values...", "Evaluating TYPE parameter values");
                //Get and check TYPE parameter
                if (p.HasParameter("type"))
                {
                    // Only the value is taken here. The three ToUpper comparisons below make the
                    // keyword case-insensitive, so "Events" and "EVENTS" both select the events
                    // branch.
                    m_reportType = p.FetchParamValue("type");
                    Console.WriteLine("type parameter is: {0}", m_reportType);
                    if (m_reportType.ToUpper() == "CONFIGURATION")
                    {
                        LANDETROLog.LogInfo("Report type set to CONFIGURATION");
                        m_configurationReport = true;
                    }
                    if (m_reportType.ToUpper() == "STATUS")
                    {
                        LANDETROLog.LogInfo("Report type set to STATUS");
                        m_statusReport = true;
                    }
                    if (m_reportType.ToUpper() == "EVENTS")
                    {
                        LANDETROLog.LogInfo("Report type set to EVENTS");
                        m_eventsReport = true;
                    }
                    // if the status is not one of the permitted keywords
                    if (!m_configurationReport && !m_statusReport && !m_eventsReport)
                    {
                        // Reached when the value matched none of the keywords, for example
                        // "/type:config". The run ends without a report and without the final
                        // kill.
                        LANDETROLog.LogError("Invalid parameter value for /type");
                        Console.WriteLine("Invalid parameter value for /type");
                        Console.WriteLine(string.Format(fullCommandSyntax, "Invalid parameter value for /type", "\n", "\t"));
                        return;
                    }
                }
                else
                {
                    // /type is mandatory. Without it the usage is shown with this message in
                    // front.
                    LANDETROLog.LogError("Missing parameter /type");
                    Utils.ShowMessage(string.Format(fullCommandSyntax, "Missing parameter /type", "\n", "\t"));
                    return;
                }

                if (m_statusReport)
                {
                    // Status branch. Unlike configuration reports, status output is always
                    // regenerated into a freshly emptied dated folder.
                    DisplayProgressInfo(3, 2, 75, "Generating Report...", "Generates a Status Report ");
                    //Export folder
                    if (p.HasParameter("target"))
                    {
                        m_exportFolder = p.FetchParamValue("target");
                    }
                    else
                    {
                        // The default is "<program folder>\Reports\Status" when no /target is
                        // given.
                        m_exportFolder = m_programFolder + "\\Reports\\Status";
                    }
                    //Check to see if folder exist 
                    if (!Directory.Exists(m_exportFolder))
                    {
                        Directory.CreateDirectory(m_exportFolder);
                    }

                    // Appends a per-day subfolder, such as "<target>\Reports yyyy-MM-dd", built
                    // from the local date.
                    m_exportFolder = m_exportFolder + "\\Reports " + DateTime.Now.Date.ToString("yyyy-MM-dd");
                    if (Directory.Exists(m_exportFolder))
                    {
                        // Any folder for today is renamed to a unique backup, so each status run
                        // writes into an empty folder.
                        Directory.Move(m_exportFolder, GenerateBackupFolder());
                    }
                    Directory.CreateDirectory(m_exportFolder);

                    LANDETROLog.LogInfo("Status report - export folder is: {0}", m_exportFolder);
                    // Status runs always pass true. That makes ReportManager copy the logo into
                    // the new folder and evaluate the license.
                    ReportManager(p, true);
                }

                if (m_configurationReport)
                {
                    DisplayProgressInfo(3, 2, 75, "Generating Report...", "Generates a Configuration Report ");
                    //Export folder
                    if (p.HasParameter("target"))
                    {
                        m_exportFolder = p.FetchParamValue("target");
                        LANDETROLog.LogInfo("Target argumnet is set to path: {0}", m_exportFolder);
                    }
                    else
                    {
                        // The default is "<program folder>\Reports\Configuration" when no /target
                        // is given.
                        m_exportFolder = m_programFolder + "\\Reports\\Configuration";
                    }
                    //Check to see if folder exist 
                    if (!Directory.Exists(m_exportFolder))
                    {
                        Directory.CreateDirectory(m_exportFolder);
                    }

                    // The same dated naming as status reports, but today's folder is kept and
                    // reused when the configuration has not changed since the last report.
                    m_exportFolder = m_exportFolder + "\\Reports " + DateTime.Now.Date.ToString("yyyy-MM-dd");

                    LANDETROLog.LogInfo("Configuration report - export folder is: {0}", m_exportFolder);
                    //Check to see if configuration has changed since the last report
                    m_reportInfoFile = m_exportFolder + "\\ReportInfo.xml";
                    // Three outcomes follow. With ReportInfo.xml present, the folder is
                    // regenerated only if the configuration changed. With no ReportInfo.xml, it is
                    // backed up and regenerated. With no folder at all, one is created and the
                    // report generated.
                    if (Directory.Exists(m_exportFolder))
                    {
                        if (File.Exists(m_reportInfoFile))
                        {
                            LANDETROLog.LogInfo("ReportInfo.xml file exists. Path to file: {0}", m_reportInfoFile);
                            // Loads the previous LastReport timestamp, which was written by
                            // ConfigurationReportManager after it last generated.
                            reportInfo = Utils.LoadReportInfo(reportInfo, m_reportInfoFile);
                            //Check to see if configuration changed since last report - do not check for computers && groups!
                            Console.WriteLine("Check if configuration has changed since last report.");
                            LANDETROLog.LogInfo("Check if configuration has changed since last report.");
                            // DateTime.Compare returns a negative number when LastReport is
                            // earlier than the change time. For example, LastReport at 10:00 and a
                            // change at 11:00 gives -1, meaning the configuration changed after
                            // the last report.
                            int eventSourcesChanged = DateTime.Compare(reportInfo.LastReport, ConfigMgr.LastEventSourcesChange);
                            int evtRuleChanged = DateTime.Compare(reportInfo.LastReport, ConfigMgr.LastEventProcessingRulesChange);

                            LANDETROLog.LogInfo("LastReport date is: {0}", reportInfo.LastReport.ToString());
                            LANDETROLog.LogInfo("LastEventSourcesChange date is: {0}", ConfigMgr.LastEventSourcesChange.ToString());
                            LANDETROLog.LogInfo("LastEventProcessingRulesChange date is: {0}", ConfigMgr.LastEventProcessingRulesChange.ToString());
                            LANDETROLog.LogInfo("LastEventSourcesChange = {0}", eventSourcesChanged.ToString());
                            LANDETROLog.LogInfo("LastEventProcessingRulesChange = {0}", evtRuleChanged.ToString());

                            // If there is a change in configuration the path of the export folder changes as well
                            if (eventSourcesChanged < 0 || evtRuleChanged < 0)
                            {
                                LANDETROLog.LogInfo("Configuration has changed!");
                                // The stale folder is kept under a backup name rather than
                                // deleted, and an empty folder with the same name replaces it.
                                Directory.Move(m_exportFolder, GenerateBackupFolder());

                                LANDETROLog.LogInfo("Create directory: {0}", m_exportFolder);
                                Directory.CreateDirectory(m_exportFolder);
                                Console.WriteLine("Configuration changed generating new report.");
                                // True makes ConfigurationReportManager build new files instead of
                                // opening existing ones.
                                ReportManager(p, true);
                            }
                            else
                            {
                                LANDETROLog.LogInfo("Configuration has not changed!");
                                // False makes ConfigurationReportManager try to open today's
                                // existing files. If a file is missing, it does the backup and
                                // regeneration itself.
                                ReportManager(p, false);
                            }
                        }
                        else
                        {
                            // A folder without ReportInfo.xml cannot be compared, so it is treated
                            // like a changed configuration.
                            LANDETROLog.LogInfo("ReportInfo.xml does not exist!");
                            LANDETROLog.LogInfo("Backup report folder: {0}", m_exportFolder);
                            Directory.Move(m_exportFolder, GenerateBackupFolder());

                            LANDETROLog.LogInfo("Create directory: {0}", m_exportFolder);
                            Directory.CreateDirectory(m_exportFolder);
                            // Configuration changed 
                            ReportManager(p, true);
                        }
                    }
                    else
                    {
                        // First configuration report of the day for this target. There is nothing
                        // to back up.
                        Directory.CreateDirectory(m_exportFolder);
                        ReportManager(p, true);
                    }
                }

                if (m_eventsReport)
                {
                    // Events branch. Unlike the other types, it needs no folder preparation here,
                    // because the export location is a file path.
                    DisplayProgressInfo(3, 2, 75, "Generating Report...", "Generates an Events Report ");
                    // The reset makes an absent /target show up as an empty m_exportFolder.
                    // EventsReportManager then asks ReportUtils for a path.
                    m_repId = string.Empty;
                    m_repName = string.Empty;
                    m_exportFolder = string.Empty;
                    // Report ID
                    if (p.HasParameter("repid"))
                    {
                        // /repid takes precedence. /repname is read only when /repid is absent; if
                        // both are absent, OpenReport is called with an empty name.
                        m_repId = p.FetchParamValue("repid");
                        Console.WriteLine(string.Format("repid = {0}", m_repId));
                    }
                    else if (p.HasParameter("repname"))
                    {
                        m_repName = p.FetchParamValue("repname");
                        Console.WriteLine(string.Format("repname = {0}", m_repName));
                    }
                    // Guid.Parse throws on malformed text. The exception surfaces in Main's
                    // handler, before any generation starts.
                    if (!string.IsNullOrEmpty(m_repId))
                    {
                        //Get specific report information using ID
                        CurrentReport = ReportHeader.OpenReport(Guid.Parse(m_repId));
                    }
                    else
                    {
                        //Get specific report information using Name
                        CurrentReport = ReportHeader.OpenReport(m_repName);
                    }
                    //Export folder
                    if (p.HasParameter("target"))
                    {
                        // For events, /target names the HTML output file. The PDF path is later
                        // made from it by swapping ".html" for ".pdf".
                        m_exportFolder = p.FetchParamValue("target");
                        Console.WriteLine(string.Format("target = {0}", m_exportFolder));
                    }

                    //Events report date range for HTML report generation
                    if (p.HasParameter("datefrom"))
                    {
                        // Command-line dates override the report's stored filter. The else-if
                        // below only runs when /datefrom is absent.
                        m_dateFrom = p.FetchParamValue("datefrom");
                        Console.WriteLine(string.Format("datefrom = {0}", m_dateFrom));
                        if (p.HasParameter("dateto"))
                        {
                            m_dateTo = p.FetchParamValue("dateto");
                            Console.WriteLine(string.Format("dateto = {0}", m_dateTo));
                            // Both dates are present, so EventsReportManager will add the four
                            // date filter lines.
                            m_hasDateRange = true;
                        }
                        else
                        {
                            // /datefrom without /dateto is rejected with the plain usage text, and
                            // nothing is generated.
                            Utils.ShowMessage(string.Format(fullCommandSyntax, "", "\n", "\t"));
                            return;
                        }
                    }
                    else if (CurrentReport != null && CurrentReport.GenerateInfo != null)
                    {
                        // Without command-line dates, the report's own generation filter supplies
                        // the range. Its first list value is taken as the start and its second as
                        // the end.
                        FilterLine filterLine = CurrentReport.GenerateInfo.GetFilter();
                        if (filterLine != null)
                        {
                            m_dateFrom = filterLine.ListValue[0];
                            m_dateTo = filterLine.ListValue[1];
                            m_hasDateRange = true;
                        }
                    }
                    // Connection ID
                    if (p.HasParameter("connid"))
                    {
                        // Optional. Without it, EventsReportManager passes a null connection id to
                        // the HTML generator.
                        m_dbConnId = p.FetchParamValue("connid");
                        Console.WriteLine(string.Format("connid = {0}", m_dbConnId));
                    }
                    // Events pass false, so ReportManager skips the logo copy and the license
                    // check for this type.
                    ReportManager(p, false);
                }
                //Kill the process after the report generation is done. This will make sure I do not stay in a memory leaks situation
                DisplayProgressInfo(3, 3, 100, "Report Generation Done.", "Report has been generated");
                Process.GetCurrentProcess().Kill();
            }
            catch (Exception ex)
            {
                // Only the message is logged here, not the stack trace. EventsReportManager logs
                // the full exception itself before rethrowing.
                LANDETROLog.LogError("Unexpected exception: {0}", ex.Message);
                // Reports 100% with a crash message, so a progress display still reaches its end
                // state.
                DisplayProgressInfo(3, 3, 100, "Report Generation Crashed.", "Report has NOT been generated");
            }
        }

        /// <summary>
        /// Display progress bar information
        /// </summary>
        /// <param name="totalTasks"></param>
        /// <param name="finishedTasks"></param>
        /// <param name="progressValue"></param>
        /// <param name="operation"></param>
        /// <param name="secondaryOperation"></param>
        public static void DisplayProgressInfo(int totalTasks, int finishedTasks, int progressValue, string operation, string secondaryOperation)
        {
            // Copies the values into the shared progressInfo, hands it to ProgressUtils and shows
            // it. Main calls ProgressUtils.Init(args) before the first call here. The per-type
            // managers report through Utils.DisplayProgressInfo instead.
            progressInfo.TotalTasks = totalTasks;
            progressInfo.FinishedTasks = finishedTasks;
            progressInfo.ProgressValue = progressValue;
            progressInfo.Operation = operation;
            progressInfo.SecondaryOperation = secondaryOperation;
            ProgressUtils.ProgressInfo = progressInfo;
            ProgressUtils.DisplayProgress();
        }

        /// <summary>
        /// Manage the report generation and exports
        /// </summary>
        /// <param name="p"></param>
        /// <param name="configurationChanged"></param>
        public static void ReportManager(Params p, bool configurationChanged)
        {
            // Exceptions are logged and rethrown, so Main's handler makes the final decision.
            // ConfigurationReportManager re-enters this method with configurationChanged true
            // after backing up a folder.
            try
            {
                // Format type
                if (p.HasParameter("format"))
                {
                    // Only one format can be requested this way. The comparison is
                    // case-insensitive, so "/format:pdf" sets the PDF flag.
                    m_reportFormat = p.FetchParamValue("format");
                    if (m_reportFormat.ToUpper() == "HTML")
                    {
                        LANDETROLog.LogInfo("Format set to HTML!");
                        Console.WriteLine("Format set to HTML!");
                        m_htmlFormat = true;
                    }
                    if (m_reportFormat.ToUpper() == "CSV")
                    {
                        LANDETROLog.LogInfo("Format set to CSV!");
                        Console.WriteLine("Format set to CSV!");
                        m_csvFormat = true;
                    }
                    if (m_reportFormat.ToUpper() == "PDF")
                    {
                        LANDETROLog.LogInfo("Format set to PDF!");
                        Console.WriteLine("Format set to PDF!");
                        m_pdfFormat = true;
                    }

                    // An unknown value such as "XML" leaves every format flag false. Nothing is
                    // generated, and control returns to Main.
                    if (!m_htmlFormat && !m_csvFormat && !m_pdfFormat)
                    {
                        LANDETROLog.LogError("Invalid parameter value for /format");
                        Utils.ShowMessage(string.Format(fullCommandSyntax, "Invalid parameter value for /format", "\n", "\t"));
                        return;
                    }
                }
                else
                {
                    // With no /format, HTML is always produced, plus PDF for events reports or CSV
                    // for status and configuration reports.
                    m_htmlFormat = true;
                    if (m_eventsReport)
                    {
                        LANDETROLog.LogInfo("Format set to HTML and PDF!");
                        Console.WriteLine("Format set to HTML and PDF!");
                        m_pdfFormat = true;
                    }
                    else
                    {
                        LANDETROLog.LogInfo("Format set to HTML and CSV!");
                        Console.WriteLine("Format set to HTML and CSV!");
                        m_csvFormat = true;
                    }
                }

                // If it is Scheduled
                if (p.HasSimpleParam("scheduled"))
                {
                    // HasSimpleParam is used for a flag that takes no value.
                    m_isScheduled = true;
                }

                //If the config has changed - update the logo
                if (configurationChanged)
                {
                    // CreateDirectory does nothing if the folder exists. Every caller passing true
                    // has just created or emptied this folder.
                    Directory.CreateDirectory(m_exportFolder);
                    if (m_htmlFormat)
                    {
                        LANDETROLog.LogInfo("Copy logo from .\\Data\\Graphics\\logo_reports.png to {0}", m_exportFolder);
                        // File.Copy without overwrite throws if the target file exists. That does
                        // not happen here, because each path that passes true starts from a newly
                        // created folder.
                        File.Copy(m_programFolder + "\\Data\\Graphics\\logo_reports.png", m_exportFolder + "\\logo_reports.png");
                    }
                    //Check license
                    Licensing selmInp = new Licensing();
                    // The license counts as valid when the key is not an evaluation key. Runs that
                    // pass false leave m_licenceOk at false.
                    LicenseValidator validator = new LicenseValidator(selmInp.LicenseKey);
                    // Read by the status and configuration managers, which copy it into the report
                    // classes' static fields.
                    m_licenceOk = !validator.IsEvaluation;
                }

                // Exactly one type flag is set by Main, so only one of the three managers below
                // runs.
                if (m_statusReport)
                {
                    StatusReportManager(p);
                }

                if (m_configurationReport)
                {
                    ConfigurationReportManager(p, configurationChanged);
                }

                if (m_eventsReport)
                {
                    EventsReportManager();
                }
            }
            catch (Exception ex)
            {
                // The message is logged and the same exception is passed up to Main's catch.
                LANDETROLog.LogError("Unexpected exception: {0}", ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Generation of Events report
        /// </summary>
        private static void EventsReportManager()
        {
            //Events report      
            try
            {
                // CurrentReport is null when OpenReport returned null for the given id or name.
                if (CurrentReport == null)
                {
                    LANDETROLog.LogError("Invalid Report info.");
                    Console.WriteLine("Invalid Report info.");
                    return;
                }

                Console.WriteLine("Report has been validated. ");
                if (string.IsNullOrEmpty(m_exportFolder))
                {
                    // Without /target, ReportUtils supplies the output path for this report.
                    m_exportFolder = ReportUtils.GetNewGeneratedFilePath(CurrentReport);
                }

                Console.WriteLine("Generating the HTML report: ");
                // It stays null without a date range and is passed that way to GenerateHTMLReport.
                List<FilterLine> dateRangeFilter = null;
                if (m_hasDateRange)
                {
                    dateRangeFilter = GetDateRangeFilter(m_dateFrom, m_dateTo);
                    List<FilterLine> restrictions;

                    // A report with no restrictions just gets the four date lines. The capacity of
                    // 4 matches GetDateRangeFilter's output.
                    if (CurrentReport.Restrictions == null)
                    {
                        restrictions = new List<FilterLine>(4);
                    }
                    else
                    {
                        // Copies the list but not the FilterLine objects. The bracket and operator
                        // edits below therefore also change the objects in the original list.
                        restrictions = new List<FilterLine>(CurrentReport.Restrictions);
                        if (restrictions.Count > 0)
                        {
                            // Wraps the existing conditions in one more bracket pair and joins
                            // them to the date lines with And. For example, "A or B" becomes "(A
                            // or B) and <date lines>".
                            restrictions[0].OpenedBracketsCount = restrictions[0].OpenedBracketsCount + 1;
                            restrictions[restrictions.Count - 1].ClosedBracketsCount = restrictions[restrictions.Count - 1].ClosedBracketsCount + 1;
                            restrictions[restrictions.Count - 1].LineLinkOperator = LineLinkOperator.And;
                        }
                    }

                    // The four date lines are added after the existing conditions and their
                    // closing bracket.
                    restrictions.AddRange(dateRangeFilter);
                    // The combined list replaces the report's restrictions for this run.
                    CurrentReport.Restrictions = new List<FilterLine>(restrictions);
                    LogRestrictions(CurrentReport.Restrictions);
                }
                // Null when no /connid was given. Otherwise Guid.Parse throws on malformed text,
                // and that exception is rethrown below.
                Nullable<Guid> dbConn = string.IsNullOrEmpty(m_dbConnId) ? (Guid?)null : Guid.Parse(m_dbConnId);
                if (m_dateFrom != null)
                {
                    // DateRangeLabel is treated as a format string with two slots. After this call
                    // it holds the filled-in text, for example "<from>" and "<to>" in place of {0}
                    // and {1}.
                    EventsReport.DateRangeLabel = string.Format(EventsReport.DateRangeLabel, m_dateFrom, m_dateTo);
                }
                // A false result stops here, with no PDF and no email.
                bool result = EventsReport.GenerateHTMLReport(CurrentReport, m_exportFolder, dbConn, dateRangeFilter);
                if (!result)
                {
                    return;
                }

                if (m_pdfFormat)
                {
                    // The PDF sits next to the HTML. For example, "...\Sales.html" becomes
                    // "...\Sales.pdf".
                    string pdfPath = m_exportFolder.Replace(".html", ".pdf");
                    Console.WriteLine(string.Format("PDF target path is: {0}", pdfPath));
                    DisplayProgressInfo(3, 2, 85, "Generating Report...", "Converts the HTML to PDF");
                    Console.WriteLine("Generating the PDF report... ");

                    // Converts the finished HTML file; the PDF flag is the only condition.
                    PDFConverterUtils.SimpleConvert(m_exportFolder, pdfPath);
                    // Email goes out only for scheduled runs, and only after a PDF was made. An
                    // HTML-only scheduled run sends nothing.
                    if (m_isScheduled)
                    {
                        AlerterPlugin alerter = new AlerterPlugin();
                        // Initialize and UnInitialize bracket the send. UnInitialize runs even
                        // when the schedule does not ask for email, but an exception from
                        // ProcessData skips it.
                        alerter.Initialize(null);
                        if (CurrentReport.ScheduleInfo.SendByEmail)
                        {
                            SendEmailAlert alert = new SendEmailAlert();
                            // Recipients come from the report's schedule, both as groups and as
                            // individual users.
                            alert.GroupsIds.AddRange(CurrentReport.ScheduleInfo.EmailGroups);
                            alert.UsersIds.AddRange(CurrentReport.ScheduleInfo.EmailUsers);
                            alert.MessageSubject = string.Format("Report {0} generated at {1}", CurrentReport.Name, DateTime.Now);
                            alert.MessageBody = string.Format("Report is attached!");
                            alert.SendHtmlEmail = true;
                            // Only the PDF is attached, not the HTML.
                            alert.FilesToAttach.Add(pdfPath);

                            // The alert is dispatched under the "SendEmailAlert" key with the
                            // source name "reporter".
                            alerter.ProcessData("SendEmailAlert", alert, false, "reporter", false);
                        }
                        alerter.UnInitialize(null);
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs the whole exception object before rethrowing to ReportManager and then
                // Main.
                LANDETROLog.LogException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Log restrictions
        /// </summary>
        /// <param name="list"></param>
        private static void LogRestrictions(List<FilterLine> list)
        {
            // Builds one text line per filter from GetDisplayValue(false) and writes them as a
            // single log entry at error level.
            StringBuilder sb = new StringBuilder();
            foreach (FilterLine line in list)
            {
                sb.AppendLine(line.GetDisplayValue(false));
            }
            LANDETROLog.LogError(sb.ToString());
        }

        /// <summary>
        /// Initialize date range filter
        /// </summary>
        /// <param name="dateFrom"></param>
        /// <param name="dateTo"></param>
        /// <returns></returns>
        private static List<FilterLine> GetDateRangeFilter(string dateFrom, string dateTo)
        {
            string colName = "date";
            List<FilterLine> filterList = new List<FilterLine>(4);
            FilterLine line = new FilterLine();
            line.OpenedBracketsCount = 1;
            line.FieldName = colName;
            line.FieldOperator = FieldOperator.GreaterOrEqual;
            line.FieldType = FieldType.DateTime;
            line.StringValue = dateFrom;
            line.LineLinkOperator = LineLinkOperator.And;
            filterList.Add(line);
            line = new FilterLine();
            line.OpenedBracketsCount = 1;
            line.FieldName = colName;
            line.FieldOperator = FieldOperator.LessThan;
            line.FieldType = FieldType.DateTime;
            line.StringValue = dateFrom;
            line.LineLinkOperator = LineLinkOperator.Or;
            filterList.Add(line);
            line = new FilterLine();
            line.FieldName = colName;
            line.FieldOperator = FieldOperator.LessOrEqual;
            line.FieldType = FieldType.DateTime;
            line.StringValue = dateTo;
            line.LineLinkOperator = LineLinkOperator.And;
            line.ClosedBracketsCount = 1;
            filterList.Add(line);
            line = new FilterLine();
            line.FieldName = colName;
            line.FieldOperator = FieldOperator.LessOrEqual;
            line.FieldType = FieldType.DateTime;
            line.StringValue = dateTo;
            line.LineLinkOperator = LineLinkOperator.Or;
            line.ClosedBracketsCount = 1;
            filterList.Add(line);
            return filterList;
        }

        /// <summary>
        /// Generation of Status reports
        /// </summary>
        /// <param name="p"></param>
        private static void StatusReportManager(Params p)
        {
            // Status progress runs over 5 tasks. Messages and stats both report step 2 at 40% and
            // end at step 5 with 100%.
            Utils.DisplayProgressInfo(5, 0, 0, "Generate status report!", "");
            // SubType
            string repFileName;
            string periodValue = string.Empty;
            // UTC now is used for both "current" and "all time". It also dates the file name
            // unless a real date replaces it.
            m_statsPeriod = DateTime.UtcNow;
            if (p.HasParameter("period"))
            {
                periodValue = p.FetchParamValue("period");
                LANDETROLog.LogInfo("Generate status report for period: {0}", periodValue);
                // "current" and "all time" are case-insensitive keywords. Any other value must
                // parse as a date, for example "/period:\"all time\"" passes untouched, while
                // "/period:yesterday" fails.
                if (periodValue.ToLowerInvariant() != "current" && periodValue.ToLowerInvariant() != "all time")
                {
                    //Check to see if it is valid date and parse it
                    DateTime periodDate;
                    // TryParse follows the current culture's date rules. The parsed value keeps
                    // any time part, but file names use only yyyy-MM-dd.
                    if (DateTime.TryParse(periodValue, out periodDate))
                    {
                        m_statsPeriod = periodDate;
                    }
                    else
                    {
                        LANDETROLog.LogError("Invalid parameter value for /period");
                        Utils.ShowMessage(string.Format(fullCommandSyntax, "Invalid parameter value for /period", "\n", "\t"));
                        // An unparseable period ends the status run before any data is read.
                        return;
                    }
                }
            }
            else
            {
                LANDETROLog.LogError("Missing parameter /period");
                Utils.ShowMessage(string.Format(fullCommandSyntax, "Missing parameter /period", "\n", "\t"));
                return;
            }

            // StatusReport reads these static fields during generation, so they must be set before
            // any Generate call below.
            StatusReport.m_exportFolder = m_exportFolder;
            StatusReport.m_licenceOk = m_licenceOk;
            StatusReport.m_statsPeriod = m_statsPeriod;
            if (p.HasParameter("subtype"))
            {
                m_statsSubType = p.FetchParamValue("subtype");
                LANDETROLog.LogInfo("Status report subtype is: {0}", m_statsSubType);
                // Example: "/subtype:messages" with a parsed period gives "messages-yyyy-MM-dd".
                // The subtype keeps its typed casing, and the date part is the period date.
                repFileName = m_statsSubType + "-" + m_statsPeriod.ToString("yyyy-MM-dd");
                LANDETROLog.LogInfo("Messages stats report file is: {0}", repFileName);
                //Messages
                if (m_statsSubType.ToUpper() == "MESSAGES")
                {
                    Utils.DisplayProgressInfo(5, 1, 20, "Get messages!", "");
                    List<Message> messages;
                    // "current" reads the live message store. Any other value, including "all
                    // time", filters by m_statsPeriod's date.
                    if (periodValue.ToLowerInvariant() == "current")
                    {
                        Console.WriteLine("Get all current messages");
                        LANDETROLog.LogInfo("Messages stats report period is set to current - DeseralizeMessages()");
                        messages = m_statsMgr.DeseralizeMessages();
                    }
                    else
                    {
                        Console.WriteLine("Get all messages for period: {0}", m_statsPeriod.ToString("yyyy-MM-dd"));
                        LANDETROLog.LogInfo("Messages stats report period is set to date: {0}", m_statsPeriod.ToString("yyyy-MM-dd"));
                        messages = m_statsMgr.GetMessagesByDate(m_statsPeriod);
                    }
                    if (m_htmlFormat)
                    {
                        Utils.DisplayProgressInfo(5, 2, 40, "Generating \"Operational History\" report!", "");
                        Console.WriteLine("Generating \"Operational History\" HTML report for date: " + m_statsPeriod.ToString("yyyy-MM-dd"));
                        LANDETROLog.LogInfo("Generating \"Operational History\" HTML report for date: " + m_statsPeriod.ToString("yyyy-MM-dd"));
                        // HTML and CSV share the same base file name. Only the extension added by
                        // StatusReport differs.
                        StatusReport.GenerateMessageStatsReport(messages, repFileName);
                    }
                    if (m_csvFormat)
                    {
                        Utils.DisplayProgressInfo(5, 2, 40, "Generating \"Operational History\" report!", "");
                        Console.WriteLine("Generating \"Operational History\" CSV report for date: " + m_statsPeriod.ToString("yyyy-MM-dd"));
                        LANDETROLog.LogInfo("Generating \"Operational History\" CSV report for date: " + m_statsPeriod.ToString("yyyy-MM-dd"));
                        StatusReport.GenerateCSVMessageReport(messages, repFileName);
                    }
                }
                //Stats
                if (m_statsSubType.ToUpper() == "STATS")
                {
                    // /options is optional. If given, it must contain "error messages" or "only
                    // with issues" as a case-insensitive substring, so "show Error Messages" is
                    // accepted.
                    if (p.HasParameter("options"))
                    {
                        m_statsOptions = p.FetchParamValue("options");
                        LANDETROLog.LogInfo("STATS report option is: {0}", m_statsOptions);
                        if (!m_statsOptions.ToLowerInvariant().Contains("error messages") && !m_statsOptions.ToLowerInvariant().Contains("only with issues"))
                        {
                            LANDETROLog.LogError("Invalid parameter value for /options");
                            Utils.ShowMessage(string.Format(fullCommandSyntax, "Invalid parameter value for /options", "\n", "\t"));

                            return;
                        }
                    }
                    // Lowercased so that StatusReport can match the phrases regardless of how they
                    // were typed. It is empty when /options was not given.
                    StatusReport.m_statsOptions = m_statsOptions.ToLowerInvariant();
                    List<MachineStats> stats;
                    // "all time" reads the full statistics log and switches the file name to
                    // "<subtype>-AllTime". Any other period filters by date and keeps the dated
                    // name.
                    if (periodValue.ToLowerInvariant() == "all time")
                    {
                        LANDETROLog.LogInfo("Get machine stats for period: all time ");
                        stats = m_statsMgr.DeseralizeLogStats();
                        repFileName = m_statsSubType + "-AllTime";
                        LANDETROLog.LogInfo("Activity overview stats report file is: {0}", repFileName);

                    }
                    else
                    {
                        Utils.DisplayProgressInfo(5, 1, 20, "Get machine stats!", "");
                        LANDETROLog.LogInfo("Get machine stats for period: {0}", m_statsPeriod.ToString("yyyy-MM-dd"));
                        stats = m_statsMgr.GetMachineStatsByDate(m_statsPeriod);
                    }

                    if (m_htmlFormat)
                    {
                        Utils.DisplayProgressInfo(5, 2, 40, "Generating \"Activity Overview\" report!", "");
                        Console.WriteLine("Generating \"Activity Overview\" HTML report for date: " + m_statsPeriod.ToString("yyyy-MM-dd"));
                        LANDETROLog.LogInfo("Generating \"Activity Overview\" HTML report for date: {0}", m_statsPeriod.ToString("yyyy-MM-dd"));
                        // The third argument is true exactly when /options was supplied.
                        StatusReport.GenerateActivityStatsReport(stats, repFileName, p.HasParameter("options"));
                    }
                    if (m_csvFormat)
                    {
                        Utils.DisplayProgressInfo(5, 2, 40, "Generating \"Activity Overview\" report!", "");
                        Console.WriteLine("Generating \"Activity Overview\" CSV report for date " + m_statsPeriod.ToString("yyyy-MM-dd"));
                        LANDETROLog.LogInfo("Generating \"Activity Overview\" CSV report for date: {0}", m_statsPeriod.ToString("yyyy-MM-dd"));
                        StatusReport.GenerateCSVActivityStatsReport(stats, repFileName, p.HasParameter("options"));
                    }
                }
                //Unknown parameter
                if (m_statsSubType.ToUpper() != "MESSAGES" && m_statsSubType.ToUpper() != "STATS")
                {
                    LANDETROLog.LogError("Ivalid parameter value for /subtype");
                    Utils.ShowMessage(string.Format(fullCommandSyntax, "Ivalid parameter value for /subtype", "\n", "\t"));
                    return;
                }

                if (m_htmlFormat)
                {
                    Utils.DisplayProgressInfo(5, 5, 100, "Open report: " + repFileName + ".html", "");
                    Console.WriteLine("Open HTML report: {0}", repFileName + ".html");
                    LANDETROLog.LogInfo("Open HTML report: {0}", repFileName + ".html");
                    // Opens the generated HTML file from the export folder in a separate process.
                    Process.Start("IExplore.exe", m_exportFolder + "\\" + repFileName + ".html");
                }

                if (m_csvFormat)
                {
                    Utils.DisplayProgressInfo(5, 5, 100, "Open report: " + repFileName + ".csv", "");
                    Console.WriteLine("Open CSV report: {0}", repFileName + ".csv");
                    LANDETROLog.LogInfo("Open CSV report: {0}", repFileName + ".csv");
                    // Opens the generated CSV file in a separate process. With both formats on,
                    // both files are opened.
                    Process.Start("notepad.exe", m_exportFolder + "\\" + repFileName + ".csv");
                }
            }
            else
            {
                LANDETROLog.LogError("Missing parameter /subtype");
                Utils.ShowMessage(string.Format(fullCommandSyntax, "Missing parameter /subtype", "\n", "\t"));
                return;
            }
        }

        /// <summary>
        /// Configuration report manager
        /// </summary>
        /// <param name="p"></param>
        /// <param name="configurationChanged"></param>
        private static void ConfigurationReportManager(Params p, bool configurationChanged)
        {

            // ConfigurationReport reads these static fields, so they are set before any of its
            // methods run.
            ConfigurationReport.m_exportFolder = m_exportFolder;
            ConfigurationReport.m_programFolder = m_programFolder;
            ConfigurationReport.m_licenceOk = m_licenceOk;
            List<ComputerInfo> selectedComputers = new List<ComputerInfo>();
            string configFileName;
            //Configuration report based on computer name
            if (p.HasParameter("source"))
            {
                // A blank ComputerInfo is used when no computer name matches.
                ComputerInfo comp = new ComputerInfo();
                m_computerName = p.FetchParamValue("source");
                // The CSV uses "Computer_<name>", while the HTML is opened as "<name>-Rules.html".
                configFileName = "Computer_" + m_computerName;
                // Unchanged configuration: reuse today's files when they exist. If a file is
                // missing, back up the folder and regenerate through ReportManager with true.
                if (!configurationChanged)
                {
                    if (m_htmlFormat)
                    {
                        if (File.Exists(m_exportFolder + "\\" + m_computerName + "-Rules.html"))
                        {
                            Console.WriteLine("Configuration has not changed!");
                            Console.WriteLine("Open report: " + configFileName + ".html");

                            Utils.DisplayProgressInfo(1, 1, 100, "Open report: " + m_computerName + "-Rules.html", "");
                            Process.Start("IExplore.exe", m_exportFolder + "\\" + m_computerName + "-Rules.html");
                            // Returning here skips the CSV check, so an existing HTML report alone
                            // ends the call.
                            return;
                        }
                        else //Configuration has changed - generate new report
                        {
                            // The missing file is handled as a change. ReportManager(p, true)
                            // comes back into this method on the generating branch, and afterwards
                            // execution continues with the CSV check below.
                            Directory.Move(m_exportFolder, GenerateBackupFolder());
                            Directory.CreateDirectory(m_exportFolder);
                            ReportManager(p, true);
                        }
                    }
                    if (m_csvFormat)
                    {
                        if (File.Exists(m_exportFolder + "\\" + configFileName + ".csv"))
                        {
                            Process.Start("notepad.exe", m_exportFolder + "\\" + configFileName + ".csv");
                        }
                        else  //Configuration has changed - generate new report
                        {
                            Directory.Move(m_exportFolder, GenerateBackupFolder());
                            Directory.CreateDirectory(m_exportFolder);
                            ReportManager(p, true);
                        }
                    }
                }
                else
                {
                    Utils.DisplayProgressInfo(3, 1, 10, "Get computer!", "Get information for computer: " + m_computerName);
                    // Loads every computer and picks the requested one here, rather than querying
                    // by name.
                    selectedComputers = m_computersMgr.GetAllComputers();

                    foreach (ComputerInfo item in selectedComputers)
                    {
                        // Comparison ignores case, so "/source:SERVER01" matches a computer stored
                        // as "server01". If several match, the last one wins.
                        if (item.Name.ToLowerInvariant() == m_computerName.ToLowerInvariant())
                        {
                            comp = item;
                        }
                    }

                    if (m_htmlFormat)
                    {
                        Utils.DisplayProgressInfo(3, 2, 40, "Generate report!", "");
                        // GenerateComputerReport writes into the export folder, and the file
                        // opened next is "<name>-Rules.html".
                        ConfigurationReport.GenerateComputerReport(m_exportFolder, comp);

                        Utils.DisplayProgressInfo(3, 3, 100, "Open report: " + m_computerName + "-Rules.html", "");
                        Process.Start("IExplore.exe", m_exportFolder + "\\" + m_computerName + "-Rules.html");
                    }
                    if (m_csvFormat)
                    {
                        // The full computer list is replaced by the single matched computer so the
                        // CSV export covers only it.
                        selectedComputers.Clear();
                        selectedComputers.Add(comp);
                        // The file name is rebuilt from the stored name, so its casing follows the
                        // computer record rather than the typed /source.
                        configFileName = "Computer_" + comp.Name;
                        ConfigurationReport.ExportConfigurationReportToCSV(selectedComputers, configFileName);
                        Process.Start("notepad.exe", m_exportFolder + "\\" + configFileName + ".csv");
                    }
                    // Stored in UTC. Main compares this timestamp with the configuration change
                    // times on the next run.
                    reportInfo.LastReport = DateTime.UtcNow;
                    Utils.SaveReportInfo(reportInfo, m_reportInfoFile);
                }
            }
            //Configuration report based on group name
            if (p.HasParameter("group"))
            {
                // The group name becomes part of the file name as typed, for example
                // "ComputerGroup_Web Servers".
                m_groupName = p.FetchParamValue("group");
                configFileName = "ComputerGroup_" + m_groupName;
                // Same reuse-or-regenerate logic as the computer branch, keyed on the group's HTML
                // and CSV files.
                if (!configurationChanged)
                {
                    if (m_htmlFormat)
                    {
                        if (File.Exists(m_exportFolder + "\\" + configFileName + ".html"))
                        {
                            Console.WriteLine("Configuration has not changed!");
                            Console.WriteLine("Open report: " + configFileName + ".html");
                            Utils.DisplayProgressInfo(1, 1, 100, "Open report: " + configFileName + ".html", "");
                            Process.Start("IExplore.exe", m_exportFolder + "\\" + configFileName + ".html");
                            // An existing HTML report ends the call, so the CSV check is not
                            // reached.
                            return;
                        }
                        else //Configuration has changed - generate new report
                        {
                            // Backs up the folder and regenerates. After ReportManager returns,
                            // the CSV check below still runs.
                            Directory.Move(m_exportFolder, GenerateBackupFolder());
                            Directory.CreateDirectory(m_exportFolder);
                            ReportManager(p, true);
                        }
                    }
                    if (m_csvFormat)
                    {
                        if (File.Exists(m_exportFolder + "\\" + configFileName + ".csv"))
                        {
                            Process.Start("notepad.exe", m_exportFolder + "\\" + configFileName + ".csv");
                        }
                        else //Configuration has changed - generate new report
                        {
                            Directory.Move(m_exportFolder, GenerateBackupFolder());
                            Directory.CreateDirectory(m_exportFolder);
                            ReportManager(p, true);
                        }
                    }
                }
                else
                {
                    //Get all computer in group + group info
                    m_groupInfo = m_computersMgr.GetGroupByName(m_groupName);
                    // An unknown group only prints a message. ReportInfo.xml is not updated, so
                    // the next run still sees the configuration as changed.
                    if (m_groupInfo != null)
                    {
                        Utils.DisplayProgressInfo(8, 1, 0, "Get computers!", "Get all computers in group: " + m_groupInfo.Name);
                        Console.WriteLine("Get all computers in group: {0}", m_groupInfo.Name);
                        // The group's members come from ConfigurationReport, not from the
                        // computers manager.
                        selectedComputers = ConfigurationReport.GetComputersInGroup(m_groupInfo);

                        if (m_htmlFormat)
                        {
                            // Rule sets are exported only when the group has at least one
                            // computer. The report itself is generated even for an empty group.
                            if (selectedComputers.Count != 0)
                            {
                                Utils.DisplayProgressInfo(8, 2, 5, "Export rule sets!", "");
                                ConfigurationReport.ExportProfiles();
                            }
                            Utils.DisplayProgressInfo(8, 7, 70, "Generate computers report!", "");
                            ConfigurationReport.GenerateComputersReport(selectedComputers, configFileName);

                            Utils.DisplayProgressInfo(8, 8, 100, "Open report: computerGroup_" + m_groupName + ".html", "");
                            // This path is the same as configFileName plus ".html", which is the
                            // file GenerateComputersReport was given.
                            Process.Start("IExplore.exe", m_exportFolder + "\\ComputerGroup_" + m_groupName + ".html");
                        }
                        if (m_csvFormat)
                        {
                            Console.WriteLine("Generating CSV report for group: {0}", m_groupName);
                            ConfigurationReport.ExportConfigurationReportToCSV(selectedComputers, configFileName);
                            Process.Start("notepad.exe", m_exportFolder + "\\" + configFileName + ".csv");
                        }
                        //Save report info
                        reportInfo.LastReport = DateTime.UtcNow;
                        // Saved only after the HTML and CSV outputs for the group were produced.
                        Utils.SaveReportInfo(reportInfo, m_reportInfoFile);
                    }
                    else
                    {
                        Console.WriteLine("No information was found for group: " + m_groupName);
                    }
                }
            }
            //Configuration report based for all servers
            if (!p.HasParameter("group") && !p.HasParameter("source"))
            {
                // With neither /source nor /group, every computer is included under the fixed base
                // name "computers".
                configFileName = "computers";
                if (!configurationChanged)
                {
                    if (m_htmlFormat)
                    {
                        // Check  the existings of the file, not the folder
                        if (File.Exists(m_exportFolder + "\\" + configFileName + ".html"))
                        {
                            // The existing report is reopened without regenerating, and the return
                            // below skips the CSV check.
                            Console.WriteLine("Configuration has not changed!");
                            Console.WriteLine("Open report: " + configFileName + ".html");

                            Utils.DisplayProgressInfo(1, 1, 100, "Open report: " + configFileName + ".html", "");
                            Process.Start("IExplore.exe", m_exportFolder + "\\" + configFileName + ".html");
                            return;
                        }
                        else //Configuration has changed - generate new report
                        {
                            // Backs up the folder and regenerates, then continues to the CSV
                            // check.
                            Directory.Move(m_exportFolder, GenerateBackupFolder());
                            Directory.CreateDirectory(m_exportFolder);
                            ReportManager(p, true);
                        }
                    }
                    if (m_csvFormat)
                    {
                        if (File.Exists(m_exportFolder + "\\" + configFileName + ".csv"))
                        {
                            Process.Start("notepad.exe", m_exportFolder + "\\" + configFileName + ".csv");
                        }
                        else //Configuration has changed - generate new report
                        {
                            Directory.Move(m_exportFolder, GenerateBackupFolder());
                            Directory.CreateDirectory(m_exportFolder);
                            ReportManager(p, true);
                        }
                    }
                }
                else
                {
                    Utils.DisplayProgressInfo(8, 1, 0, "Get computers!", "Get all event sources!");
                    // Every known computer goes into both the HTML and CSV outputs.
                    selectedComputers = m_computersMgr.GetAllComputers();
                    if (m_htmlFormat)
                    {
                        // Rule sets are exported only when there is at least one computer.
                        if (selectedComputers.Count != 0)
                        {
                            Utils.DisplayProgressInfo(8, 2, 5, "Export rule sets!", "");
                            ConfigurationReport.ExportProfiles();
                        }
                        Utils.DisplayProgressInfo(8, 7, 60, "Generate computers report!", "");
                        ConfigurationReport.GenerateComputersReport(selectedComputers, configFileName);
                        Utils.DisplayProgressInfo(8, 8, 100, "Open report: computers.html", "");
                        Process.Start("IExplore.exe", m_exportFolder + "\\computers.html");
                    }
                    if (m_csvFormat)
                    {
                        Console.WriteLine("Generating CSV report for all computers!");
                        ConfigurationReport.ExportConfigurationReportToCSV(selectedComputers, configFileName);
                        Process.Start("notepad.exe", m_exportFolder + "\\" + configFileName + ".csv");
                    }
                    //Save report info
                    reportInfo.LastReport = DateTime.UtcNow;
                    // Records this generation so the next run can compare it with configuration
                    // change times.
                    Utils.SaveReportInfo(reportInfo, m_reportInfoFile);
                }
            }
        }

        /// <summary>
        /// Create backup folder for generation purposes
        /// </summary>
        /// <returns></returns>
        private static string GenerateBackupFolder()
        {
            // A fresh GUID makes every backup name unique, so several backups on the same day do
            // not collide. For example, "...\Reports yyyy-MM-dd" is moved to "...\Reports
            // yyyy-MM-dd_old_<guid>" beside it.
            return m_exportFolder + "_old_" + Guid.NewGuid().ToString();
        }
    }
}
