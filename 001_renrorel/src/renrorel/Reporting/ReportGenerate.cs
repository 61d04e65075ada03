using System;
using System.Collections.Generic;
using System.Globalization;
using renrorel.FilteringConfig;

namespace renrorel.Reporting
{
    /// <summary>
    /// The date range a report is generated for: all time, a range relative to today, a day, a month or two dates.
    /// </summary>
    public class ReportGenerate
    {
        public const string DATE_FORMAT = "yyyy-MM-dd HH:mm:ss";

        public ReportGenerate()
            : this(DateRangePatternType.AllTime)
        {
        }

        public ReportGenerate(DateRangePatternType pattern)
        {
            GeneratePattern = pattern;
            RelativePattern = RelativePatternType.Today;
            DayDate = DateTime.Today;
            MonthMonth = (MonthType)DateTime.Today.Month;
            MonthYear = DateTime.Today.Year;
            DateFrom = DateTime.Today;
            DateTo = DateTime.Today.AddDays(1).AddSeconds(-1);
        }

        public DateRangePatternType GeneratePattern { get; set; }
        public RelativePatternType RelativePattern { get; set; }
        public DateTime DayDate { get; set; }
        public MonthType MonthMonth { get; set; }
        public int MonthYear { get; set; }
        public DateTime DateFrom { get; set; }
        public DateTime DateTo { get; set; }

        /// <summary>
        /// The range as a line on field "date" whose ListValue holds the first and the last moment (DATE_FORMAT);
        /// null for all time.
        /// </summary>
        public FilterLine GetFilter()
        {
            DateTime today = DateTime.Today;
            DateTime from;
            DateTime to;
            switch (GeneratePattern)
            {
                case DateRangePatternType.Relative:
                    switch (RelativePattern)
                    {
                        case RelativePatternType.Yesterday:
                            from = today.AddDays(-1);
                            to = today;
                            break;
                        case RelativePatternType.Last7Days:
                            from = today.AddDays(-6);
                            to = today.AddDays(1);
                            break;
                        case RelativePatternType.ThisMonth:
                            from = today.AddDays(1 - today.Day);
                            to = from.AddMonths(1);
                            break;
                        case RelativePatternType.LastMonth:
                            to = today.AddDays(1 - today.Day);
                            from = to.AddMonths(-1);
                            break;
                        default:
                            from = today;
                            to = today.AddDays(1);
                            break;
                    }
                    to = to.AddSeconds(-1);
                    break;
                case DateRangePatternType.Day:
                    from = DayDate.Date;
                    to = from.AddDays(1).AddSeconds(-1);
                    break;
                case DateRangePatternType.Month:
                    from = new DateTime(MonthYear, (int)MonthMonth, 1);
                    to = from.AddMonths(1).AddSeconds(-1);
                    break;
                case DateRangePatternType.DateRange:
                    from = DateFrom;
                    to = DateTo;
                    break;
                default:
                    return null;
            }

            FilterLine line = new FilterLine();
            line.FieldName = "date";
            line.FieldType = FieldType.DateTime;
            line.ListValue = new List<string>();
            line.ListValue.Add(from.ToString(DATE_FORMAT, CultureInfo.InvariantCulture));
            line.ListValue.Add(to.ToString(DATE_FORMAT, CultureInfo.InvariantCulture));
            return line;
        }
    }
}
