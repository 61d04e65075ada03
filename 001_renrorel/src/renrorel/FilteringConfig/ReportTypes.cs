using System;

namespace renrorel.FilteringConfig
{
    [Serializable]
    public enum ChartType
    {
        None = 0,
        Pie = 1,
        Bars = 2,
        Line = 3
    }

    [Serializable]
    public enum ChartPosition
    {
        None = 0,
        Top = 1,
        Bottom = 2
    }

    // 0 is skipped by the schedule names list
    [Serializable]
    public enum RecurrancePatternType
    {
        None = 0,
        Daily = 1,
        Weekly = 2,
        Monthly = 3
    }

    // the value is the ordinal of the day (ScheduleUtils.GetFirstWorkingDayOfMonth)
    [Serializable]
    public enum MonthlyDayType
    {
        None = 0,
        First = 1,
        Second = 2,
        Third = 3,
        Fourth = 4,
        Last = 5,
        // the scheduler's spelling for "no named day"
        Invalid = None
    }

    // the value is the month number (ScheduleHelper.GetMonthTypeFromValue)
    [Serializable]
    public enum MonthType
    {
        None = 0,
        January = 1,
        February = 2,
        March = 3,
        April = 4,
        May = 5,
        June = 6,
        July = 7,
        August = 8,
        September = 9,
        October = 10,
        November = 11,
        December = 12
    }

    [Serializable]
    public enum DayOfWeekType
    {
        None = 0,
        Day = 1,
        WeekDay = 2,
        WeekendDay = 3,
        Sunday = 4,
        Monday = 5,
        Tuesday = 6,
        Wednesday = 7,
        Thursday = 8,
        Friday = 9,
        Saturday = 10
    }

    // the value is the index in the date range editor's list, which leaves None out
    [Serializable]
    public enum DateRangePatternType
    {
        None = -1,
        AllTime = 0,
        Relative = 1,
        Day = 2,
        Month = 3,
        DateRange = 4
    }

    // the value is the index in the date range editor's list, which leaves None out
    [Serializable]
    public enum RelativePatternType
    {
        None = -1,
        Today = 0,
        Yesterday = 1,
        Last7Days = 2,
        ThisMonth = 3,
        LastMonth = 4
    }
}
