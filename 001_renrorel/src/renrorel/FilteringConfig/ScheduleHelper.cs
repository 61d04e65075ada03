using System.Collections.Generic;

namespace renrorel.FilteringConfig
{
    public class ScheduleHelper
    {
        private static List<string> RecurrancePatternTypeNames;

        /// <summary>
        /// Gets the list of recurrance pattern names. Recurrance pattern names 
        /// are the text as it would appear in the program UI.
        /// </summary>
        /// <returns>Returns a recurrance pattern type names as a list of strings.</returns>
        public static List<string> GetRecurrancePatternTypeNames()
        {
            // If this was previously calculated, use the pre-calculated value, else calculate the value.
            if (RecurrancePatternTypeNames != null)
            {
                return RecurrancePatternTypeNames;
            }

            // Get the recurrance pattern type names.
            var ptnTypeNames = System.Enum.GetNames(typeof(RecurrancePatternType));
            var recurrancePatternTypeNames = new List<string>(ptnTypeNames.Length);

            for (var ndx = 0; ndx < ptnTypeNames.Length; ndx++)
            {
                var recurrancePatternType = (RecurrancePatternType)System.Enum.Parse(typeof(RecurrancePatternType), ptnTypeNames[ndx]);

                // Skip the zero value
                if (recurrancePatternType != RecurrancePatternType.None)
                {
                    recurrancePatternTypeNames.Add(recurrancePatternType.GetDictionaryValue());
                }
            }

            // Save the calculated value and return.
            RecurrancePatternTypeNames = recurrancePatternTypeNames;
            return recurrancePatternTypeNames;
        }

        private static List<string> MonthlyDayTypeNames;

        /// <summary>
        /// Gets the list of MonthlyDayTypes as they would appear in the program. 
        /// </summary>
        /// <returns>Returns monthly day types as a list of strings.</returns>
        public static List<string> GetMonthlyDayTypeNames()
        {
            // If this was previously calculated, use the pre-calculated value, else calculate the value.
            if (MonthlyDayTypeNames != null)
            {
                return MonthlyDayTypeNames;
            }

            // Get the monthly day type names.
            var ptnTypeNames = System.Enum.GetNames(typeof(MonthlyDayType));
            var monthlyDayTypeNames = new List<string>(ptnTypeNames.Length);

            for (var ndx = 0; ndx < ptnTypeNames.Length; ndx++)
            {
                var monthlyDayType = (MonthlyDayType)System.Enum.Parse(typeof(MonthlyDayType), ptnTypeNames[ndx]);

                // Skip the 'None' one
                if (monthlyDayType != MonthlyDayType.None)
                    monthlyDayTypeNames.Add(monthlyDayType.GetDictionaryValue());
            }

            // Save the calculated value and return.
            MonthlyDayTypeNames = monthlyDayTypeNames;
            return monthlyDayTypeNames;
        }

        private static List<string> MonthTypeNames;

        /// <summary>
        /// Gets the list of MonthTypes as they would appear in the program. 
        /// </summary>
        /// <returns>Returns the list of MonthTypes as a list of strings.</returns>
        public static List<string> GetMonthTypeNames()
        {
            // If this was previously calculated, use the pre-calculated value, else calculate the value.
            if (MonthTypeNames != null)
            {
                return MonthTypeNames;
            }

            // Get the Month type names.
            var ptnTypeNames = System.Enum.GetNames(typeof(MonthType));
            var monthTypeNames = new List<string>(ptnTypeNames.Length);

            for (var ndx = 0; ndx < ptnTypeNames.Length; ndx++)
            {
                var monthType = (MonthType)System.Enum.Parse(typeof(MonthType), ptnTypeNames[ndx]);

                // Skip the zero value
                if (monthType != MonthType.None)
                    monthTypeNames.Add(monthType.GetDictionaryValue());
            }

            // Save the calculated value and return.
            MonthTypeNames = monthTypeNames;
            return monthTypeNames;
        }

        private static List<string> DayOfWeekTypeNames;

        /// <summary>
        /// Gets list of Day of week as they would appear in the program. 
        /// </summary>
        /// <returns>Returns DayOfWeek as a list of strings.</returns>
        public static List<string> GetDayOfWeekTypeNames()
        {
            // If this was previously calculated, use the pre-calculated value, else calculate the value.
            if (DayOfWeekTypeNames != null)
            {
                return DayOfWeekTypeNames;
            }

            // Get the day of week type names.
            var ptnTypeNames = System.Enum.GetNames(typeof(DayOfWeekType));
            var dayOfWeekTypeNames = new List<string>(ptnTypeNames.Length);

            for (var ndx = 0; ndx < ptnTypeNames.Length; ndx++)
            {
                var dayOfWeekType = (DayOfWeekType)System.Enum.Parse(typeof(DayOfWeekType), ptnTypeNames[ndx]);

                // Skip the zero value
                if (dayOfWeekType != DayOfWeekType.None)
                    dayOfWeekTypeNames.Add(dayOfWeekType.GetDictionaryValue());
            }

            // Save the calculated value and return.
            ScheduleHelper.DayOfWeekTypeNames = dayOfWeekTypeNames;
            return dayOfWeekTypeNames;
        }

        /// <summary>
        /// Returns the recurrance patten type given a string with name of recurrance pattern.
        /// </summary>
        /// <param name="name">The name of the recurrance pattern.</param>
        /// <returns>Returns the recurrance pattern type.</returns>
        public static RecurrancePatternType GetRecurrancePatternTypeFromName(string name)
        {
            // Get the recurrance pattern type names.
            var ptnTypeNames = System.Enum.GetNames(typeof(RecurrancePatternType));

            for (var ndx = 0; ndx < ptnTypeNames.Length; ndx++)
            {
                var recurrancePatternType = (RecurrancePatternType)System.Enum.Parse(typeof(RecurrancePatternType), ptnTypeNames[ndx]);

                if (name == recurrancePatternType.GetDictionaryValue())
                    return recurrancePatternType;
            }

            // If we get this far something has gone wrong.
            return RecurrancePatternType.None;
        }

        /// <summary>
        /// Returns the monthly day type given a string with name of monthly day type.
        /// </summary>
        /// <param name="name">The name of the monthly day type.</param>
        /// <returns>Returns the monthly day type.</returns>
        public static MonthlyDayType GetMonthlyDayTypeFromName(string name)
        {
            // Get the monthly day type names.
            var ptnTypeNames = System.Enum.GetNames(typeof(MonthlyDayType));

            for (var ndx = 0; ndx < ptnTypeNames.Length; ndx++)
            {
                var monthlyDayType = (MonthlyDayType)System.Enum.Parse(typeof(MonthlyDayType), ptnTypeNames[ndx]);

                if (name == monthlyDayType.GetDictionaryValue())
                    return monthlyDayType;
            }

            // If we get this far something has gone wrong.
            return MonthlyDayType.None;
        }

        /// <summary>
        /// Returns the MonthType given a string with name of the MonthType.
        /// </summary>
        /// <param name="name">The name of MonthType.</param>
        /// <returns>Returns the Month type.</returns>
        public static MonthType GetMonthTypeFromName(string name)
        {
            // Get the month type names.
            var ptnTypeNames = System.Enum.GetNames(typeof(MonthType));

            for (var ndx = 0; ndx < ptnTypeNames.Length; ndx++)
            {
                var monthType = (MonthType)System.Enum.Parse(typeof(MonthType), ptnTypeNames[ndx]);

                if (name == monthType.GetDictionaryValue())
                    return monthType;
            }

            // If we get this far something has gone wrong.
            return MonthType.None;
        }

        /// <summary>
        /// Returns string name equivalent to MonthType.
        /// </summary>
        /// <param name="month">month as int.</param>
        /// <returns>Returns MonthType as a string.</returns>
        public static string GetMonthTypeFromValue(int month)
        {
            return ((MonthType)month).GetDictionaryValue();
        }

        /// <summary>
        /// Returns DayOfWeek type given a string with day.
        /// </summary>
        /// <param name="name">Day of week name as a string.</param>
        /// <returns>Returns the day of the week given string with day as a string.</returns>
        public static DayOfWeekType GetDayOfWeekTypeFromName(string name)
        {
            // Get the day of week type names.
            var ptnTypeNames = System.Enum.GetNames(typeof(DayOfWeekType));

            for (var ndx = 0; ndx < ptnTypeNames.Length; ndx++)
            {
                var monthType = (DayOfWeekType)System.Enum.Parse(typeof(DayOfWeekType), ptnTypeNames[ndx]);

                if (name == monthType.GetDictionaryValue())
                    return monthType;
            }

            // If we get this far something has gone wrong.
            return DayOfWeekType.None;
        }
    }
}
