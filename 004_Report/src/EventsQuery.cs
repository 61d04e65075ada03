using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using DLib.v2;
using renrorel.FilteringConfig;

namespace Report
{
    /// <summary>
    /// Turns the restrictions of an events report into the SQL condition that DLib selects the rows with: one condition per
    /// line over the column in brackets, the lines' brackets and link operators kept, every value given as a parameter.
    /// </summary>
    internal static class EventsQuery
    {
        public static string BuildWhere(List<FilterLine> lines, DTableInfo table, Dictionary<string, object> parameters)
        {
            StringBuilder sql = new StringBuilder();
            if (lines == null)
            {
                return string.Empty;
            }
            for (int i = 0; i < lines.Count; i++)
            {
                FilterLine line = lines[i];
                if (i > 0)
                {
                    sql.Append(GetLinkText(lines[i - 1].LineLinkOperator));
                }
                sql.Append('(', line.OpenedBracketsCount);
                sql.Append(line.NegateResult ? "NOT (" : "(").Append(GetCondition(line, table, parameters)).Append(")");
                sql.Append(')', line.ClosedBracketsCount);
            }
            return sql.ToString();
        }

        private static string GetLinkText(LineLinkOperator link)
        {
            switch (link)
            {
                case LineLinkOperator.Or:
                    return " OR ";
                case LineLinkOperator.AndNot:
                    return " AND NOT ";
                case LineLinkOperator.OrNot:
                    return " OR NOT ";
                default:
                    return " AND ";
            }
        }

        private static string GetCondition(FilterLine line, DTableInfo table, Dictionary<string, object> parameters)
        {
            int colNo = table.GetColNoByName(line.FieldName);
            if (colNo < 0)
            {
                // no event stored so far has this column: no row meets the condition
                return "NULL";
            }
            string column = "[" + line.FieldName + "]";
            TypeCode type = table.GetColumnType(colNo);
            string value = line.StringValue ?? string.Empty;
            // a date without a time of day stands for the whole day
            bool wholeDay = type == TypeCode.DateTime && value.IndexOf(':') < 0;

            switch (line.FieldOperator)
            {
                case FieldOperator.Equal:
                    if (wholeDay)
                    {
                        return GetDayRange(column, ToDate(value), ToDate(value).AddDays(1), parameters);
                    }
                    return column + " = " + AddParameter(parameters, ToValue(value, type));
                case FieldOperator.LessThan:
                    return column + " < " + AddParameter(parameters, ToValue(value, type));
                case FieldOperator.LessOrEqual:
                    if (wholeDay)
                    {
                        return column + " < " + AddParameter(parameters, ToDate(value).AddDays(1));
                    }
                    return column + " <= " + AddParameter(parameters, ToValue(value, type));
                case FieldOperator.GreaterThan:
                    if (wholeDay)
                    {
                        return column + " >= " + AddParameter(parameters, ToDate(value).AddDays(1));
                    }
                    return column + " > " + AddParameter(parameters, ToValue(value, type));
                case FieldOperator.GreaterOrEqual:
                    return column + " >= " + AddParameter(parameters, ToValue(value, type));
                case FieldOperator.Like:
                    return column + " LIKE " + AddParameter(parameters, value.Replace('*', '%').Replace('?', '_'));
                case FieldOperator.Contains:
                    string escaped = value.Replace("\\", "\\\\").Replace("%", "\\%").Replace("_", "\\_");
                    return column + " LIKE " + AddParameter(parameters, "%" + escaped + "%") + " ESCAPE '\\'";
                case FieldOperator.ValueInSet:
                    List<string> names = new List<string>();
                    foreach (string item in line.ListValue.Count > 0 ? line.ListValue : new List<string> { value })
                    {
                        names.Add(AddParameter(parameters, ToValue(item, type)));
                    }
                    return column + " IN (" + string.Join(", ", names.ToArray()) + ")";
                case FieldOperator.Occured:
                    DateTime from;
                    DateTime to;
                    GetInterval(line.IntervalValue, out from, out to);
                    return GetDayRange(column, from, to, parameters);
                default:
                    throw new NotSupportedException(string.Format("Operator {0} of the condition on {1}", line.FieldOperator, line.FieldName));
            }
        }

        private static string GetDayRange(string column, DateTime from, DateTime to, Dictionary<string, object> parameters)
        {
            return column + " >= " + AddParameter(parameters, from) + " AND " + column + " < " + AddParameter(parameters, to);
        }

        /// <summary>
        /// The days of an interval as the report's date ranges count them (see ReportGenerate): from its first day to the day after its last.
        /// </summary>
        private static void GetInterval(TimeInterval interval, out DateTime from, out DateTime to)
        {
            DateTime today = DateTime.Today;
            from = today;
            to = today.AddDays(1);
            switch (interval)
            {
                case TimeInterval.Yesterday:
                    from = today.AddDays(-1);
                    to = today;
                    break;
                case TimeInterval.Last7Days:
                    from = today.AddDays(-6);
                    break;
                case TimeInterval.Last30Days:
                    from = today.AddDays(-29);
                    break;
                case TimeInterval.ThisMonth:
                    from = today.AddDays(1 - today.Day);
                    to = from.AddMonths(1);
                    break;
                case TimeInterval.LastMonth:
                    to = today.AddDays(1 - today.Day);
                    from = to.AddMonths(-1);
                    break;
                case TimeInterval.ThisYear:
                    from = new DateTime(today.Year, 1, 1);
                    to = from.AddYears(1);
                    break;
            }
        }

        private static string AddParameter(Dictionary<string, object> parameters, object value)
        {
            string name = "@p" + parameters.Count;
            parameters[name] = value;
            return name;
        }

        private static DateTime ToDate(string value)
        {
            DateTime date;
            if (DateTime.TryParse(value, CultureInfo.CurrentCulture, DateTimeStyles.None, out date))
            {
                return date;
            }
            return DateTime.Parse(value, CultureInfo.InvariantCulture);
        }

        /// <summary>The value as the column keeps it; text when it is not of the column's type.</summary>
        private static object ToValue(string value, TypeCode type)
        {
            long number;
            double real;
            switch (type)
            {
                case TypeCode.DateTime:
                    return ToDate(value);
                case TypeCode.Boolean:
                    return value == "1" || string.Compare(value, "true", true) == 0;
                case TypeCode.Byte:
                case TypeCode.SByte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                    if (long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
                    {
                        return number;
                    }
                    return value;
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal:
                    if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out real))
                    {
                        return real;
                    }
                    return value;
                default:
                    return value;
            }
        }
    }
}
