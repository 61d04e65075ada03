using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using monitorop;
using renrorel;
using renrorel.ComputersSettings;
using renrorel.SQLServerAudit;
using Xunit;

namespace Tests.Report
{
    public class StatusReportTests
    {
        private static readonly Random s_random = new Random();

        // a day of its own for each test, so that the messages of other tests and earlier runs stay out of its report
        private readonly DateTime Day = FreeDay();

        // a day that no message was kept for yet, nor for the next day (where the tests add messages too)
        private static DateTime FreeDay()
        {
            DateTime day;
            do
                day = new DateTime(2000, 1, 1).AddDays(s_random.Next(9000));
            while (File.Exists(Path.Combine(Config.DataFolder, "Monitor", "Messages-" + day.ToString("yyyy-MM-dd") + ".xml"))
                || File.Exists(Path.Combine(Config.DataFolder, "Monitor", "Messages-" + day.AddDays(1).ToString("yyyy-MM-dd") + ".xml")));
            return day;
        }

        private static string AddMessage(DateTime time, string machine, MonitorData.MessageType type)
        {
            MonitorData.Message message = new MonitorData.Message();
            message.TimeStamp = time;
            message.Type = type;
            message.Machine = machine;
            message.Source = MonitorData.MessageSource.Collectors;
            message.JobId = "job";
            message.LogName = "Security";
            message.MessageText = "Scan of " + machine + ", at " + time.ToString("HH:mm");
            MonitorDataManager.AddNotificationObject(message);
            return message.MessageText;
        }

        // the first cells of the machine's row of the HTML table, joined by spaces
        private static string Row(string html, string machine, int cells)
        {
            string row = html.Substring(html.IndexOf("<td>\n" + machine));
            row = row.Substring(0, row.IndexOf("</tr>"));
            List<string> values = new List<string>();
            foreach (Match match in Regex.Matches(row, "<td[^>]*>\n(.*)\n</td>"))
                values.Add(match.Groups[1].Value);
            return string.Join(" ", values.GetRange(0, cells));
        }

        [Fact]
        public void OperationalHistoryListsTheMessagesOfTheGivenDay()
        {
            string first = AddMessage(Day.AddHours(9), "A", MonitorData.MessageType.Error);
            string second = AddMessage(Day.AddHours(10), "B", MonitorData.MessageType.Informational);
            string nextDay = AddMessage(Day.AddDays(1).AddHours(9), "C", MonitorData.MessageType.Error);
            string target = ReportRun.NewTarget();

            ReportRun.RunToReport("/type:status", "/subtype:MESSAGES", "/period:" + Day.ToString("yyyy-MM-dd"), "/target:" + target);

            string file = Path.Combine(ReportRun.DayFolder(target), "MESSAGES-" + Day.ToString("yyyy-MM-dd"));
            string html = File.ReadAllText(file + ".html");
            Assert.Contains(first, html);
            Assert.Contains("Error", html);
            Assert.DoesNotContain(nextDay, html);
            // evaluation mode withholds every other message
            Assert.DoesNotContain(second, html);
            Assert.Contains("Limited output", html);
            string csv = File.ReadAllText(file + ".csv");
            Assert.Contains(",A,Collectors,job,Security,\"" + first + "\"", csv);
            Assert.DoesNotContain(nextDay, csv);
        }

        [Fact]
        public void ReportWrittenOverALongerFileOfTheSameNameHoldsOnlyTheNewReport()
        {
            string folder = ReportRun.NewTarget();
            foreach (string name in new[] { "MESSAGES.html", "MESSAGES.csv", "STATS.html", "STATS.csv" })
                File.WriteAllText(Path.Combine(folder, name), new string('~', 100000));
            global::Report.StatusReport.m_exportFolder = folder;

            global::Report.StatusReport.GenerateMessageStatsReport(new List<MonitorData.Message>(), "MESSAGES");
            global::Report.StatusReport.GenerateCSVMessageReport(new List<MonitorData.Message>(), "MESSAGES");
            global::Report.StatusReport.GenerateActivityStatsReport(new List<MonitorData.MachineStats>(), "STATS", false);
            global::Report.StatusReport.GenerateCSVActivityStatsReport(new List<MonitorData.MachineStats>(), "STATS", false);

            foreach (string file in Directory.GetFiles(folder))
                Assert.DoesNotContain("~", File.ReadAllText(file));
        }

        [Fact]
        public void ActivityOverviewSumsEachMachinesScansPerLogKind()
        {
            ReportNames names = ReportRun.Configure();
            string a = names.ComputerNames[0], b = names.ComputerNames[1], c = names.ComputerNames[2];
            // A keeps its own SNMP setting (off) and C its own syslog setting (on) instead of their groups' ones
            ComputersManager computers = new ComputersManager();
            ComputerInfo computer = computers.GetComputerByName(a);
            computer.SNMPTrapsInheritSettings = false;
            computers.UpdateComputer(computer);
            computer = computers.GetComputerByName(c);
            computer.SyslogInheritSettings = false;
            computer.SyslogProcessEvents = true;
            computers.UpdateComputer(computer);
            SQLServerAuditSettings audit = new SQLServerAuditSettings();
            SQLGroupInfo sqlGroup = new SQLGroupInfo();
            sqlGroup.Name = "Audited " + c;
            sqlGroup.SqlServerType = SQLServerType.SQLServer;
            SQLServerInfo server = new SQLServerInfo();
            server.Name = c;
            sqlGroup.Servers.Add(server);
            audit.Groups.Add(sqlGroup);
            SQLServerAuditSettingsMgr.SaveSettings(audit);
            ConfigMgr.FlushSettings();
            List<MonitorData.MachineStats> stats = new List<MonitorData.MachineStats>
            {
                new MonitorData.MachineStats { Machine = a, LogName = "Application", ScannedMessages = 10, TimeStamp = Day.AddHours(8) },
                new MonitorData.MachineStats { Machine = a, LogName = "Security", ScannedMessages = 5, TimeStamp = Day.AddHours(9) },
                new MonitorData.MachineStats { Machine = a, LogName = "syslog", ScannedMessages = 3, TimeStamp = Day.AddHours(7) },
                new MonitorData.MachineStats { Machine = b, LogName = "Security", ScannedMessages = 7, TimeStamp = Day.AddHours(9) },
            };
            Directory.CreateDirectory(Path.Combine(Config.DataFolder, "Monitor"));
            using (StreamWriter writer = new StreamWriter(Path.Combine(Config.DataFolder, "Monitor", "MachineStats-" + Day.ToString("yyyy-MM-dd") + ".xml")))
                new XmlSerializer(typeof(List<MonitorData.MachineStats>)).Serialize(writer, stats);
            string target = ReportRun.NewTarget();

            ReportRun.RunToReport("/type:status", "/subtype:STATS", "/period:ALL TIME", "/target:" + target);

            string file = Path.Combine(ReportRun.DayFolder(target), "STATS-AllTime");
            string csv = File.ReadAllText(file + ".csv");
            Assert.Contains(a + ",15,0,3,0,0,0," + Day.AddHours(9).ToString(), csv);
            Assert.Contains(c + ",0,0,0,0,0,0,No Activity", csv);
            // C, a computer and an audited SQL server, is one source with one row: only B's row (the second) is withheld
            Assert.Single(Regex.Matches(csv, "Limited output"));
            // Windows, text logs, syslog, SNMP, SQL Server, Oracle: N/A where the machine does not collect that kind
            string html = File.ReadAllText(file + ".html");
            Assert.Equal(a + " 15 N/A 3 N/A N/A N/A", Row(html, a, 7));
            Assert.Equal(c + " 0 N/A 0 0 0 N/A No Activity", Row(html, c, 8));
            Assert.DoesNotContain("Operational History", html);

            string error = AddMessage(Day.AddHours(11), a, MonitorData.MessageType.Error);
            string withErrors = ReportRun.NewTarget();
            ReportRun.RunToReport("/type:status", "/subtype:STATS", "/period:" + Day.ToString("yyyy-MM-dd"), "/options:ERROR MESSAGES", "/target:" + withErrors);

            html = File.ReadAllText(Path.Combine(ReportRun.DayFolder(withErrors), "STATS-" + Day.ToString("yyyy-MM-dd") + ".html"));
            Assert.Contains("Operational History for period", html);
            Assert.Contains(error, html);
            Assert.Contains(",Security,\"" + error + "\"", File.ReadAllText(Path.Combine(ReportRun.DayFolder(withErrors), "STATS-" + Day.ToString("yyyy-MM-dd") + ".csv")));
        }
    }
}
