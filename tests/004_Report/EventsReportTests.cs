using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using DLib.v2;
using DLibCommon.Row;
using Logic;
using NSGeneralSettings.NSAlertingOptions.NSEmail.NSServers;
using renrorel;
using renrorel.FilteringConfig;
using renrorel.Reporting;
using renrorel.UsersSettings;
using Xunit;

namespace Tests.Report
{
    /// <summary>
    /// The events report run as esmreport.exe over events stored as the syslog plug-in stores them, each test on a machine
    /// name of its own so that the events of other tests stay out of its report.
    /// </summary>
    public class EventsReportTests
    {
        private static readonly DateTime Day1 = new DateTime(2001, 3, 4);
        private static readonly DateTime Day2 = Day1.AddDays(1);
        private readonly string m_machine = "host-" + Guid.NewGuid().ToString("N").Substring(0, 8);

        // five events on two days: their messages, in the order stored
        private string[] StoreEvents()
        {
            object[][] events = { new object[] { Day1.AddHours(9), 1 }, new object[] { Day1.AddHours(10), 3 }, new object[] { Day1.AddHours(11), 5 },
                                  new object[] { Day2.AddHours(9), 2 }, new object[] { Day2.AddHours(10), 6 } };
            List<DRow> rows = new List<DRow>();
            string[] messages = new string[events.Length];
            for (int i = 0; i < events.Length; i++)
            {
                messages[i] = "event " + i + " of " + m_machine;
                DRow row = DLibAPI.MainDBaseGetRow("events");
                row.SetValue("monitored machine", m_machine);
                row.SetValue("log format", "syslog");
                row.SetValue("date", events[i][0]);
                row.SetValue("time", events[i][0]);
                row.SetValue("severity", events[i][1]);
                row.SetValue("message", messages[i]);
                rows.Add(row);
            }
            Assert.True(LogicProcessor.ProcessEventsAsync(rows));
            return messages;
        }

        // a stored report of the machine's events of severity 3 or less
        private ReportHeader StoreReport(Action<ReportHeader> complete)
        {
            ReportHeader report = new ReportHeader();
            report.Name = "Events of " + m_machine;
            foreach (string column in new[] { "monitored machine", "date", "severity", "message" })
                report.Columns.Add(new ReportColumn { Name = column });
            report.Restrictions.Add(new FilterLine(LineLinkOperator.And) { FieldName = "monitored machine", FieldOperator = FieldOperator.Equal, StringValue = m_machine });
            report.Restrictions.Add(new FilterLine { FieldName = "severity", FieldOperator = FieldOperator.LessOrEqual, FieldType = FieldType.Integer, StringValue = "3" });
            complete(report);
            List<ReportHeader> reports = ReportHelper.ReadData();
            reports.Add(report);
            Assert.True(ReportHelper.SaveData(reports));
            return report;
        }

        private static string PdfText(string pdf)
        {
            ProcessStartInfo info = new ProcessStartInfo("pdftotext", "\"" + pdf + "\" -");
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            using (Process process = Process.Start(info))
            {
                string text = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return text;
            }
        }

        [Fact]
        public void DateRangeSelectsThatDaysMatchingEventsIntoTheHtmlAndThePdf()
        {
            string[] messages = StoreEvents();
            ReportHeader report = StoreReport(r => { });
            string html = Path.Combine(ReportRun.NewTarget(), "report.html");
            string day = "/datefrom:" + Day1.ToString("yyyy-MM-dd");

            ReportRun.RunToReport("/type:events", "/repname:" + report.Name, "/format:HTML", day, "/dateto:" + Day1.ToString("yyyy-MM-dd"), "/target:" + html);

            string text = File.ReadAllText(html);
            Assert.Contains(messages[0], text);
            Assert.Contains(messages[1], text);
            foreach (int other in new[] { 2, 3, 4 })
                Assert.DoesNotContain(messages[other], text);
            Assert.Equal(2, text.Split(new[] { "<td>" + m_machine + "</td>" }, StringSplitOptions.None).Length - 1);
            Assert.False(File.Exists(Path.ChangeExtension(html, ".pdf")));

            // without /format the HTML and its PDF, which shows the same events
            ReportRun.RunToReport("/type:events", "/repid:" + report.ID, day, "/dateto:" + Day1.ToString("yyyy-MM-dd"), "/target:" + html);
            string pdf = PdfText(Path.ChangeExtension(html, ".pdf"));
            Assert.Contains(messages[0], pdf);
            Assert.Contains(messages[1], pdf);
            foreach (int other in new[] { 2, 3, 4 })
                Assert.DoesNotContain(messages[other], pdf);

            int exitCode;
            Assert.Contains("Invalid Report info.", ReportRun.Run(out exitCode, "/type:events", "/repid:" + Guid.NewGuid(), "/format:HTML", "/target:" + html));
        }

        [Fact]
        public void RestrictionsKeepTheirBracketsLinksNegationsAndValueSets()
        {
            string[] messages = StoreEvents();
            // machine AND ( message contains "event 1 " OR severity in (5, 6) ) AND NOT severity = 6: events 1 and 2
            ReportHeader report = StoreReport(r =>
            {
                r.Restrictions[1] = new FilterLine(LineLinkOperator.Or) { OpenedBracketsCount = 1, FieldName = "message", FieldOperator = FieldOperator.Contains, StringValue = "event 1 " };
                FilterLine set = new FilterLine(LineLinkOperator.AndNot) { ClosedBracketsCount = 1, FieldName = "severity", FieldOperator = FieldOperator.ValueInSet };
                set.ListValue.AddRange(new[] { "5", "6" });
                r.Restrictions.Add(set);
                r.Restrictions.Add(new FilterLine { FieldName = "severity", FieldOperator = FieldOperator.Equal, StringValue = "6" });
            });
            string html = Path.Combine(ReportRun.NewTarget(), "restricted.html");

            ReportRun.RunToReport("/type:events", "/repname:" + report.Name, "/format:HTML", "/target:" + html);

            string text = File.ReadAllText(html);
            foreach (int shown in new[] { 1, 2 })
                Assert.Contains(messages[shown], text);
            foreach (int other in new[] { 0, 3, 4 })
                Assert.DoesNotContain(messages[other], text);
        }

        [Fact]
        public void ScheduledReportMailsItsPdfThroughTheMailServerOfTheSettings()
        {
            string[] messages = StoreEvents();
            using (SmtpListener smtp = new SmtpListener())
            {
                User user = new User { Name = "reader " + m_machine, EmailAddress = m_machine + "@example.com", GroupsIds = new List<Guid>() };
                new UsersManager().AddUser(user);
                C_Server server = new C_Server(Guid.NewGuid().ToString());
                server.Name = IPAddress.Loopback.ToString();
                server.Port = smtp.Port;
                server.LogonRequired = false;
                server.SenderEmail = "reports@example.com";
                server.SenderDisplayName = "Reports";
                ConfigMgr.FlushSettings();
                ReportHeader report = StoreReport(r =>
                {
                    r.ScheduleInfo.SendByEmail = true;
                    r.ScheduleInfo.EmailUsers.Add(user.Id);
                    r.GroupColumn = new ReportColumn { Name = "severity" };
                    r.Chart = new ReportChart(ChartPosition.Top, ChartType.Bars, new ReportColumn { Name = "severity" }, null);
                });
                string html = Path.Combine(ReportRun.NewTarget(), "scheduled.html");

                ReportRun.RunToReport("/type:events", "/repid:" + report.ID, "/datefrom:" + Day1.ToString("yyyy-MM-dd"), "/dateto:" + Day2.ToString("yyyy-MM-dd"),
                    "/target:" + html, "/scheduled");

                string text = File.ReadAllText(html);
                Assert.Contains("severity: 1", text);
                Assert.Contains("severity: 2", text);
                Assert.DoesNotContain(messages[4], text);
                Assert.Equal(3, Directory.GetFiles(Path.GetDirectoryName(html), "*.png").Length);
                Assert.Single(smtp.Mails);
                string mail = smtp.Mails[0];
                Assert.Contains("Subject: Report " + report.Name, mail);
                Assert.Contains(user.EmailAddress, mail);
                Assert.Contains("scheduled.pdf", mail);
                Assert.Contains("JVBERi0", mail); // the attachment, in base64, starts with %PDF-
            }
        }

        /// <summary>A mail server on a loopback port that keeps the mails it is handed.</summary>
        private sealed class SmtpListener : IDisposable
        {
            private readonly TcpListener m_listener = new TcpListener(IPAddress.Loopback, 0);
            public readonly List<string> Mails = new List<string>();

            public SmtpListener()
            {
                m_listener.Start();
                new Thread(Serve) { IsBackground = true }.Start();
            }

            public int Port
            {
                get { return ((IPEndPoint)m_listener.LocalEndpoint).Port; }
            }

            private void Serve()
            {
                try
                {
                    while (true)
                    {
                        using (TcpClient client = m_listener.AcceptTcpClient())
                        using (NetworkStream stream = client.GetStream())
                        {
                            StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                            StreamWriter writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
                            writer.WriteLine("220 localhost");
                            for (string line = reader.ReadLine(); line != null && !line.StartsWith("QUIT", StringComparison.OrdinalIgnoreCase); line = reader.ReadLine())
                            {
                                if (!line.StartsWith("DATA", StringComparison.OrdinalIgnoreCase))
                                {
                                    writer.WriteLine("250 ok");
                                    continue;
                                }
                                writer.WriteLine("354 end with .");
                                StringBuilder mail = new StringBuilder();
                                for (line = reader.ReadLine(); line != null && line != "."; line = reader.ReadLine())
                                    mail.AppendLine(line);
                                lock (Mails)
                                    Mails.Add(mail.ToString());
                                writer.WriteLine("250 queued");
                            }
                            writer.WriteLine("221 bye");
                        }
                    }
                }
                catch (SocketException)
                {
                }
                catch (ObjectDisposedException)
                {
                }
                catch (IOException)
                {
                }
            }

            public void Dispose()
            {
                m_listener.Stop();
            }
        }
    }
}
