/*
 * Works out when a report is next due, from a first generation time and a daily, weekly or monthly
 * recurrence rule, and carries the email recipients for the result. GetNextGenerationDate returns
 * GenerationTime while it lies in the future. Otherwise it passes the local current time and
 * GenerationTime by reference to the adjuster for RPatternType, which moves the date forward to
 * the first occurrence at or after now. Only the pattern object that matches RPatternType is read,
 * and wherever a date is rebuilt here it takes GenerationTime's hour, minute and second. Copy
 * duplicates the schedule, its pattern objects and its recipient lists, so changing the copy
 * leaves the source untouched.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using renrorel.FilteringConfig;

namespace renrorel.Reporting
{
    /// <summary>
    /// Schedule state; GenerationTime serves both as the anchor the recurrence counts from and as
    /// the source of the time of day.
    /// </summary>
    public class ReportSchedule
    {
        /// <summary>
        /// Carried over by Copy; nothing in this class reads it.
        /// </summary>
        public bool IsInherited { get; set; }

        /// <summary>
        /// Anchor for every recurrence calculation: the daily, weekly and monthly intervals are
        /// counted from it, and its hour, minute and second become the time of each rebuilt
        /// occurrence.
        /// </summary>
        public DateTime GenerationTime { get; set; }
        /// <summary>
        /// Selects which of the three pattern properties GetNextGenerationDate reads; a value other
        /// than Daily, Weekly or Monthly makes it return GenerationTime unchanged.
        /// </summary>
        public RecurrancePatternType RPatternType { get; set; }

        /// <summary>
        /// Only the property matching RPatternType needs to be set; the pattern constructor fills
        /// just that one and leaves the others null.
        /// </summary>
        public RecurrancePatternDaily DailyPattern { get; set; }
        public RecurrancePatternWeekly WeeklyPattern { get; set; }
        public RecurrancePatternMonthly MonthlyPattern { get; set; }

        public bool SendByEmail { get; set; }
        /// <summary>
        /// Recipient ids. The parameterless constructor starts them empty, the pattern constructor
        /// leaves them null, and Copy rebuilds each list only when it is not null.
        /// </summary>
        public List<Guid> EmailGroups { get; set; }
        public List<Guid> EmailUsers { get; set; }

        /// <summary>
        /// Starts with no pattern and a GenerationTime in 1800, so the first call to
        /// GetNextGenerationDate falls through to the adjuster for RPatternType instead of
        /// returning the anchor.
        /// </summary>
        public ReportSchedule()
        {
            IsInherited = false;
            EmailGroups = new List<Guid>();
            EmailUsers = new List<Guid>();
            GenerationTime = new DateTime(1800, 1, 1);
        }

        /// <summary>
        /// Stores pattern in the property that matches patternType. The cast throws
        /// InvalidCastException if the object belongs to another pattern subclass, and an unlisted
        /// patternType stores no pattern.
        /// </summary>
        public ReportSchedule(DateTime generationTime, RecurrancePatternType patternType, RecurrancePattern pattern)
        {
            this.IsInherited = false;
            this.GenerationTime = generationTime;
            this.RPatternType = patternType;

            switch (patternType)
            {
                case RecurrancePatternType.Daily:
                    this.DailyPattern = (RecurrancePatternDaily)pattern;
                    break;
                case RecurrancePatternType.Weekly:
                    this.WeeklyPattern = (RecurrancePatternWeekly)pattern;
                    break;
                case RecurrancePatternType.Monthly:
                    this.MonthlyPattern = (RecurrancePatternMonthly)pattern;
                    break;
            }
        }

        /// <summary>
        /// Each pattern is copied through its own Copy and each recipient list is rebuilt, so the
        /// copy's lists and weekly day list can change without touching this instance; Guid is a
        /// value type, so the ids themselves are copied.
        /// </summary>
        public ReportSchedule Copy()
        {
            ReportSchedule copy = new ReportSchedule();
            copy.IsInherited = this.IsInherited;
            copy.GenerationTime = this.GenerationTime;
            copy.RPatternType = this.RPatternType;
            if (this.DailyPattern != null)
                copy.DailyPattern = this.DailyPattern.Copy();
            if (this.WeeklyPattern != null)
                copy.WeeklyPattern = this.WeeklyPattern.Copy();
            if (this.MonthlyPattern != null)
                copy.MonthlyPattern = this.MonthlyPattern.Copy();

            copy.SendByEmail = SendByEmail;
            if (this.EmailGroups != null)
                copy.EmailGroups = new List<Guid>(this.EmailGroups);
            if (this.EmailUsers != null)
                copy.EmailUsers = new List<Guid>(this.EmailUsers);
            
            return copy;
        }

        /// <summary>
        /// Every call recalculates from the same anchor rather than from the date returned last
        /// time, so repeated calls move forward only as the clock does.
        /// </summary>
        public DateTime GetNextGenerationDate()
        {
            DateTime nextDate = GenerationTime;
            DateTime currentDate = DateTime.Now;
            if (nextDate > currentDate)
            {
                return nextDate;
            }
            // Each adjuster receives both dates by reference and leaves its answer in nextDate.
            if (RPatternType == RecurrancePatternType.Daily)
                AdjustNextDateForDailyPattern(ref currentDate, ref nextDate);
            else if (RPatternType == RecurrancePatternType.Weekly)
                AdjustNextDateForWeeklyPattern(ref currentDate, ref nextDate);
            else if (RPatternType == RecurrancePatternType.Monthly)
                AdjustNextDateForMonthlyPattern(ref currentDate, ref nextDate);
            return nextDate;
        }

        /// <summary>
        /// With IsEveryDay, the answer is today at the anchor's time, or tomorrow if that time has
        /// passed: an anchor at 09:00 and now at 10:30 gives tomorrow at 09:00. Otherwise it steps
        /// from the anchor in jumps of EveryX days, so an anchor of Jan 1 09:00 with EveryX 3 and
        /// now Jan 8 10:00 visits Jan 4 and Jan 7 and stops at Jan 10 09:00.
        /// </summary>
        private void AdjustNextDateForDailyPattern(ref DateTime currentDate, ref DateTime nextDate)
        {
            if (DailyPattern.IsEveryDay)
            {
                nextDate = new DateTime(currentDate.Year, currentDate.Month, currentDate.Day, nextDate.Hour, nextDate.Minute, nextDate.Second);
                if (currentDate > nextDate)
                    nextDate = nextDate.AddDays(1);
            }
            else
            {
                while (nextDate < currentDate)
                    nextDate = nextDate.AddDays(DailyPattern.EveryX);
            }
        }

        /// <summary>
        /// Finds the next selected weekday in a week that lies a whole multiple of EveryX weeks
        /// after the anchor's week, with weeks running Sunday to Saturday.
        /// </summary>
        private void AdjustNextDateForWeeklyPattern(ref DateTime currentDate, ref DateTime nextDate)
        {
            // Walks back to the Sunday of the current week; the time of day carried along here is
            // unused, because only the date parts are read below.
            DateTime weekStart = currentDate;
            while (weekStart.DayOfWeek != DayOfWeek.Sunday)
                weekStart = weekStart.AddDays(-1);
            // Whole weeks between the anchor's Sunday and this Sunday; both sides are midnight
            // Sundays, so the day count divides by 7 exactly.
            int weeksFromFirst = (weekStart.Date - nextDate.Date.AddDays(-(int)nextDate.DayOfWeek)).Days / 7;
            // Moves forward to the nearest week whose distance from the anchor week is a multiple
            // of EveryX. With EveryX 2 and weeksFromFirst 5, 5 % 2 is 1 and (2 - 1) % 2 is 1, so
            // one week is added to reach week 6; with weeksFromFirst 4 the outer modulo turns 2
            // into 0 and the current week is kept.
            weekStart = weekStart.AddDays(7 * ((this.WeeklyPattern.EveryX - weeksFromFirst % this.WeeklyPattern.EveryX) % this.WeeklyPattern.EveryX));

            // Bit i marks a selected day, indexed by the DayOfWeek value with Sunday as 0, which
            // matches the day offset from weekStart; a day listed twice just sets the same bit
            // again.
            BitArray ba = new BitArray(7);
            foreach (DayOfWeek dow in this.WeeklyPattern.SelectedWeekDays)
                ba.Set((int)dow, true);

            // Takes the earliest selected day in the chosen week that is not before now. If the
            // week was moved forward, every day in it is in the future, so the first selected day
            // wins.
            for (int i = 0; i < 7; i++)
            {
                DateTime theDate = weekStart.AddDays(i);
                if (ba[i])
                {
                    DateTime da = new DateTime(theDate.Year, theDate.Month, theDate.Day, nextDate.Hour, nextDate.Minute, nextDate.Second);
                    if (da >= currentDate)
                    {
                        nextDate = da;
                        return;
                    }
                }
            }
            // Reached when every selected day of the chosen week has passed. The next eligible
            // week is EveryX weeks later, so its first selected day is returned; with no day
            // selected, nextDate stays GenerationTime.
            for (int i = 0; i < 7; i++)
            {
                if (ba[i])
                {
                    DateTime theDate = weekStart.AddDays(i + 7 * this.WeeklyPattern.EveryX);
                    nextDate = new DateTime(theDate.Year, theDate.Month, theDate.Day, nextDate.Hour, nextDate.Minute, nextDate.Second);
                    return;
                }
            }
        }

        /// <summary>
        /// Numeric-day rules pick day NumericDay of each EveryX-th month after the anchor.
        /// Named-day rules pick an ordinal, First to Fourth or Last, of a day kind: Day, WeekDay,
        /// WeekendDay or a named weekday.
        /// </summary>
        private void AdjustNextDateForMonthlyPattern(ref DateTime currentDate, ref DateTime nextDate)
        {
            // Steps by EveryX months until nextDate reaches the current month, comparing year * 12
            // + month so a change of year counts correctly: anchor 2023-11, EveryX 3 and now
            // 2024-05 step to 2024-02 and then 2024-05. AddMonths clamps a day missing from the
            // target month to that month's last day.
            while (currentDate.Year * 12 + currentDate.Month > nextDate.Year * 12 + nextDate.Month)
                nextDate = nextDate.AddMonths(this.MonthlyPattern.EveryX);
            if (this.MonthlyPattern.IsNumericDay == true)
            {
                // Skips months too short for NumericDay, so day 31 landing in April moves on to
                // May when EveryX is 1. When EveryX is a multiple of 12, every step lands on the
                // same calendar month and skipping would never end for a day such as 31 in a
                // 30-day month, so the day is clamped instead.
                while (this.MonthlyPattern.EveryX % 12 != 0 && this.MonthlyPattern.NumericDay > DateTime.DaysInMonth(nextDate.Year, nextDate.Month))
                    nextDate = nextDate.AddMonths(this.MonthlyPattern.EveryX);
                // Clamps to the month's length, which only takes effect when EveryX is a multiple
                // of 12: NumericDay 29 in February 2023 becomes the 28th.
                nextDate = new DateTime(nextDate.Year, nextDate.Month, Math.Min(this.MonthlyPattern.NumericDay, DateTime.DaysInMonth(nextDate.Year, nextDate.Month)), nextDate.Hour, nextDate.Minute, nextDate.Second);
                // The chosen day has already passed, so the next eligible month is taken and the
                // method calls itself to apply the short-month skip and the clamp again.
                if (currentDate > nextDate)
                {
                    nextDate = nextDate.AddMonths(this.MonthlyPattern.EveryX);
                    AdjustNextDateForMonthlyPattern(ref currentDate, ref nextDate);
                }
            }
            else
            {
                // For Day, the ordinal is read as day number 1 to 4; these days exist in every
                // month, so AddMonths keeps them without the date being rebuilt.
                if (this.MonthlyPattern.NamedDay.OrdinalDay == MonthlyDayType.First)
                {
                    if (this.MonthlyPattern.NamedDay.WeekDay == DayOfWeekType.Day)
                    {
                        nextDate = new DateTime(nextDate.Year, nextDate.Month, 1, nextDate.Hour, nextDate.Minute, nextDate.Second);
                        while (currentDate > nextDate)
                            nextDate = nextDate.AddMonths(this.MonthlyPattern.EveryX);
                    }
                    else if (this.MonthlyPattern.NamedDay.WeekDay == DayOfWeekType.WeekDay)
                    {
                        // The helper is called again after each step because AddMonths keeps the
                        // previous day number, which in the new month is generally not the wanted
                        // ordinal day.
                        nextDate = ScheduleUtils.GetFirstWorkingDayOfMonth(nextDate, MonthlyDayType.First);
                        while (currentDate > nextDate)
                        {
                            nextDate = nextDate.AddMonths(this.MonthlyPattern.EveryX);
                            nextDate = ScheduleUtils.GetFirstWorkingDayOfMonth(nextDate, MonthlyDayType.First);
                        }
                    }
                    else if (this.MonthlyPattern.NamedDay.WeekDay == DayOfWeekType.WeekendDay)
                    {
                        nextDate = ScheduleUtils.GetFirstWeekendDayOfMonth(nextDate, MonthlyDayType.First);
                        while (currentDate > nextDate)
                        {
                            nextDate = nextDate.AddMonths(this.MonthlyPattern.EveryX);
                            nextDate = ScheduleUtils.GetFirstWeekendDayOfMonth(nextDate, MonthlyDayType.First);
                        }
                    }
                    else if (this.MonthlyPattern.NamedDay.WeekDay != DayOfWeekType.Day)
                    {
                        // Catches every value other than Day, WeekDay and WeekendDay. The value is
                        // converted by name, so it must share its name with a System.DayOfWeek
                        // member or Enum.Parse throws ArgumentException.
                        nextDate = ScheduleUtils.GetFirstDOWOfMonth(nextDate, (DayOfWeek)Enum.Parse(typeof(DayOfWeek), this.MonthlyPattern.NamedDay.WeekDay.ToString()));
                        while (currentDate > nextDate)
                        {
                            nextDate = nextDate.AddMonths(this.MonthlyPattern.EveryX);
                            nextDate = ScheduleUtils.GetFirstDOWOfMonth(nextDate, (DayOfWeek)Enum.Parse(typeof(DayOfWeek), this.MonthlyPattern.NamedDay.WeekDay.ToString()));
                        }
                    }
                }
                else if (this.MonthlyPattern.NamedDay.OrdinalDay == MonthlyDayType.Second)
                {
                    if (this.MonthlyPattern.NamedDay.WeekDay == DayOfWeekType.Day)
                    {
                        nextDate = new DateTime(nextDate.Year, nextDate.Month, 2, nextDate.Hour, nextDate.Minute, nextDate.Second);
                        while (currentDate > nextDate)
                            nextDate = nextDate.AddMonths(this.MonthlyPattern.EveryX);
                    }
                    else if (this.MonthlyPattern.NamedDay.WeekDay == DayOfWeekType.WeekDay)
                    {
                        nextDate = ScheduleUtils.GetFirstWorkingDayOfMonth(nextDate, MonthlyDayType.Second);
                        while (currentDate > nextDate)
                        {
                            nextDate = nextDate.AddMonths(this.MonthlyPattern.EveryX);
                            nextDate = ScheduleUtils.GetFirstWorkingDayOfMonth(nextDate, MonthlyDayType.Second);
                        }
                    }
                    else if (this.MonthlyPattern.NamedDay.WeekDay == DayOfWeekType.WeekendDay)
                    {
                        nextDate = ScheduleUtils.GetFirstWeekendDayOfMonth(nextDate, MonthlyDayType.Second);
                        while (currentDate > nextDate)
                        {
                            nextDate = nextDate.AddMonths(this.MonthlyPattern.EveryX);
                            nextDate = ScheduleUtils.GetFirstWeekendDayOfMonth(nextDate, MonthlyDayType.Second);
                        }
                    }
                    else if (this.MonthlyPattern.NamedDay.WeekDay != DayOfWeekType.Day)
                    {
                        // The second occurrence of a weekday is the first one plus 7 days: a first
                        // Monday on the 3rd gives the 10th. Third and fourth add 14 and 21 days,
                        // and since the first falls within days 1 to 7, the fourth is at most the
                        // 28th and stays inside the month.
                        nextDate = ScheduleUtils.GetFirstDOWOfMonth(nextDate, (DayOfWeek)Enum.Parse(typeof(DayOfWeek), this.MonthlyPattern.NamedDay.WeekDay.ToString())).AddDays(7);
                        while (currentDate > nextDate)
                        {
                            nextDate = nextDate.AddMonths(this.MonthlyPattern.EveryX);
                            nextDate = ScheduleUtils.GetFirstDOWOfMonth(nextDate, (DayOfWeek)Enum.Parse(typeof(DayOfWeek), this.MonthlyPattern.NamedDay.WeekDay.ToString())).AddDays(7);
                        }
                    }
                }
                else if (this.MonthlyPattern.NamedDay.OrdinalDay == MonthlyDayType.Third)
                {
                    if (this.MonthlyPattern.NamedDay.WeekDay == DayOfWeekType.Day)
                    {
                        nextDate = new DateTime(nextDate.Year, nextDate.Month, 3, nextDate.Hour, nextDate.Minute, nextDate.Second);
                        while (currentDate > nextDate)
                            nextDate = nextDate.AddMonths(this.MonthlyPattern.EveryX);
                    }
                    else if (this.MonthlyPattern.NamedDay.WeekDay == DayOfWeekType.WeekDay)
                    {
                        nextDate = ScheduleUtils.GetFirstWorkingDayOfMonth(nextDate, MonthlyDayType.Third);
                        while (currentDate > nextDate)
                        {
                            nextDate = nextDate.AddMonths(this.MonthlyPattern.EveryX);
                            nextDate = ScheduleUtils.GetFirstWorkingDayOfMonth(nextDate, MonthlyDayType.Third);
                        }
                    }
                    else if (this.MonthlyPattern.NamedDay.WeekDay == DayOfWeekType.WeekendDay)
                    {
                        nextDate = ScheduleUtils.GetFirstWeekendDayOfMonth(nextDate, MonthlyDayType.Third);
                        while (currentDate > nextDate)
                        {
                            nextDate = nextDate.AddMonths(this.MonthlyPattern.EveryX);
                            nextDate = ScheduleUtils.GetFirstWeekendDayOfMonth(nextDate, MonthlyDayType.Third);
                        }
                    }
                    else if (this.MonthlyPattern.NamedDay.WeekDay != DayOfWeekType.Day)
                    {
                        nextDate = ScheduleUtils.GetFirstDOWOfMonth(nextDate, (DayOfWeek)Enum.Parse(typeof(DayOfWeek), this.MonthlyPattern.NamedDay.WeekDay.ToString())).AddDays(14);
                        while (currentDate > nextDate)
                        {
                            nextDate = nextDate.AddMonths(this.MonthlyPattern.EveryX);
                            nextDate = ScheduleUtils.GetFirstDOWOfMonth(nextDate, (DayOfWeek)Enum.Parse(typeof(DayOfWeek), this.MonthlyPattern.NamedDay.WeekDay.ToString())).AddDays(14);
                        }
                    }
                }
                else if (this.MonthlyPattern.NamedDay.OrdinalDay == MonthlyDayType.Fourth)
                {
                    if (this.MonthlyPattern.NamedDay.WeekDay == DayOfWeekType.Day)
                    {
                        nextDate = new DateTime(nextDate.Year, nextDate.Month, 4, nextDate.Hour, nextDate.Minute, nextDate.Second);
                        while (currentDate > nextDate)
                            nextDate = nextDate.AddMonths(this.MonthlyPattern.EveryX);
                    }
                    else if (this.MonthlyPattern.NamedDay.WeekDay == DayOfWeekType.WeekDay)
                    {
                        nextDate = ScheduleUtils.GetFirstWorkingDayOfMonth(nextDate, MonthlyDayType.Fourth);
                        while (currentDate > nextDate)
                        {
                            nextDate = nextDate.AddMonths(this.MonthlyPattern.EveryX);
                            nextDate = ScheduleUtils.GetFirstWorkingDayOfMonth(nextDate, MonthlyDayType.Fourth);
                        }
                    }
                    else if (this.MonthlyPattern.NamedDay.WeekDay == DayOfWeekType.WeekendDay)
                    {
                        nextDate = ScheduleUtils.GetFirstWeekendDayOfMonth(nextDate, MonthlyDayType.Fourth);
                        while (currentDate > nextDate)
                        {
                            nextDate = nextDate.AddMonths(this.MonthlyPattern.EveryX);
                            nextDate = ScheduleUtils.GetFirstWeekendDayOfMonth(nextDate, MonthlyDayType.Fourth);
                        }
                    }
                    else if (this.MonthlyPattern.NamedDay.WeekDay != DayOfWeekType.Day)
                    {
                        nextDate = ScheduleUtils.GetFirstDOWOfMonth(nextDate, (DayOfWeek)Enum.Parse(typeof(DayOfWeek), this.MonthlyPattern.NamedDay.WeekDay.ToString())).AddDays(21);
                        while (currentDate > nextDate)
                        {
                            nextDate = nextDate.AddMonths(this.MonthlyPattern.EveryX);
                            nextDate = ScheduleUtils.GetFirstDOWOfMonth(nextDate, (DayOfWeek)Enum.Parse(typeof(DayOfWeek), this.MonthlyPattern.NamedDay.WeekDay.ToString())).AddDays(21);
                        }
                    }
                }
                else if (this.MonthlyPattern.NamedDay.OrdinalDay == MonthlyDayType.Last)
                {
                    // Starts from the month's last day. The Day case rebuilds it after every step
                    // because AddMonths keeps the day number, so 28 February plus one month would
                    // give 28 March instead of the 31st.
                    nextDate = new DateTime(nextDate.Year, nextDate.Month, DateTime.DaysInMonth(nextDate.Year, nextDate.Month), nextDate.Hour, nextDate.Minute, nextDate.Second);
                    if (this.MonthlyPattern.NamedDay.WeekDay == DayOfWeekType.Day)
                    {
                        while (currentDate > nextDate)
                        {
                            nextDate = nextDate.AddMonths(this.MonthlyPattern.EveryX);
                            nextDate = new DateTime(nextDate.Year, nextDate.Month, DateTime.DaysInMonth(nextDate.Year, nextDate.Month), nextDate.Hour, nextDate.Minute, nextDate.Second);
                        }
                    }
                    else if (this.MonthlyPattern.NamedDay.WeekDay == DayOfWeekType.WeekDay)
                    {
                        nextDate = ScheduleUtils.GetLastWorkingDayOfMonth(nextDate);
                        while (currentDate > nextDate)
                        {
                            nextDate = nextDate.AddMonths(this.MonthlyPattern.EveryX);
                            nextDate = ScheduleUtils.GetLastWorkingDayOfMonth(nextDate);
                        }
                    }
                    else if (this.MonthlyPattern.NamedDay.WeekDay == DayOfWeekType.WeekendDay)
                    {
                        nextDate = ScheduleUtils.GetLastWeekendDayOfMonth(nextDate);
                        while (currentDate > nextDate)
                        {
                            nextDate = nextDate.AddMonths(this.MonthlyPattern.EveryX);
                            nextDate = ScheduleUtils.GetLastWeekendDayOfMonth(nextDate);
                        }
                    }
                    else if (this.MonthlyPattern.NamedDay.WeekDay != DayOfWeekType.Day)
                    {
                        nextDate = ScheduleUtils.GetLastDOWOfMonth(nextDate, (DayOfWeek)Enum.Parse(typeof(DayOfWeek), this.MonthlyPattern.NamedDay.WeekDay.ToString()));
                        while (currentDate > nextDate)
                        {
                            nextDate = nextDate.AddMonths(this.MonthlyPattern.EveryX);
                            nextDate = ScheduleUtils.GetLastDOWOfMonth(nextDate, (DayOfWeek)Enum.Parse(typeof(DayOfWeek), this.MonthlyPattern.NamedDay.WeekDay.ToString()));
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Base for the three patterns. EveryX is the interval in the subclass's unit: days for daily
    /// when IsEveryDay is false, weeks for weekly, and months for monthly.
    /// </summary>
    public class RecurrancePattern
    {
        public int EveryX { get; set; }
    }

    public class RecurrancePatternDaily : RecurrancePattern
    {
        /// <summary>
        /// When true, EveryX is ignored and every day at the anchor's time is due.
        /// </summary>
        public bool IsEveryDay { get; set; }

        public RecurrancePatternDaily Copy()
        {
            return new RecurrancePatternDaily()
            {
                IsEveryDay = this.IsEveryDay,
                EveryX = this.EveryX,
            };
        }
    }

    public class RecurrancePatternWeekly : RecurrancePattern
    {
        /// <summary>
        /// Days on which the report is due. Order does not matter and duplicates are harmless,
        /// because the weekly adjuster turns the list into a seven-bit set.
        /// </summary>
        public List<DayOfWeek> SelectedWeekDays { get; set; }

        public RecurrancePatternWeekly Copy()
        {
            RecurrancePatternWeekly copy = new RecurrancePatternWeekly();
            copy.EveryX = this.EveryX;
            if (this.SelectedWeekDays != null)
                copy.SelectedWeekDays = new List<DayOfWeek>(this.SelectedWeekDays);
            return copy;
        }
    }

    public class RecurrancePatternMonthly : RecurrancePattern
    {
        public RecurrancePatternMonthly() { }

        /// <summary>
        /// Sets only the interval; IsNumericDay stays false until set, so the named-day rule
        /// applies by default.
        /// </summary>
        public RecurrancePatternMonthly(int everyX)
        {
            EveryX = everyX;
        }

        public bool IsNumericDay { get; set; }

        /// <summary>
        /// Day of month used when IsNumericDay is true; months shorter than it are skipped, or
        /// clamped to their last day when the interval is a whole number of years.
        /// </summary>
        public int NumericDay { get; set; }

        public DayMonthly NamedDay { get; set; }

        /// <summary>
        /// NamedDay is a struct, so assigning it copies its value and the copy shares no state with
        /// this pattern.
        /// </summary>
        public RecurrancePatternMonthly Copy()
        {
            return new RecurrancePatternMonthly()
            {
                IsNumericDay = this.IsNumericDay,
                NumericDay = this.NumericDay,
                NamedDay = this.NamedDay,
                EveryX = this.EveryX
            };
        }
    }

    /// <summary>
    /// Pairs an ordinal, First to Fourth or Last, with a day kind; as a value type it is copied
    /// whenever it is assigned.
    /// </summary>
    public struct DayMonthly
    {
        public MonthlyDayType OrdinalDay { get; set; }
        public DayOfWeekType WeekDay { get; set; }
    }
}
