using System;
using System.Collections.Generic;
using renrorel.FilteringConfig;

namespace renrorel.Reporting
{
    /// <summary>
    /// An events report as stored in the reports headers file (ReportHelper): what to select, when to generate it and where to put it.
    /// </summary>
    public class ReportHeader
    {
        public ReportHeader()
        {
            ID = Guid.NewGuid();
            Restrictions = new List<FilterLine>();
            Columns = new List<ReportColumn>();
            ScheduleInfo = new ReportSchedule();
            GenerateInfo = new ReportGenerate();
        }

        public Guid ID { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// The folder the generated reports go to; the report's folder under Config.ReportsEventsFolder when empty or missing.
        /// </summary>
        public string TargetPath { get; set; }

        /// <summary>
        /// The conditions the events of the report must meet.
        /// </summary>
        public List<FilterLine> Restrictions { get; set; }

        /// <summary>
        /// The columns of the report's table, in their order.
        /// </summary>
        public List<ReportColumn> Columns { get; set; }

        /// <summary>
        /// The column whose values group the rows, each group in its own table; null when the rows are not grouped.
        /// </summary>
        public ReportColumn GroupColumn { get; set; }

        /// <summary>
        /// The chart drawn beside the table (of each group); null when the report has none.
        /// </summary>
        public ReportChart Chart { get; set; }

        public ReportSchedule ScheduleInfo { get; set; }

        /// <summary>
        /// The date range of the events the report covers.
        /// </summary>
        public ReportGenerate GenerateInfo { get; set; }

        /// <summary>
        /// The stored report with this id, or null.
        /// </summary>
        public static ReportHeader OpenReport(Guid id)
        {
            return ReportHelper.ReadData().Find(delegate(ReportHeader report) { return report.ID == id; });
        }

        /// <summary>
        /// The stored report with this name (case ignored), or null.
        /// </summary>
        public static ReportHeader OpenReport(string name)
        {
            return ReportHelper.ReadData().Find(delegate(ReportHeader report) { return string.Compare(report.Name, name, true) == 0; });
        }
    }
}
