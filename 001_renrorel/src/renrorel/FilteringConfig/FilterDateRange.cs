/*
 * Builds lists of display strings for the date-range and relative pattern enums, and passes
 * month-name requests through to ScheduleHelper. Each list is built on first use from the enum's
 * names, leaves out the None member, and is then kept in a static field and handed back on every
 * later call.
 */
using System;
using System.Collections.Generic;

namespace renrorel.FilteringConfig
{
    internal class DateRangeTypes
    {
        public DateRangeTypes()
        {
        }
    }

    public class DateRangeHelper
    {
        private static List<string> DateRangePatternTypeNames;
        private static List<string> RelativePatternTypeNames;

        public static List<string> GetMonthTypeNames()
        {
            return ScheduleHelper.GetMonthTypeNames();
        }

        public static List<string> GetDateRangePatternTypeNames()
        {
            // The cached list itself is returned, so a caller that adds to or removes from it
            // changes what every later caller gets.
            if (DateRangePatternTypeNames != null)
            {
                return DateRangePatternTypeNames;
            }

            var names = Enum.GetNames(typeof(DateRangePatternType));
            var dateRangePatternTypes = new List<string>(names.Length);

            // Enum.GetNames orders names by underlying value, so the output keeps that order,
            // minus None.
            for (var i = 0; i < names.Length; i++)
            {
                var dayTypeParse = (DateRangePatternType)Enum.Parse(typeof(DateRangePatternType), names[i]);

                if (dayTypeParse != DateRangePatternType.None)
                {
                    dateRangePatternTypes.Add(dayTypeParse.GetDictionaryValue());
                }
            }
            
            // The cache is set only after the loop finishes, so an exception during the build
            // leaves it null and the next call rebuilds it.
            DateRangePatternTypeNames = dateRangePatternTypes;
            return dateRangePatternTypes;
        }
        
        public static List<string> GetRelativePatternTypeNames()
        {
            if (RelativePatternTypeNames != null)
            {
                return RelativePatternTypeNames;
            }

            var names = Enum.GetNames(typeof(RelativePatternType));
            var relativePatternTypes = new List<string>(names.Length);

            for (var i = 0; i < names.Length; i++)
            {
                var dayTypeParse = (RelativePatternType)Enum.Parse(typeof(RelativePatternType), names[i]);

                if (dayTypeParse != RelativePatternType.None)
                {
                    relativePatternTypes.Add(dayTypeParse.GetDictionaryValue());
                }
            }

            RelativePatternTypeNames = relativePatternTypes;
            return relativePatternTypes;
        }
    }
}
