using System;
using System.Collections.Generic;
using renrorel.FilteringConfig;
using renrorel.Reporting;
using Xunit;

namespace Tests.Renrorel
{
    public class ReportScheduleTests
    {
        private static DateTime Next(DateTime generationTime, RecurrancePatternType type, RecurrancePattern pattern)
        {
            return new ReportSchedule(generationTime, type, pattern).GetNextGenerationDate();
        }

        private static DateTime LastFriday(DateTime month)
        {
            DateTime day = new DateTime(month.Year, month.Month, DateTime.DaysInMonth(month.Year, month.Month));
            while (day.DayOfWeek != DayOfWeek.Friday)
                day = day.AddDays(-1);
            return day;
        }

        // the ordinal-th weekday (or weekend day) of the month, the last one counted back from the month's end
        private static DateTime NamedDay(DateTime month, MonthlyDayType ordinal, DayOfWeekType weekDay)
        {
            bool last = ordinal == MonthlyDayType.Last;
            DateTime day = new DateTime(month.Year, month.Month, last ? DateTime.DaysInMonth(month.Year, month.Month) : 1);
            for (int found = 0; ; day = day.AddDays(last ? -1 : 1))
            {
                if ((day.DayOfWeek == DayOfWeek.Saturday || day.DayOfWeek == DayOfWeek.Sunday) == (weekDay == DayOfWeekType.WeekendDay) && ++found == (last ? 1 : (int)ordinal))
                    return day;
            }
        }

        [Fact]
        public void NextGenerationFollowsTheDailyWeeklyAndMonthlyPatterns()
        {
            DateTime today = DateTime.Today;
            DateTime future = today.AddDays(3).AddHours(6);
            Assert.Equal(future, Next(future, RecurrancePatternType.Daily, new RecurrancePatternDaily { IsEveryDay = true }));

            Assert.Equal(today.AddDays(1), Next(today.AddDays(-5), RecurrancePatternType.Daily, new RecurrancePatternDaily { IsEveryDay = true }));
            Assert.Equal(today.AddDays(2), Next(today.AddDays(-10), RecurrancePatternType.Daily, new RecurrancePatternDaily { EveryX = 3 }));

            DateTime monday = today.AddDays(((int)DayOfWeek.Monday - (int)today.DayOfWeek + 7) % 7).AddHours(7);
            if (monday < DateTime.Now)
                monday = monday.AddDays(7);
            RecurrancePatternWeekly weekly = new RecurrancePatternWeekly { EveryX = 1, SelectedWeekDays = new List<DayOfWeek> { DayOfWeek.Monday } };
            Assert.Equal(monday, Next(new DateTime(2020, 1, 6, 7, 0, 0), RecurrancePatternType.Weekly, weekly));
            Assert.Equal(DayOfWeek.Monday, Next(today.AddDays(-30), RecurrancePatternType.Weekly, weekly).DayOfWeek);
            DateTime everyOtherMonday = new DateTime(2020, 1, 6, 7, 0, 0);
            while (everyOtherMonday < DateTime.Now)
                everyOtherMonday = everyOtherMonday.AddDays(14);
            Assert.Equal(everyOtherMonday, Next(new DateTime(2020, 1, 6, 7, 0, 0), RecurrancePatternType.Weekly, new RecurrancePatternWeekly { EveryX = 2, SelectedWeekDays = new List<DayOfWeek> { DayOfWeek.Monday } }));

            DateTime firstOfMonth = new DateTime(today.Year, today.Month, 1);
            Assert.Equal(firstOfMonth.AddMonths(1), Next(firstOfMonth.AddMonths(-13), RecurrancePatternType.Monthly, new RecurrancePatternMonthly(1) { IsNumericDay = true, NumericDay = 1 }));
            // day 31 every twelve months from April falls on April's last day
            DateTime aprilEnd = new DateTime(today.Year, 4, 30, 7, 0, 0);
            if (aprilEnd < DateTime.Now)
                aprilEnd = aprilEnd.AddYears(1);
            Assert.Equal(aprilEnd, Next(new DateTime(2020, 4, 1, 7, 0, 0), RecurrancePatternType.Monthly, new RecurrancePatternMonthly(12) { IsNumericDay = true, NumericDay = 31 }));

            DateTime lastFriday = LastFriday(today) >= DateTime.Now ? LastFriday(today) : LastFriday(today.AddMonths(1));
            RecurrancePatternMonthly named = new RecurrancePatternMonthly(1) { NamedDay = new DayMonthly { OrdinalDay = MonthlyDayType.Last, WeekDay = DayOfWeekType.Friday } };
            Assert.Equal(lastFriday, Next(firstOfMonth, RecurrancePatternType.Monthly, named));
        }

        [Theory]
        [InlineData(MonthlyDayType.First, DayOfWeekType.WeekDay)]
        [InlineData(MonthlyDayType.Second, DayOfWeekType.WeekDay)]
        [InlineData(MonthlyDayType.Third, DayOfWeekType.WeekDay)]
        [InlineData(MonthlyDayType.Fourth, DayOfWeekType.WeekDay)]
        [InlineData(MonthlyDayType.Last, DayOfWeekType.WeekDay)]
        [InlineData(MonthlyDayType.First, DayOfWeekType.WeekendDay)]
        [InlineData(MonthlyDayType.Second, DayOfWeekType.WeekendDay)]
        [InlineData(MonthlyDayType.Third, DayOfWeekType.WeekendDay)]
        [InlineData(MonthlyDayType.Fourth, DayOfWeekType.WeekendDay)]
        [InlineData(MonthlyDayType.Last, DayOfWeekType.WeekendDay)]
        public void MonthlyNamedWeekdayOrWeekendDayIsThatDayOfTheMonth(MonthlyDayType ordinal, DayOfWeekType weekDay)
        {
            // every few months from the 28th of last month, to a later month that starts on a Saturday, or for the last
            // named day, whose named day is not its last day
            DateTime month = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 28).AddMonths(1);
            int everyX = 2;
            for (; ordinal == MonthlyDayType.Last ? NamedDay(month, ordinal, weekDay).Day == DateTime.DaysInMonth(month.Year, month.Month) : month.AddDays(-27).DayOfWeek != DayOfWeek.Saturday; everyX++)
                month = month.AddMonths(1);
            RecurrancePatternMonthly named = new RecurrancePatternMonthly(everyX) { NamedDay = new DayMonthly { OrdinalDay = ordinal, WeekDay = weekDay } };
            Assert.Equal(NamedDay(month, ordinal, weekDay), Next(month.AddMonths(-everyX), RecurrancePatternType.Monthly, named));
        }
    }
}
