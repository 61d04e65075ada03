/*
 * Date helpers that find a day in the month of currentDate: the first or last given weekday, the
 * nth working day, the last working day, the nth weekend day and the last weekend day. Each helper
 * builds a DateTime on the first or last day of that month, keeping hour, minute and second but
 * dropping milliseconds, then steps one day at a time until its rule holds.
 */
using System;
using renrorel.FilteringConfig;

namespace renrorel.Reporting
{
    public class ScheduleUtils
    {
        /// <summary>
        /// Steps forward from day 1 at most six times; if day 1 is a Wednesday and dow is Friday,
        /// it returns day 3.
        /// </summary>
        public static DateTime GetFirstDOWOfMonth(DateTime currentDate, DayOfWeek dow)
        {
            DateTime fday = new DateTime(
                currentDate.Year,
                currentDate.Month,
                1,
                currentDate.Hour,
                currentDate.Minute,
                currentDate.Second);

            while (fday.DayOfWeek != dow)
            {
                fday = fday.AddDays(1);
            }

            return fday;
        }

        /// <summary>
        /// Mirror of GetFirstDOWOfMonth, walking back from the last day that DaysInMonth reports.
        /// </summary>
        public static DateTime GetLastDOWOfMonth(DateTime currentDate, DayOfWeek dow)
        {
            DateTime lday = new DateTime(
                currentDate.Year,
                currentDate.Month,
                DateTime.DaysInMonth(currentDate.Year, currentDate.Month),
                currentDate.Hour,
                currentDate.Minute,
                currentDate.Second);

            while (lday.DayOfWeek != dow)
            {
                lday = lday.AddDays(-1);
            }

            return lday;
        }

        public static DateTime GetFirstWorkingDayOfMonth(DateTime currentDate, MonthlyDayType xDay)
        {
            DateTime fday = new DateTime(
                currentDate.Year,
                currentDate.Month,
                1,
                currentDate.Hour,
                currentDate.Minute,
                currentDate.Second);

            // The integer value of xDay is the ordinal n, and i rises only when the day being left
            // is Monday to Friday, so n-1 weekdays are passed. For a month starting Saturday with
            // n = 2, Saturday and Sunday add nothing, Monday makes i = 2, and fday ends on Tuesday
            // the 4th.
            for (int i = 1; i < (int)xDay; fday = fday.AddDays(1))
            {
                if (fday.DayOfWeek != DayOfWeek.Saturday && fday.DayOfWeek != DayOfWeek.Sunday)
                    i++;
            }

            while (fday.DayOfWeek == DayOfWeek.Saturday
                || fday.DayOfWeek == DayOfWeek.Sunday)
            {
                fday = fday.AddDays(1);
            }

            return fday;
        }

        public static DateTime GetLastWorkingDayOfMonth(DateTime currentDate)
        {
            DateTime lday = new DateTime(
                currentDate.Year,
                currentDate.Month,
                DateTime.DaysInMonth(currentDate.Year, currentDate.Month),
                currentDate.Hour,
                currentDate.Minute,
                currentDate.Second);

            while (lday.DayOfWeek == DayOfWeek.Saturday
                || lday.DayOfWeek == DayOfWeek.Sunday)
            {
                lday = lday.AddDays(-1);
            }

            return lday;
        }

        public static DateTime GetFirstWeekendDayOfMonth(DateTime currentDate, MonthlyDayType xDay)
        {
            DateTime firstSaturday = ScheduleUtils.GetFirstDOWOfMonth(currentDate, DayOfWeek.Saturday);
            DateTime firstSunday = ScheduleUtils.GetFirstDOWOfMonth(currentDate, DayOfWeek.Sunday);

            // Starts at whichever weekend day comes first; a month starting on Sunday begins at
            // day 1, not at Saturday the 7th.
            DateTime d = (firstSaturday < firstSunday) ? firstSaturday : firstSunday;

            // Each further ordinal moves to the next Saturday or Sunday; from Sunday the 1st, n =
            // 2 gives Saturday the 7th and n = 3 gives Sunday the 8th.
            for (int i = 1; i < (int)xDay; i++)
            {
                d = d.AddDays(1);
                while (d.DayOfWeek != DayOfWeek.Saturday && d.DayOfWeek != DayOfWeek.Sunday)
                {
                    d = d.AddDays(1);
                }
            }

            return d;
        }

        public static DateTime GetLastWeekendDayOfMonth(DateTime currentDate)
        {
            DateTime lday = new DateTime(
                currentDate.Year,
                currentDate.Month,
                DateTime.DaysInMonth(currentDate.Year, currentDate.Month),
                currentDate.Hour,
                currentDate.Minute,
                currentDate.Second);

            while (lday.DayOfWeek != DayOfWeek.Saturday && lday.DayOfWeek != DayOfWeek.Sunday)
            {
                lday = lday.AddDays(-1);
            }

            return lday;
            
        }
    }
}
