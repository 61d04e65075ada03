/*
 * Lets the user edit a report schedule through controls and turns their state into a
 * ReportSchedule, or fills the controls back from one. Drop-downs are filled first, then
 * PopulateUI copies a saved schedule into the controls. The recurrence combo decides which
 * hidden-header tab page is shown and which controls GetSchedule reads. GetSchedule runs IsUIValid
 * first and returns null when it fails. Every control's change handler goes through DoOnChange, so
 * a subscriber hears about any edit.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using renrorel;
using CommonUtils.Properties;
using renrorel.Reporting;
using renrorel.FilteringConfig;

namespace CommonUtils.Reporter
{
    /// <summary>
    /// Control for editing a report schedule.
    /// </summary>
    public partial class SchedulerEditor : UserControl
    {
        #region Event Handling
        /// <summary>
        /// Called when the current selection is changed
        /// </summary>
        public delegate void OnChangeDelegate();

        /// <summary>
        /// Raised after any edit to the time, the pattern or a pattern's own controls. It also
        /// fires while PopulateUI sets controls, once per control that changes, if a handler is
        /// already attached.
        /// </summary>
        public event OnChangeDelegate OnChange;

        /// <summary>
        /// Single place that raises OnChange; the null check lets the control work with no
        /// subscriber, as during construction.
        /// </summary>
        private void DoOnChange()
        {
            if (OnChange != null)
            {
                OnChange();
            }
        }
        #endregion
        #region Properties
        /// <summary>
        /// Reads the pattern from the recurrence combo's display text through ScheduleHelper, so
        /// the combo items must be the names from GetRecurrancePatternTypeNames.
        /// </summary>
        private RecurrancePatternType SelectedPatternType
        {
            get
            {
                if (cbRecurrancePattern.SelectedItem != null)
                {
                    return ScheduleHelper.GetRecurrancePatternTypeFromName(cbRecurrancePattern.SelectedItem.ToString());
                }
                // With nothing selected, for example after PopulateUI set index -1, the enum's
                // zero value comes back; the switches here only act on Daily, Weekly and Monthly.
                return 0;
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Constructs a new SchedulerEditor instance
        /// </summary>
        public SchedulerEditor()
        {
            // Designer setup creates the controls that LoadUI and PopulateUI use, so it must come
            // first.
            InitializeComponent();
            LoadUI();
        }

        /// <summary>
        /// Constructs a new SchedulerEditor instance with the provided ReportSchedule
        /// </summary>
        public SchedulerEditor(ReportSchedule scheduleInfo)
        {
            // Same order as the default constructor, then the saved schedule is copied into the
            // controls.
            InitializeComponent();
            LoadUI();
            // Must follow LoadUI, because PopulateUI finds its selections by looking up text in
            // the filled drop-downs.
            PopulateUI(scheduleInfo);
        }
        #endregion

        #region UI
        /// <summary>
        /// Fills the drop downs and hides the tab headers.
        /// </summary>
        private void LoadUI()
        {
            // The pages are switched only by ResetTabs from the recurrence combo, since the user
            // cannot see or click the tab headers.
            LoadDrops();
            //Shrinking the tab header so it can't be seen.
            tabControlSchedule.ItemSize = new System.Drawing.Size(0, 1);
        }

        /// <summary>
        /// Each combo is bound to a list of display names from ScheduleHelper; these names are
        /// later turned back into enum values by the matching ScheduleHelper lookups.
        /// </summary>
        private void LoadDrops()
        {
            cbRecurrancePattern.Items.Clear();
            cbRecurrancePattern.DataSource = ScheduleHelper.GetRecurrancePatternTypeNames();

            cbMonthlyDays.Items.Clear();
            cbMonthlyDays.DataSource = ScheduleHelper.GetMonthlyDayTypeNames();

            cbMonthlyWeekDays.Items.Clear();
            cbMonthlyWeekDays.DataSource = ScheduleHelper.GetDayOfWeekTypeNames();

        }

        /// <summary>
        /// Populates the UI from the ReportSchedule
        /// </summary>
        public void PopulateUI(ReportSchedule scheduleInfo)
        {
            //generation time
            dtpGenerationTime.Value = scheduleInfo.GenerationTime;

            // recurrance pattern
            int idx = cbRecurrancePattern.Items.IndexOf(scheduleInfo.RPatternType.GetDictionaryValue());
            // When the pattern's dictionary text is not in the list, IndexOf gives -1 and the
            // selection is cleared. Setting the index raises SelectedIndexChanged, which runs
            // ResetTabs and shows the matching page.
            cbRecurrancePattern.SelectedIndex = idx;

            //based on the recurrance pattern type we have to call the appropriate method
            switch (scheduleInfo.RPatternType)
            {
                // Only the page for the saved pattern type is filled; controls on the other pages
                // keep their current values.
                case RecurrancePatternType.Daily:
                    //handle visual update
                    if (scheduleInfo.DailyPattern.IsEveryDay)
                    {
                        // Both radios are set explicitly, so the result does not depend on the
                        // designer default, which checks rdbEveryXDays.
                        rdbEveryday.Checked = true;
                        rdbEveryXDays.Checked = false;
                    }
                    else
                    {
                        // The day count is only loaded when the schedule is not every day.
                        rdbEveryday.Checked = false;
                        rdbEveryXDays.Checked = true;
                        // NumericUpDown throws if the value is outside its range; nudEveryXDays
                        // has a minimum of 1, so EveryX must be at least 1 here.
                        nudEveryXDays.Value = ((RecurrancePattern)scheduleInfo.DailyPattern).EveryX;
                    }
                    break;
                // The interval goes in first; the interval control has a minimum of 1, like the
                // daily one.
                case RecurrancePatternType.Weekly:
                    //handle visual update
                    nudEveryXWeeks.Value = ((RecurrancePattern)scheduleInfo.WeeklyPattern).EveryX;
                    //go thru all selected days and set the checkboxes     
                    for (int i = 0; i < scheduleInfo.WeeklyPattern.SelectedWeekDays.Count; i++)
                    {
                        // Each listed day checks its box; boxes for days not in the list are left
                        // as they are, and a repeated day just sets the same box again.
                        switch (scheduleInfo.WeeklyPattern.SelectedWeekDays[i])
                        {
                            case DayOfWeek.Sunday:
                                chkSunday.Checked = true;
                                break;
                            case DayOfWeek.Monday:
                                chkMonday.Checked = true;
                                break;
                            case DayOfWeek.Tuesday:
                                chkTuesday.Checked = true;
                                break;
                            case DayOfWeek.Wednesday:
                                chkWednesday.Checked = true;
                                break;
                            case DayOfWeek.Thursday:
                                chkThursday.Checked = true;
                                break;
                            case DayOfWeek.Friday:
                                chkFriday.Checked = true;
                                break;
                            case DayOfWeek.Saturday:
                                chkSaturday.Checked = true;
                                break;
                        }
                    }
                    break;
                case RecurrancePatternType.Monthly:
                    // A monthly schedule names its day either by number (day 15 of every 2 months)
                    // or by ordinal and weekday (such as first Monday); the radio pair picks which
                    // set of controls is loaded.
                    if (scheduleInfo.MonthlyPattern.IsNumericDay)
                    {
                        //handle visual update
                        rdbMonthlyDay.Checked = true;
                        rdbMonthlyTheDay.Checked = false;
                        // nudMonthlyDay accepts 1 to 31, so a NumericDay outside that range
                        // throws.
                        nudMonthlyDay.Value = scheduleInfo.MonthlyPattern.NumericDay;
                        // Each monthly variant has its own interval control, so EveryX goes to
                        // nudEveryXMonths here and to nudEveryXTheMonths below.
                        nudEveryXMonths.Value = ((RecurrancePattern)scheduleInfo.MonthlyPattern).EveryX;
                    }
                    else
                    {
                        //handle visual update
                        rdbMonthlyDay.Checked = false;
                        rdbMonthlyTheDay.Checked = true;
                        // The ordinal and weekday combos are matched by dictionary text, the same
                        // way as the pattern combo; a value that is not found clears that combo
                        // with -1.
                        idx = cbMonthlyDays.Items.IndexOf(scheduleInfo.MonthlyPattern.NamedDay.OrdinalDay.GetDictionaryValue());
                        cbMonthlyDays.SelectedIndex = idx;
                        idx = cbMonthlyWeekDays.Items.IndexOf(scheduleInfo.MonthlyPattern.NamedDay.WeekDay.GetDictionaryValue());
                        cbMonthlyWeekDays.SelectedIndex = idx;
                        nudEveryXTheMonths.Value = ((RecurrancePattern)scheduleInfo.MonthlyPattern).EveryX;
                    }
                    break;
            }
        }
        #endregion

        /// <summary>
        /// Called by the client to retrieve the specified schedule values
        /// </summary>
        public ReportSchedule GetSchedule()
        {
            // Validation may show a message box, so a caller that runs IsUIValid itself and then
            // GetSchedule sees the same message twice.
            if (IsUIValid() == false)
            {
                return null;
            }

            // This base instance is only returned when the selected type matches none of the cases
            // below.
            RecurrancePattern recurrancePattern = new RecurrancePattern();
            switch (SelectedPatternType)
            {
                case RecurrancePatternType.Daily:
                    // EveryX is only set when Every X days is chosen; with Everyday it keeps
                    // whatever value RecurrancePatternDaily starts with.
                    recurrancePattern = new RecurrancePatternDaily();
                    if (rdbEveryday.Checked)
                    {
                        ((RecurrancePatternDaily)recurrancePattern).IsEveryDay = true;
                    }
                    else
                    {
                        recurrancePattern.EveryX = Convert.ToInt32(nudEveryXDays.Value);
                        ((RecurrancePatternDaily)recurrancePattern).IsEveryDay = false;
                    }
                    break;
                case RecurrancePatternType.Weekly:
                    recurrancePattern = new RecurrancePatternWeekly();
                    recurrancePattern.EveryX = Convert.ToInt32(nudEveryXWeeks.Value);
                    // Days are added in a fixed order, Sunday to Saturday, so the list order does
                    // not depend on the order the boxes were clicked. IsUIValid has already made
                    // sure the list is not empty.
                    List<DayOfWeek> selectedDays = new List<DayOfWeek>();
                    if (chkSunday.Checked)
                    {
                        selectedDays.Add(DayOfWeek.Sunday);
                    }
                    if (chkMonday.Checked)
                    {
                        selectedDays.Add(DayOfWeek.Monday);
                    }
                    if (chkTuesday.Checked)
                    {
                        selectedDays.Add(DayOfWeek.Tuesday);
                    }
                    if (chkWednesday.Checked)
                    {
                        selectedDays.Add(DayOfWeek.Wednesday);
                    }
                    if (chkThursday.Checked)
                    {
                        selectedDays.Add(DayOfWeek.Thursday);
                    }
                    if (chkFriday.Checked)
                    {
                        selectedDays.Add(DayOfWeek.Friday);
                    }
                    if (chkSaturday.Checked)
                    {
                        selectedDays.Add(DayOfWeek.Saturday);
                    }
                    ((RecurrancePatternWeekly)recurrancePattern).SelectedWeekDays = selectedDays;
                    break;
                case RecurrancePatternType.Monthly:
                    // The interval comes from whichever radio is checked. For example, Day checked
                    // with nudEveryXMonths at 3 gives 3, and nudEveryXTheMonths is ignored.
                    recurrancePattern = new RecurrancePatternMonthly(Convert.ToInt32(rdbMonthlyDay.Checked ? nudEveryXMonths.Value : nudEveryXTheMonths.Value));
                    // For a numeric day, NamedDay is still filled, with OrdinalDay Invalid and
                    // WeekDay Sunday. For a named day, NumericDay is left as
                    // RecurrancePatternMonthly starts it.
                    if (rdbMonthlyDay.Checked)
                    {
                        ((RecurrancePatternMonthly)recurrancePattern).IsNumericDay = true;
                        ((RecurrancePatternMonthly)recurrancePattern).NumericDay = Convert.ToInt32(nudMonthlyDay.Value);
                        ((RecurrancePatternMonthly)recurrancePattern).NamedDay = new DayMonthly() { OrdinalDay = MonthlyDayType.Invalid, WeekDay = DayOfWeekType.Sunday };
                    }
                    else
                    {
                        ((RecurrancePatternMonthly)recurrancePattern).IsNumericDay = false;
                        ((RecurrancePatternMonthly)recurrancePattern).NamedDay = new DayMonthly()
                        {

                            OrdinalDay = ScheduleHelper.GetMonthlyDayTypeFromName(cbMonthlyDays.SelectedItem.ToString()),
                            WeekDay = ScheduleHelper.GetDayOfWeekTypeFromName(cbMonthlyWeekDays.SelectedItem.ToString())
                        };
                    }

                    break;
            }
            // The generation time is taken as the picker's full DateTime; the picker only shows
            // hours, minutes and seconds.
            return new ReportSchedule(dtpGenerationTime.Value, SelectedPatternType, recurrancePattern);
        }

        /// <summary>
        /// Determines if UI is valid or not
        /// </summary>
        public bool IsUIValid()
        {
            // Only the weekly and monthly pages have checks; daily choices are always accepted,
            // since the day count cannot go below 1.
            switch (SelectedPatternType)
            {
                case RecurrancePatternType.Weekly:
                    {
                        // Set when any weekday box is checked. A weekly schedule with no day fails
                        // with a message, and GetSchedule then returns null.
                        bool flag = false;
                        if (chkSunday.Checked)
                        {
                            flag = true;
                        }
                        if (chkMonday.Checked)
                        {
                            flag = true;
                        }
                        if (chkTuesday.Checked)
                        {
                            flag = true;
                        }
                        if (chkWednesday.Checked)
                        {
                            flag = true;
                        }
                        if (chkThursday.Checked)
                        {
                            flag = true;
                        }
                        if (chkFriday.Checked)
                        {
                            flag = true;
                        }
                        if (chkSaturday.Checked)
                        {
                            flag = true;
                        }
                        if (!flag)
                        {
                            MsgBox.Show(this, Resources.WeeklySelection, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            return false;
                        }
                        break;
                    }
                case RecurrancePatternType.Monthly:
                    if (!rdbMonthlyDay.Checked && (cbMonthlyDays.SelectedItem == null || cbMonthlyWeekDays.SelectedItem == null))
                    {
                        return false;
                    }
                    // Days 29 to 31 only warn, because not every month has them. For example, 30
                    // shows the message, yet the method still returns true. The upper bound
                    // matches the control's maximum of 31.
                    if (rdbMonthlyDay.Checked && nudMonthlyDay.Value > 28 && nudMonthlyDay.Value < 32)
                    {
                        MsgBox.Show(this, Resources.UnattendedMonths, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    break;
            }
            return true;
        }

        /// <summary>
        /// Shows the tab for the selected recurrance pattern
        /// </summary>
        private void ResetTabs(RecurrancePatternType opt)
        {
            // Shows the chosen page, selects it and hides the other two, so exactly one pattern's
            // controls are visible; any other value leaves the pages unchanged.
            switch (opt)
            {
                case RecurrancePatternType.Daily:
                    tabPageDaily.Show();
                    tabControlSchedule.SelectedTab = tabPageDaily;
                    tabPageWeekly.Hide();
                    tabPageMonthly.Hide();
                    break;
                case RecurrancePatternType.Weekly:
                    tabPageWeekly.Show();
                    tabControlSchedule.SelectedTab = tabPageWeekly;
                    tabPageDaily.Hide();
                    tabPageMonthly.Hide();
                    break;
                case RecurrancePatternType.Monthly:
                    tabPageMonthly.Show();
                    tabControlSchedule.SelectedTab = tabPageMonthly;
                    tabPageWeekly.Hide();
                    tabPageDaily.Hide();
                    break;
            }
        }

        /// <summary>
        /// Custom draw the tabcontrol items in the back color
        /// </summary>
        private void tabControlSchedule_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Paints each header rectangle in the control's back color and draws no text, which
            // together with the shrunken ItemSize keeps the headers invisible.
            using (Brush back = new SolidBrush(this.BackColor))
            {
                e.Graphics.FillRectangle(back, e.Bounds);
            }
        }

        /// <summary>
        /// Called when the recurrance pattern is changed
        /// </summary>
        private void cbRecurrancePattern_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The page must switch before subscribers are told, so a handler that reads the
            // control sees the matching page.
            ResetTabs(SelectedPatternType);
            DoOnChange();
        }

        #region Event Handlers
        /// <summary>
        /// rdbEveryday has no handler of its own; choosing it unchecks this radio, which raises
        /// this event, so either choice reports a change.
        /// </summary>
        private void rdbEveryXDays_CheckedChanged(object sender, EventArgs e)
        {
            DoOnChange();
        }

        private void nudEveryXDays_ValueChanged(object sender, EventArgs e)
        {
            DoOnChange();
        }

        private void nudEveryXWeeks_ValueChanged(object sender, EventArgs e)
        {
            DoOnChange();
        }

        private void chkSunday_CheckedChanged(object sender, EventArgs e)
        {
            DoOnChange();
        }

        private void chkMonday_CheckedChanged(object sender, EventArgs e)
        {
            DoOnChange();
        }

        private void chkTuesday_CheckedChanged(object sender, EventArgs e)
        {
            DoOnChange();
        }

        private void chkWednesday_CheckedChanged(object sender, EventArgs e)
        {
            DoOnChange();
        }

        private void chkThursday_CheckedChanged(object sender, EventArgs e)
        {
            DoOnChange();
        }

        private void chkFriday_CheckedChanged(object sender, EventArgs e)
        {
            DoOnChange();
        }

        private void chkSaturday_CheckedChanged(object sender, EventArgs e)
        {
            DoOnChange();
        }

        /// <summary>
        /// The same applies to rdbMonthlyTheDay: toggling it changes this radio, so both monthly
        /// modes report through here.
        /// </summary>
        private void rdbMonthlyDay_CheckedChanged(object sender, EventArgs e)
        {
            DoOnChange();
        }

        private void nudMonthlyDay_ValueChanged(object sender, EventArgs e)
        {
            DoOnChange();
        }

        private void nudEveryXMonths_ValueChanged(object sender, EventArgs e)
        {
            DoOnChange();
        }

        private void cbMonthlyDays_SelectedIndexChanged(object sender, EventArgs e)
        {
            DoOnChange();
        }

        private void cbMonthlyWeekDays_SelectedIndexChanged(object sender, EventArgs e)
        {
            DoOnChange();
        }

        private void nudEveryXTheMonths_ValueChanged(object sender, EventArgs e)
        {
            DoOnChange();
        }

        /// <summary>
        /// Any change to the picker reports an edit, including the assignment made by PopulateUI.
        /// </summary>
        private void dtpGenerationTime_ValueChanged(object sender, EventArgs e)
        {
            DoOnChange();
        }


        #endregion

    }
}
