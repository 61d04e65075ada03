/*
 * Helpers for editing filters: copies of a filter and its lines, mapping column types to filter
 * field types, name clash checks, display-value lookup and per-type checks of typed-in values.
 * CloneFilter relies on CloneFilterLine so that the copy shares no FilterLine objects with the
 * source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using renrorel.FilteringConfig;
using renrorel;
using renrorel.DataStructure;
using renrorel.DbStructure;

namespace CommonUtils.Reporter
{
    public class FiltersUtils
    {
        /// <summary>
        /// Only Id, Name, Priority and Lines are carried over; any other members keep what the
        /// Filter constructor gives them.
        /// </summary>
        public static Filter CloneFilter(Filter filter)
        {
            Filter clonedFilter = new Filter();
            clonedFilter.Id = filter.Id;
            clonedFilter.Name = filter.Name;
            clonedFilter.Priority = filter.Priority;
            // Clearing first makes the clone hold exactly the source's lines in the same order,
            // whatever the constructor put there.
            clonedFilter.Lines.Clear();

            for (int i = 0; i < filter.Lines.Count; i++)
            {
                FilterLine line = filter.Lines[i];
                clonedFilter.Lines.Add(CloneFilterLine(line));
            }

            return clonedFilter;
        }

        /// <summary>
        /// Copies each property by assignment, so value-typed members are independent while any
        /// reference-typed ones point at the same objects as the source.
        /// </summary>
        public static FilterLine CloneFilterLine(FilterLine filterLine)
        {
            FilterLine line = new FilterLine();
            line.ClosedBracketsCount = filterLine.ClosedBracketsCount;
            line.DisplayValue = filterLine.DisplayValue;
            line.FieldName = filterLine.FieldName;
            line.DisplayName = filterLine.DisplayName;
            line.FieldOperator = filterLine.FieldOperator;
            line.FieldType = filterLine.FieldType;
            line.LineLinkOperator = filterLine.LineLinkOperator;
            line.NegateResult = filterLine.NegateResult;
            line.OpenedBracketsCount = filterLine.OpenedBracketsCount;
            line.StringValue = filterLine.StringValue;
            line.SubFieldName = filterLine.SubFieldName;
            line.SubFieldType = filterLine.SubFieldType;
            line.IntervalValue = filterLine.IntervalValue;

            return line;
        }

        public static List<Filter> RedoFiltersIndexes(List<Filter> colorFilters)
        {
            return colorFilters;
        }

        
        public static void AddNewQuery(Filter filter, LogType logType, bool topLevel)
        {
        }

        public static void UpdateQuery(Filter filter)
        {
        }

        public static void DeleteQuery(Filter filter)
        {
        }

        /// <summary>
        /// Only Byte and Int32 become Numeric and DateTime becomes DateTime; everything else, Int64
        /// and Double among them, falls through to Text.
        /// </summary>
        public static FieldType GetFieldType(TypeCode colType)
        {
            switch (colType)
            {                                
                case TypeCode.Byte:                
                case TypeCode.Int32:
                    return FieldType.Numeric;
                case TypeCode.String:                
                    return FieldType.Text;
                case TypeCode.DateTime:
                    return FieldType.DateTime;                
                default:
                    return FieldType.Text;

            }
        }

        /// <summary>
        /// With a parent, only its direct SubFilters are searched; without one, the names of all
        /// entries in FilteringConfig.QueryFilters. The comparison is case-sensitive, so "Errors"
        /// does not clash with "errors", and any exception is logged and reported as no clash.
        /// </summary>
        public static bool ExistsFilterName(Filter parentFilter, string filterName)
        {
            bool retVal = false;
            try
            {
                if (parentFilter != null)
                {
                    foreach (Filter subFilter in parentFilter.SubFilters)
                    {
                        if (String.Compare(subFilter.Name, filterName, false) == 0)
                        {
                            retVal = true;
                            break;
                        }

                    }
                }
                else
                {
                    foreach (string key in renrorel.FilteringConfig.FilteringConfig.QueryFilters.Keys)
                    {
                        if (String.Compare(filterName, renrorel.FilteringConfig.FilteringConfig.QueryFilters[key].Name, false) == 0)
                        {
                            retVal = true;
                            break;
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

        /// <summary>
        /// Returns the key of the first ValuesMap pair whose text equals the input ignoring case or
        /// merely contains it, so map order decides: with "Audit Failure" listed before "Failure",
        /// input "failure" yields the first pair's key even though the second matches exactly. An
        /// empty string comes back when nothing matches.
        /// </summary>
        public static string GetValueForDefaultField(DisplayValues displayValues, string displayValue)
        {
            foreach (StringPair pair in displayValues.ValuesMap)
            {
                if (String.Compare(pair.Value, displayValue, true) == 0)

                {
                    return pair.Key;
                }

                if (pair.Value.ToLowerInvariant().Contains(displayValue.ToLowerInvariant()))
                {
                    return pair.Key;
                }

            }
            return "";
        }

        /// <summary>
        /// Normalises a typed value for its field type and returns an empty string when it does not
        /// parse. Times, date-times, integers and reals are reparsed and rewritten in
        /// current-culture form, so " 42 " becomes "42" while "1,000" fails as Numeric and gives
        /// "". Types without a case pass through unchanged.
        /// </summary>
        public static string VerifyFieldValue(string value, FieldType fieldType)
        {
            switch (fieldType)
            {
                case FieldType.Date:
                    DateTime dt;
                    string resultStr = "";
                    try
                    {
                        // The "d" format with a null provider means the current culture's short
                        // date pattern; a valid date is returned exactly as typed, and ParseExact
                        // throws on a mismatch, which the catch turns into "".
                        dt = DateTime.ParseExact(value, "d", null);
                        resultStr = value;
                    }
                    catch
                    {
                        resultStr = ""; ;
                    }
                    return resultStr;

                case FieldType.Time:
                    if (!DateTime.TryParse(value, out dt))
                    {
                        return "";
                    }
                    return dt.ToLongTimeString();

                case FieldType.DateTime:
                    if (!DateTime.TryParse(value, out dt))
                    {
                        return "";
                    }
                    return dt.ToString();

                case FieldType.Numeric:
                    int ret;
                    if (!int.TryParse(value, out ret))
                    {
                        return "";
                    }
                    return ret.ToString();
                case FieldType.Real:
                    double retD;
                    if (!double.TryParse(value, out retD))
                    {
                        return "";
                    }
                    return retD.ToString();

                default:
                    return value;
            }
        }
    }
}
