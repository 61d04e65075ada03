/*
 * Turns enum values into display text in two ways. GetStringValue reads a StringValueAttribute
 * placed on the enum member by reflection. GetDictionaryValue ignores attributes and instead picks
 * the enum type by its simple name, then maps each member through a switch to a string from the
 * Resources, ScheduleNames or DateRangeNames resource classes. Both are extension methods, so
 * callers write value.GetStringValue() on any enum. An unmatched type or member gives null from
 * the first and an empty string from the second.
 */
using System;
using System.Reflection;
using renrorel.RulesConfig;
using renrorel.Properties;

namespace renrorel.FilteringConfig
{
    /// <summary>
    /// Carries the text that GetStringValue returns for an enum member; the parameterless
    /// constructor stores string.Empty, not null.
    /// </summary>
    public class StringValueAttribute : System.Attribute
    {
        public string StringValue { get; protected set; }
        public StringValueAttribute(string value)
        {
            StringValue = value;
        }
        public StringValueAttribute()
        {
            StringValue = string.Empty;
        }
    }

    /// <summary>
    /// DictionaryValue has a protected setter and the only constructor sets it to string.Empty, so
    /// only a derived class can give it other text; GetDictionaryValue below never reads this
    /// attribute.
    /// </summary>
    public class DictionaryValueAttribute : System.Attribute
    {
        public string DictionaryValue { get;protected set; }

        public DictionaryValueAttribute()
        {
            DictionaryValue = string.Empty;
        }
    }

    public static class EnumExtension
    {
        /// <summary>
        /// Finds the enum field whose name matches value.ToString() and returns the text of its
        /// first StringValueAttribute, or null when the member has none.
        /// </summary>
        public static string GetStringValue(this Enum value)
        {
            Type type = value.GetType();
            // The value must be a single named member: ToString of a named member gives its field
            // name, which is what GetField needs to find the field.
            FieldInfo fieldInfo = type.GetField(value.ToString());
            // Passing false reads only attributes declared on the field itself.
            StringValueAttribute[] attribs = fieldInfo.GetCustomAttributes(
                typeof(StringValueAttribute), false) as StringValueAttribute[];
            // When several attributes are present, only the first one found is used.
            if (attribs.Length > 0)
            {
                return attribs[0].StringValue;
            }
            return null;
        }

        /// <summary>
        /// Gets the value of the Dictionary.
        /// </summary>
        /// <param name="value">The value of the enum.</param>
        /// <returns>If the value is found returns its value from Dictionary,
        /// otherwise empty string will be returned.</returns>
        public static string GetDictionaryValue(this Enum value)
        {
            // Matching is on Type.Name, the simple name without namespace, so the cast in each
            // branch succeeds only when the value really is that enum type. For example
            // MonthType.March has type name "MonthType", enters that branch and returns
            // ScheduleNames.March.
            Type type = value.GetType();
            if (type.Name == "LineLinkOperator")
            {
                // Casting to object and back unboxes the Enum parameter into the concrete enum,
                // which a direct cast from Enum does not allow.
                LineLinkOperator op = (LineLinkOperator)(object)value;
                switch (op)
                {
                    case LineLinkOperator.And: return Resources.And;
                    case LineLinkOperator.AndNot: return Resources.AndNot;
                    case LineLinkOperator.Or: return Resources.Or;
                    case LineLinkOperator.OrNot: return Resources.OrNot;
                    default: return "";
                }
            }
            else if (type.Name == "FieldOperator")
            {
                FieldOperator op = (FieldOperator)(object)value;
                switch (op)
                {
                    case FieldOperator.Contains: return Resources.Contains;
                    case FieldOperator.Equal: return Resources.Equal;
                    case FieldOperator.GreaterThan: return Resources.GreaterThan;
                    case FieldOperator.LessThan: return Resources.LessThan;
                    case FieldOperator.Like: return Resources.Like;
                    case FieldOperator.Occured: return Resources.Occured;
                    // ValueInSet maps to the ValueInList resource, so the resource key does not
                    // match the member name here.
                    case FieldOperator.ValueInSet: return Resources.ValueInList;
                    default: return "";
                }
            }
            else if (type.Name == "ChartType")
            {
                ChartType chartType = (ChartType)(object)value;
                switch (chartType)
                {
                    case ChartType.Pie: return Resources.ChartTypePie;
                    case ChartType.Bars: return Resources.ChartTypeBars;
                    case ChartType.Line: return Resources.ChartTypeLine;
                    default: return "";
                };
            }
            else if (type.Name == "ChartPosition")
            {
                ChartPosition position = (ChartPosition)(object)value;
                switch (position)
                {
                    case ChartPosition.Top: return Resources.ChartPositionTop;
                    case ChartPosition.Bottom: return Resources.ChartPositionBottom;
                    default: return "";
                };
            }
            else if (type.Name == "RecurrancePatternType")
            {
                RecurrancePatternType recurranceType = (RecurrancePatternType)(object)value;
                switch (recurranceType)
                {
                    // The schedule and date range branches read from the ScheduleNames and
                    // DateRangeNames classes rather than Resources.
                    case RecurrancePatternType.Daily: return Properties.ScheduleNames.Daily;
                    case RecurrancePatternType.Weekly: return Properties.ScheduleNames.Weekly;
                    case RecurrancePatternType.Monthly: return Properties.ScheduleNames.Monthly;
                    default: return "";
                };
            }
            else if (type.Name == "MonthlyDayType")
            {
                MonthlyDayType dayType = (MonthlyDayType)(object)value;
                switch (dayType)
                {
                    case MonthlyDayType.First: return Properties.ScheduleNames.First;
                    case MonthlyDayType.Second: return Properties.ScheduleNames.Second;
                    case MonthlyDayType.Third: return Properties.ScheduleNames.Third;
                    case MonthlyDayType.Fourth: return Properties.ScheduleNames.Fourth;
                    case MonthlyDayType.Last: return Properties.ScheduleNames.Last;
                    default: return "";
                }
            }
            else if (type.Name == "MonthType")
            {
                MonthType monthType = (MonthType)(object)value;
                switch (monthType)
                {
                    case MonthType.January: return Properties.ScheduleNames.January;
                    case MonthType.February: return Properties.ScheduleNames.February;
                    case MonthType.March: return Properties.ScheduleNames.March;
                    case MonthType.April: return Properties.ScheduleNames.April;
                    case MonthType.May: return Properties.ScheduleNames.May;
                    case MonthType.June: return Properties.ScheduleNames.June;
                    case MonthType.July: return Properties.ScheduleNames.July;
                    case MonthType.August: return Properties.ScheduleNames.August;
                    case MonthType.September: return Properties.ScheduleNames.September;
                    case MonthType.October: return Properties.ScheduleNames.October;
                    case MonthType.November: return Properties.ScheduleNames.November;
                    case MonthType.December: return Properties.ScheduleNames.December;
                    default: return "";
                };
            }
            else if (type.Name == "DayOfWeekType")
            {
                DayOfWeekType dayOfWeekType = (DayOfWeekType)(object)value;
                switch (dayOfWeekType)
                {
                    case DayOfWeekType.Day: return Properties.ScheduleNames.Day;
                    case DayOfWeekType.WeekDay: return Properties.ScheduleNames.Weekday;
                    case DayOfWeekType.WeekendDay: return Properties.ScheduleNames.WeekendDay;
                    case DayOfWeekType.Sunday: return Properties.ScheduleNames.Sunday;
                    case DayOfWeekType.Monday: return Properties.ScheduleNames.Monday;
                    case DayOfWeekType.Tuesday: return Properties.ScheduleNames.Tuesday;
                    case DayOfWeekType.Wednesday: return Properties.ScheduleNames.Wednesday;
                    case DayOfWeekType.Thursday: return Properties.ScheduleNames.Thursday;
                    case DayOfWeekType.Friday: return Properties.ScheduleNames.Friday;
                    case DayOfWeekType.Saturday: return Properties.ScheduleNames.Saturday;                    
                    default: return "";
                };
            }
            else if (type.Name == "Classifications")
            {
                // Type.Name of a nested type leaves out the outer class, so the nested
                // Rule.Classifications enum is matched by the plain name "Classifications".
                Rule.Classifications classiffication = (Rule.Classifications)(object)value;
                switch (classiffication)
                {
                    case Rule.Classifications.Critical: return Resources.Classification_Critical;
                    case Rule.Classifications.High: return Resources.Classification_High;
                    case Rule.Classifications.Medium: return Resources.Classification_Medium;
                    case Rule.Classifications.Low: return Resources.Classification_Low;
                    case Rule.Classifications.Unclassified: return Resources.Classification_Unclassified;
                    case Rule.Classifications.Noise: return Resources.Classification_Noise;
                    default: return "";
                };
            }
            else if (type.Name == "DateRangePatternType") 
            {
                DateRangePatternType patternType = (DateRangePatternType)(object)value;
                switch (patternType)
                {
                    case DateRangePatternType.AllTime: return Properties.DateRangeNames.AllTime;
                    case DateRangePatternType.Relative: return Properties.DateRangeNames.Relative;
                    case DateRangePatternType.Day: return Properties.DateRangeNames.Day;
                    case DateRangePatternType.Month: return Properties.DateRangeNames.Month;
                    case DateRangePatternType.DateRange: return Properties.DateRangeNames.DateRange;
                    default: return "";
                }
            }
            else if (type.Name == "RelativePatternType")
            {
                RelativePatternType patternType = (RelativePatternType)(object)value;
                switch (patternType)
                {
                    case RelativePatternType.Today: return Properties.DateRangeNames.Today;
                    case RelativePatternType.Yesterday: return Properties.DateRangeNames.Yesterday;
                    case RelativePatternType.Last7Days: return Properties.DateRangeNames.Last7Days;
                    case RelativePatternType.ThisMonth: return Properties.DateRangeNames.ThisMonth;
                    case RelativePatternType.LastMonth: return Properties.DateRangeNames.LastMonth;
                    default: return "";
                }
            }
            else if (type.Name == "TimeInterval")
            {
                TimeInterval interval = (TimeInterval)(object)value;
                // This switch has no default case, so a TimeInterval member not listed falls out
                // of the switch and reaches the final return of an empty string.
                switch (interval)
                {
                    case TimeInterval.Today: return Resources.TimeInterval_Today;
                    case TimeInterval.Yesterday: return Resources.TimeInterval_Yesterday;
                    case TimeInterval.Last7Days: return Resources.TimeInterval_Last7Days;
                    case TimeInterval.Last30Days: return Resources.TimeInterval_Last30Days;
                    case TimeInterval.ThisMonth: return Resources.TimeInterval_ThisMonth;
                    case TimeInterval.LastMonth: return Resources.TimeInterval_LastMonth;
                    case TimeInterval.ThisYear: return Resources.TimeInterval_ThisYear;
                }
            }

            // Reached for any enum type not named above and for unlisted TimeInterval members.
            return string.Empty;
        }
    }
}
