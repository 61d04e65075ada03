using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using DLib.v2;
using DLibCommon.Row;
using ESMReport.Properties;
using NSESMSettings.NSDatabases;
using renrorel;
using renrorel.ESMSettings.Data;
using renrorel.FilteringConfig;
using renrorel.Reporting;

namespace Report
{
    /// <summary>
    /// The events report: the rows of the events table that meet the report's restrictions, written as HTML from the layout
    /// templates, one table of the report's columns (one per group when the report groups its rows), each with its chart.
    /// </summary>
    public static class EventsReport
    {
        const string EVENTS_TABLE = "events";
        const string DATE_COLUMN = "date";
        const string DATABASES_OBJECT = "ESM Settings.Databases";
        const string GROUP_BEGIN = "<!-- GROUP BEGIN -->";
        const string GROUP_END = "<!-- GROUP END -->";

        /// <summary>
        /// The report's date range as the report shows it; the program formats it with the first and the last date.
        /// </summary>
        public static string DateRangeLabel = "Events from {0} to {1}";

        /// <summary>
        /// Writes the report to <paramref name="htmlPath"/> from the events of the main database, or of the stored database
        /// connection <paramref name="connId"/>; false, with a message, when there is no layout template or no events table.
        /// </summary>
        public static bool GenerateHTMLReport(ReportHeader report, string htmlPath, Guid? connId, List<FilterLine> dateRangeFilter)
        {
            string layoutPath = Config.TemplatesFolder + (report.GroupColumn == null ? ReportsConstants.REPORT_DEFAULT_LAYOUT_PATH : ReportsConstants.REPORT_GROUP_LAYOUT_PATH);
            if (!File.Exists(layoutPath))
            {
                "The report layout template {0} is missing.".Echo(layoutPath);
                return false;
            }
            DTable table = GetEventsTable(connId);
            if (table == null)
            {
                return false;
            }

            Resources.GET_DATA_TABLE_AND_INFOS.Echo();
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            string where = string.Empty;
            List<DRow> rows;
            try
            {
                where = EventsQuery.BuildWhere(report.Restrictions, table.Info, parameters);
                if (table.Info.HasCol(DATE_COLUMN))
                {
                    where = (where.Length == 0 ? "1 = 1" : where) + " ORDER BY [" + DATE_COLUMN + "]";
                }
                rows = table.Select(where, parameters);
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
                Resources.QUERY_EXECUTION_FAILED.Echo("Select", where);
                Console.WriteLine(ex.Message);
                return false;
            }
            Resources.QUERY_HAS_RETURNED_X_RECORDS.Echo(rows.Count);

            // the picture of a chart goes beside the report (the program's paths may come with backslashes)
            string reportFolder = Path.GetDirectoryName(Path.GetFullPath(htmlPath.Replace('\\', Path.DirectorySeparatorChar)));
            Directory.CreateDirectory(reportFolder);
            string html;
            if (rows.Count == 0)
            {
                string blankPath = ReportUtils.GetBlankReportPath();
                if (!File.Exists(blankPath))
                {
                    "The blank report template {0} is missing.".Echo(blankPath);
                    return false;
                }
                html = ReportUtils.LoadLayoutTemplate(blankPath);
            }
            else
            {
                html = BuildReport(report, ReportUtils.LoadLayoutTemplate(layoutPath), rows, reportFolder);
            }
            html = html.Replace("{REPORT_NAME}", HttpUtility.HtmlEncode(report.Name));
            html = html.Replace("{DATE_RANGE}", dateRangeFilter == null ? string.Empty : HttpUtility.HtmlEncode(DateRangeLabel));

            Resources.SAVE_REPORT_TO_DISK.Echo();
            File.WriteAllText(htmlPath, html, Encoding.UTF8);
            return true;
        }

        /// <summary>
        /// The events table of the main database, or of the stored database connection of that id; null, with a message, when
        /// there is no such connection or its database can't be opened.
        /// </summary>
        private static DTable GetEventsTable(Guid? connId)
        {
            try
            {
                if (connId == null)
                {
                    return DLibAPI.GetMainDBase().GetTable(EVENTS_TABLE);
                }
                DObj databases = ConfigMgr.LObj(DATABASES_OBJECT);
                DObj connection = databases == null ? null : databases.LookupObjectById(connId.Value);
                if (connection == null)
                {
                    "The database connection {0} was not found.".Echo(connId.Value);
                    return null;
                }
                C_Database database = new C_Database(connection.Name);
                string path = string.IsNullOrEmpty(database.Path) ? DLibAPI.Server.DBaseGetDefaultPath() : database.Path;
                return DLibAPI.OpenDBase(path, database.Database, database.EncryptDb ? database.EncryptionPassword : null).GetTable(EVENTS_TABLE);
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
                "The events database can't be opened: {0}".Echo(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// The report from the layout: the rows go, group by group, to temporary files; then each group's part of the layout
        /// is filled with its header, chart, table rows and total.
        /// </summary>
        private static string BuildReport(ReportHeader report, string layout, List<DRow> rows, string reportFolder)
        {
            string prefix = string.Empty;
            string groupBody = layout;
            string suffix = string.Empty;
            int begin = layout.IndexOf(GROUP_BEGIN);
            int end = layout.IndexOf(GROUP_END);
            if (begin >= 0 && end > begin)
            {
                prefix = layout.Substring(0, begin);
                groupBody = layout.Substring(begin + GROUP_BEGIN.Length, end - begin - GROUP_BEGIN.Length);
                suffix = layout.Substring(end + GROUP_END.Length);
            }

            DataInformation info = new DataInformation();
            info.ActualDBCount = rows.Count;
            info.RecordsToGenerate = rows.Count;
            Dictionary<string, GroupObject> groups = new Dictionary<string, GroupObject>();
            Dictionary<string, List<DRow>> groupRows = new Dictionary<string, List<DRow>>();
            Dictionary<string, StreamWriter> writers = new Dictionary<string, StreamWriter>();
            string tmpFolder = REx.GetTMPFolder();
            try
            {
                Resources.BUILD_REPORT_TABLE_ROWS.Echo();
                foreach (DRow row in rows)
                {
                    string key = report.GroupColumn == null ? string.Empty : FormatValue(report.GroupColumn, row);
                    StreamWriter writer;
                    if (!writers.TryGetValue(key, out writer))
                    {
                        DataFileInfo fileInfo = new DataFileInfo { FileName = tmpFolder.GetNewTmpFile(), FileType = FileTypes.RowsFile, Key = key };
                        info.DataInfoList.Add(fileInfo);
                        writer = new StreamWriter(fileInfo.FileName, false, Encoding.UTF8);
                        writers[key] = writer;
                        groups[key] = new GroupObject { Id = key };
                        groupRows[key] = new List<DRow>();
                    }
                    groups[key].Value++;
                    groupRows[key].Add(row);
                    writer.SafeWrite("<tr>");
                    foreach (ReportColumn column in report.Columns)
                    {
                        writer.SafeWrite("<td>" + HttpUtility.HtmlEncode(FormatValue(column, row)) + "</td>");
                    }
                    writer.SafeWrite("</tr>" + Environment.NewLine);
                }
                foreach (StreamWriter writer in writers.Values)
                {
                    writer.Close();
                }
                writers.Clear();

                Resources.BUILD_REPORT_TABLE_HEADER.Echo();
                StringBuilder headerCells = new StringBuilder();
                foreach (ReportColumn column in report.Columns)
                {
                    headerCells.Append("<th>").Append(HttpUtility.HtmlEncode(column.Name)).Append("</th>");
                }
                StringBuilder body = new StringBuilder(prefix);
                foreach (string key in info.GetKeysSorted(FileTypes.RowsFile))
                {
                    string chart = GetChart(report, groupRows[key], reportFolder);
                    bool chartOnTop = report.Chart != null && report.Chart.Position == ChartPosition.Top;
                    string groupHeader = report.GroupColumn == null ? string.Empty
                        : HttpUtility.HtmlEncode(report.GroupColumn.Name + ": " + (key.Length == 0 ? Resources.NA : key));
                    string footerRow = string.Format("<tr><td colspan=\"{0}\">{1}: {2}</td></tr>", Math.Max(report.Columns.Count, 1), Resources.TOTAL, groups[key].Value);
                    ReportElement element = new ReportElement(groupHeader, groupBody, chartOnTop ? chart : string.Empty, headerCells.ToString(),
                        File.ReadAllText(info.GetFirstDataFileInfo(key, FileTypes.RowsFile).FileName, Encoding.UTF8), footerRow, chartOnTop ? string.Empty : chart);
                    body.Append(element.GroupBodyTemplate.Replace("{GROUP_HEADER}", element.GroupHeader).Replace("{CHART_TOP}", element.ChartTop)
                        .Replace("{HEADER_CELLS}", element.HeaderCells).Replace("{FOOTER_ROW}", element.FooterRow)
                        .Replace("{CHART_BOTTOM}", element.ChartBottom).Replace("{TABLE_ROWS}", element.TableRows));
                }
                body.Append(suffix);
                return body.ToString().Replace("{RECORDS_RANGE}", string.Format(Resources.RECORDS_RANGE, info.ActualDBCount, info.RecordsToGenerate));
            }
            finally
            {
                foreach (StreamWriter writer in writers.Values)
                {
                    writer.Close();
                }
                try
                {
                    Directory.Delete(tmpFolder, true);
                }
                catch (Exception ex)
                {
                    LANDETROLog.LogException(ex);
                }
            }
        }

        /// <summary>
        /// The chart of the rows, drawn into a picture in the report's folder, as the HTML that shows it; empty when the report
        /// has no chart. A line over a date column shows the rows' points in time, by hour or, over more than two days, by day.
        /// </summary>
        private static string GetChart(ReportHeader report, List<DRow> rows, string reportFolder)
        {
            ReportChart chart = report.Chart;
            if (chart == null || chart.Position == ChartPosition.None || chart.GraphicType == ChartType.None || chart.XAxis == null)
            {
                return string.Empty;
            }
            Resources.GETTING_CHART_DATA.Echo();
            List<KeyValuePair<string, double>> points = new List<KeyValuePair<string, double>>();
            bool numericY = chart.YAxis != null && chart.YAxis.NameType == NameMappingType.FieldName;
            if (chart.GraphicType == ChartType.Line && rows.All(row => row.GetValue(chart.XAxis.Name) is DateTime))
            {
                PITData data = new PITData { Group = chart.XAxis.Name, MinDate = DateTime.MaxValue, MaxDate = DateTime.MinValue };
                foreach (DRow row in rows)
                {
                    DateTime date = (DateTime)row.GetValue(chart.XAxis.Name);
                    data.MinDate = date < data.MinDate ? date : data.MinDate;
                    data.MaxDate = date > data.MaxDate ? date : data.MaxDate;
                }
                bool byDay = data.MaxDate - data.MinDate > TimeSpan.FromDays(2);
                SortedDictionary<long, PITTmpValue> values = new SortedDictionary<long, PITTmpValue>();
                foreach (DRow row in rows)
                {
                    DateTime date = (DateTime)row.GetValue(chart.XAxis.Name);
                    long point = (byDay ? date.Date : date.Date.AddHours(date.Hour)).Ticks;
                    if (!values.ContainsKey(point))
                    {
                        values[point] = new PITTmpValue();
                    }
                    values[point].Sum += numericY ? ToNumber(row.GetValue(chart.YAxis.Name)) : 1;
                    values[point].Count++;
                }
                foreach (KeyValuePair<long, PITTmpValue> value in values)
                {
                    data.Values[value.Key] = numericY ? value.Value.Sum / value.Value.Count : value.Value.Count;
                }
                string format = FormatUtils.DateFormatShort + (byDay ? string.Empty : " HH:mm");
                points = data.Values.Select(v => new KeyValuePair<string, double>(new DateTime(v.Key).ToString(format), v.Value)).ToList();
            }
            else
            {
                Dictionary<string, ChartObject> objects = new Dictionary<string, ChartObject>();
                foreach (DRow row in rows)
                {
                    string key = FormatValue(chart.XAxis, row);
                    if (!objects.ContainsKey(key))
                    {
                        objects[key] = new ChartObject { Id = key };
                    }
                    objects[key].Value += numericY ? (int)ToNumber(row.GetValue(chart.YAxis.Name)) : 1;
                }
                IEnumerable<ChartObject> shown = objects.Values.OrderBy(o => o.Id);
                if (chart.IsTop10)
                {
                    shown = objects.Values.OrderByDescending(o => o.Value).Take(10);
                }
                points = shown.Select(o => new KeyValuePair<string, double>(o.Id, o.Value)).ToList();
            }
            Resources.BUILD_CHART.Echo();
            string imageName = Guid.NewGuid() + ".png";
            EventsChart.Draw(chart.GraphicType, string.Format(Resources.ChartTitle, chart.XAxis.Name), points, Path.Combine(reportFolder, imageName));
            return "<div><img src=\"" + imageName + "\" alt=\"" + HttpUtility.HtmlEncode(chart.XAxis.Name) + "\" /></div>";
        }

        private static double ToNumber(object value)
        {
            double number;
            return value != null && double.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out number) ? number : 0;
        }

        /// <summary>The cell of a column for a row: the value of its field, N/A for a column that is no field.</summary>
        private static string FormatValue(ReportColumn column, DRow row)
        {
            if (column.NameType != NameMappingType.FieldName)
            {
                return Resources.NA;
            }
            object value = row.GetValue(column.Name);
            if (value is DateTime)
            {
                return ((DateTime)value).ToString(FormatUtils.DateFormatShort + " " + FormatUtils.TimeFormatShort);
            }
            return value == null ? string.Empty : Convert.ToString(value, CultureInfo.CurrentCulture);
        }
    }
}
