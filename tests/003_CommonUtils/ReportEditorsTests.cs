using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CommonUtils.Reporter;
using renrorel.FilteringConfig;
using renrorel.Reporting;
using renrorel.UsersSettings;
using CommonUtils;
using Xunit;

namespace Tests.CommonUtils
{
    /// <summary>The editors of a report's period, schedule and mail recipients, filled in and read back as their caller does.</summary>
    public class ReportEditorsTests
    {
        [Fact]
        public void DateRangeEditorReturnsTheMonthAndYearChosenByTheUser()
        {
            Ui.Run(() =>
            {
                DateRangeEditor editor = Ui.Show(new DateRangeEditor());
                int changes = 0;
                editor.OnChange += () => changes++;

                Ui.Find<ComboBox>(editor, "cbRangePattern").SelectedIndex = (int)DateRangePatternType.Month;
                Ui.Find<ComboBox>(editor, "cbMonthMonth").SelectedIndex = 2;
                Ui.Find<NumericUpDown>(editor, "nudMonthYear").Value = DateTime.Now.Year - 1;

                ReportGenerate generate = editor.GetReportGenerate();
                Assert.Equal(DateRangePatternType.Month, generate.GeneratePattern);
                Assert.Equal(MonthType.March, generate.MonthMonth);
                Assert.Equal(DateTime.Now.Year - 1, generate.MonthYear);
                Assert.Equal(3, changes);
                Assert.Same(Ui.Find<TabControl>(editor, "tabControlDateRange").TabPages["tabPageMonth"], Ui.Find<TabControl>(editor, "tabControlDateRange").SelectedTab);
            });
        }

        [Fact]
        public void DateRangeEditorGivesBackEachKindOfRangeItWasFilledWith()
        {
            Ui.Run(() =>
            {
                DateRangeEditor editor = Ui.Show(new DateRangeEditor());
                DateTime from = new DateTime(2024, 2, 3, 8, 15, 0), to = new DateTime(2024, 2, 5, 17, 45, 30);
                ReportGenerate[] kinds =
                {
                    new ReportGenerate(DateRangePatternType.AllTime),
                    new ReportGenerate(DateRangePatternType.Relative) { RelativePattern = RelativePatternType.LastMonth },
                    new ReportGenerate(DateRangePatternType.Day) { DayDate = new DateTime(2024, 6, 30) },
                    new ReportGenerate(DateRangePatternType.Month) { MonthMonth = MonthType.December, MonthYear = DateTime.Now.Year - 2 },
                    new ReportGenerate(DateRangePatternType.DateRange) { DateFrom = from, DateTo = to },
                };
                foreach (ReportGenerate kind in kinds)
                {
                    editor.PopulateUI(kind);
                    ReportGenerate read = editor.GetReportGenerate();
                    Assert.Equal(kind.GeneratePattern, read.GeneratePattern);
                    switch (kind.GeneratePattern)
                    {
                        case DateRangePatternType.Relative: Assert.Equal(RelativePatternType.LastMonth, read.RelativePattern); break;
                        case DateRangePatternType.Day: Assert.Equal(new DateTime(2024, 6, 30), read.DayDate.Date); break;
                        case DateRangePatternType.Month: Assert.Equal(MonthType.December, read.MonthMonth); Assert.Equal(DateTime.Now.Year - 2, read.MonthYear); break;
                        case DateRangePatternType.DateRange: Assert.Equal(from, read.DateFrom); Assert.Equal(to, read.DateTo); break;
                    }
                }
            });
        }

        [Fact]
        public void DateRangeEditorGivesBackAStoredMonthOfAYearOutsideItsList()
        {
            Ui.Run(() =>
            {
                DateRangeEditor editor = Ui.Show(new DateRangeEditor());
                foreach (int year in new[] { DateTime.Now.Year - 12, DateTime.Now.Year + 1 })
                {
                    editor.PopulateUI(new ReportGenerate(DateRangePatternType.Month) { MonthMonth = MonthType.May, MonthYear = year });
                    Assert.Equal(year, editor.GetReportGenerate().MonthYear);
                }
            });
        }

        [Fact]
        public void DateRangeEditorRefusesARangeThatEndsBeforeItStarts()
        {
            Ui.Run(() =>
            {
                DateRangeEditor editor = Ui.Show(new DateRangeEditor());
                editor.PopulateUI(new ReportGenerate(DateRangePatternType.DateRange) { DateFrom = new DateTime(2024, 3, 2), DateTo = new DateTime(2024, 3, 1) });
                List<string> messages = new List<string>();
                ReportGenerate read = null;

                Ui.WithDialogs(() => read = editor.GetReportGenerate(), Ui.Answer(DialogResult.OK, messages));

                Assert.Null(read);
                Assert.Single(messages);
            });
        }

        [Fact]
        public void SchedulerEditorReturnsEveryTwoWeeksOnMondayAndFridayAtSixThirty()
        {
            Ui.Run(() =>
            {
                SchedulerEditor editor = Ui.Show(new SchedulerEditor());
                Ui.Find<ComboBox>(editor, "cbRecurrancePattern").SelectedItem = RecurrancePatternType.Weekly.GetDictionaryValue();
                Ui.Find<NumericUpDown>(editor, "nudEveryXWeeks").Value = 2;
                Ui.Find<CheckBox>(editor, "chkMonday").Checked = true;
                Ui.Find<CheckBox>(editor, "chkFriday").Checked = true;
                Ui.Find<DateTimePicker>(editor, "dtpGenerationTime").Value = DateTime.Today.AddHours(6.5);

                ReportSchedule schedule = editor.GetSchedule();
                Assert.Equal(RecurrancePatternType.Weekly, schedule.RPatternType);
                Assert.Equal(2, schedule.WeeklyPattern.EveryX);
                Assert.Equal(new List<DayOfWeek> { DayOfWeek.Monday, DayOfWeek.Friday }, schedule.WeeklyPattern.SelectedWeekDays);
                Assert.Equal(new TimeSpan(6, 30, 0), schedule.GenerationTime.TimeOfDay);
            });
        }

        [Fact]
        public void SchedulerEditorGivesBackDailyAndMonthlySchedulesItWasFilledWith()
        {
            Ui.Run(() =>
            {
                SchedulerEditor editor = Ui.Show(new SchedulerEditor());
                DateTime at = DateTime.Today.AddHours(22);
                editor.PopulateUI(new ReportSchedule(at, RecurrancePatternType.Daily, new RecurrancePatternDaily { IsEveryDay = false, EveryX = 3 }));
                ReportSchedule daily = editor.GetSchedule();
                Assert.Equal(RecurrancePatternType.Daily, daily.RPatternType);
                Assert.False(daily.DailyPattern.IsEveryDay);
                Assert.Equal(3, daily.DailyPattern.EveryX);
                Assert.Equal(at, daily.GenerationTime);

                RecurrancePatternMonthly named = new RecurrancePatternMonthly(2) { IsNumericDay = false, NamedDay = new DayMonthly { OrdinalDay = MonthlyDayType.Second, WeekDay = DayOfWeekType.Tuesday } };
                editor.PopulateUI(new ReportSchedule(at, RecurrancePatternType.Monthly, named));
                ReportSchedule monthly = editor.GetSchedule();
                Assert.Equal(RecurrancePatternType.Monthly, monthly.RPatternType);
                Assert.False(monthly.MonthlyPattern.IsNumericDay);
                Assert.Equal(2, monthly.MonthlyPattern.EveryX);
                Assert.Equal(MonthlyDayType.Second, monthly.MonthlyPattern.NamedDay.OrdinalDay);
                Assert.Equal(DayOfWeekType.Tuesday, monthly.MonthlyPattern.NamedDay.WeekDay);

                editor.PopulateUI(new ReportSchedule(at, RecurrancePatternType.Monthly, new RecurrancePatternMonthly(4) { IsNumericDay = true, NumericDay = 15 }));
                monthly = editor.GetSchedule();
                Assert.True(monthly.MonthlyPattern.IsNumericDay);
                Assert.Equal(15, monthly.MonthlyPattern.NumericDay);
                Assert.Equal(4, monthly.MonthlyPattern.EveryX);
            });
        }

        [Fact]
        public void SchedulerEditorRefusesAWeekWithoutDaysAndWarnsOfDaysPastTheTwentyEighth()
        {
            Ui.Run(() =>
            {
                SchedulerEditor editor = Ui.Show(new SchedulerEditor());
                List<string> messages = new List<string>();
                ReportSchedule schedule = null;
                Ui.Find<ComboBox>(editor, "cbRecurrancePattern").SelectedItem = RecurrancePatternType.Weekly.GetDictionaryValue();
                Ui.WithDialogs(() => schedule = editor.GetSchedule(), Ui.Answer(DialogResult.OK, messages));
                Assert.Null(schedule);

                editor.PopulateUI(new ReportSchedule(DateTime.Today, RecurrancePatternType.Monthly, new RecurrancePatternMonthly(1) { IsNumericDay = true, NumericDay = 30 }));
                Ui.WithDialogs(() => schedule = editor.GetSchedule(), Ui.Answer(DialogResult.OK, messages));
                Assert.Equal(30, schedule.MonthlyPattern.NumericDay);
                Assert.Equal(2, messages.Distinct().Count());
            });
        }

        [Fact]
        public void MailRecipientsArePickedFromTheUsersAndGroupsOfTheSettings()
        {
            UsersManager users = new UsersManager();
            string suffix = Guid.NewGuid().ToString("N");
            users.AddGroup(new Group { Name = "report readers " + suffix });
            Group group = users.GetGroupByName("report readers " + suffix);
            User user = new User { Name = "auditor " + suffix, GroupsIds = new List<Guid> { group.Id } };
            users.AddUser(user);
            Ui.Run(() =>
            {
                EmailUsersAndGroups recipients = Ui.Show(new EmailUsersAndGroups());
                Button configure = Ui.Find<Button>(recipients, "btnConfigure");
                Assert.False(configure.Enabled);
                recipients.SendByEmail = true;

                Ui.WithDialogs(() => configure.PerformClick(), dialog =>
                {
                    Assert.IsType<DSelectUsersAndGroups>(dialog);
                    CheckedListBox groups = Ui.Find<CheckedListBox>(dialog, "clbGroups"), usersList = Ui.Find<CheckedListBox>(dialog, "clbUsers");
                    groups.SetItemChecked(groups.FindStringExact(group.Name), true);
                    usersList.SetItemChecked(usersList.FindStringExact(user.Name), true);
                    Ui.Find<Button>(dialog, "btnOK").PerformClick();
                });

                Assert.True(recipients.SendByEmail);
                Assert.Equal(new List<Guid> { group.Id }, recipients.GroupIds);
                Assert.Equal(new List<Guid> { user.Id }, recipients.UserIds);
                Assert.Equal(group.Name + "," + user.Name, Ui.Find<TextBox>(recipients, "tbUsersAndGroups").Text);
            });
        }
    }
}
