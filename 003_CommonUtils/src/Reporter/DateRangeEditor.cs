/*
 * Lets the user pick the period a report covers and converts between that choice and a
 * ReportGenerate object. A pattern combo box selects one page of a tab control whose header is
 * hidden, and each page's inputs map to matching ReportGenerate fields. PopulateUI loads an object
 * into the inputs, GetReportGenerate reads them back once IsUIValid passes, and every input change
 * raises OnChange.
 */
using System;
using System.Windows.Forms;
using renrorel.Reporting;
using renrorel.FilteringConfig;
using renrorel;
using CommonUtils.Properties;
using System.Drawing;

namespace CommonUtils.Reporter
{
	public partial class DateRangeEditor : UserControl
	{
		public DateRangeEditor()
		{
			InitializeComponent();

			LoadUI();
		}

		public DateRangeEditor( ReportGenerate generateInfo )
		{
			InitializeComponent();

			LoadUI();
			// LoadUI must run first so the combo boxes have their lists and the year range is set
			// before values are selected.
			PopulateUI( generateInfo );
		}

        #region delegate
        public delegate void OnChangeDelegate();
        #endregion

        #region events
        public event OnChangeDelegate OnChange;

        #endregion

        #region event handler
        private void DoOnChange()
        {
            if( OnChange != null )
                OnChange();
        }
        #endregion


        private void LoadUI()
		{
			//hide the tab header
			tabControlDateRange.ItemSize = new Size( 0, 1 );

			//populate year for Month pattern
			int currYear = DateTime.Now.Year;
			// The Month page offers the current year and the ten before it, and PopulateUI widens
			// this for a stored year outside it; setting nudMonthYear.Value outside the range makes
			// NumericUpDown throw.
			nudMonthYear.Minimum = currYear - 10;
			nudMonthYear.Maximum = currYear;
			nudMonthYear.Value = currYear;

			//populate combobox for range pattern
			cbRangePattern.DataSource = DateRangeHelper.GetDateRangePatternTypeNames();

			//populate combobox for relative pattern
			cbRelativePattern.DataSource = DateRangeHelper.GetRelativePatternTypeNames();

			//populate drop down for Month tab
			cbMonthMonth.DataSource = DateRangeHelper.GetMonthTypeNames();
		}

		public void PopulateUI( ReportGenerate generateInfo )
		{
			// The handler is detached so selecting the stored pattern raises no OnChange; the
			// setters below still raise it through their own handlers.
			cbRangePattern.SelectedIndexChanged -= cbRangePattern_SelectedIndexChanged;
			// The enum value is used directly as the combo index, and ResetTabs reuses it as the
			// tab index, so the enum order must match the list order and the tab page order.
			cbRangePattern.SelectedIndex = (int)generateInfo.GeneratePattern;
			cbRangePattern.SelectedIndexChanged += cbRangePattern_SelectedIndexChanged;
			ResetTabs();

			switch( generateInfo.GeneratePattern )
			{
				case DateRangePatternType.Relative:
					cbRelativePattern.SelectedIndex = (int)generateInfo.RelativePattern;
					break;

				case DateRangePatternType.Day:
					dtpDayDate.Value = generateInfo.DayDate;
					break;

				case DateRangePatternType.Month:
					// The combo is zero-based and MonthMonth one higher, e.g. a MonthMonth with
					// value 3 selects index 2; GetReportGenerate adds the 1 back.
					cbMonthMonth.SelectedIndex = (int)generateInfo.MonthMonth - 1;
					nudMonthYear.Minimum = Math.Min( nudMonthYear.Minimum, generateInfo.MonthYear );
					nudMonthYear.Maximum = Math.Max( nudMonthYear.Maximum, generateInfo.MonthYear );
					nudMonthYear.Value = generateInfo.MonthYear;
					break;

				case DateRangePatternType.DateRange:
					dtpCustomDateFrom.Value = generateInfo.DateFrom;
					// Both pickers get the same DateFrom: one shows only its date, the other only
					// its time, and GetReportGenerate recombines them.
					dtpCustomTimeFrom.Value = generateInfo.DateFrom;

					dtpCustomDateTo.Value = generateInfo.DateTo;
					dtpCustomTimeTo.Value = generateInfo.DateTo;
					break;
			}
		}

		private void ResetTabs()
		{
			tabControlDateRange.SelectedIndex = cbRangePattern.SelectedIndex;
		}

		private void cbRangePattern_SelectedIndexChanged( object sender, EventArgs e )
		{
            // Exceptions from switching tabs or from OnChange subscribers are logged and do not
            // leave the handler.
            try
            {
			    ResetTabs();
                DoOnChange();
            }
            catch( Exception ex )
            {
                LANDETROLog.LogException( ex );
            }
		}

        private void cbRelativePattern_SelectedIndexChanged( object sender, EventArgs e )
        {
            DoOnChange();
        }

        private void dtpDayDate_ValueChanged( object sender, EventArgs e )
        {
            DoOnChange();
        }

        private void cbMonthMonth_SelectedIndexChanged( object sender, EventArgs e )
        {
            DoOnChange();
        }

        private void nudMonthYear_ValueChanged( object sender, EventArgs e )
        {
            DoOnChange();
        }

        private void dtpCustomDateFrom_ValueChanged( object sender, EventArgs e )
        {
            DoOnChange();
        }

        private void dtpCustomTimeFrom_ValueChanged( object sender, EventArgs e )
        {
            DoOnChange();
        }

        private void dtpCustomDateTo_ValueChanged( object sender, EventArgs e )
        {
            DoOnChange();
        }

        private void dtpCustomTimeTo_ValueChanged( object sender, EventArgs e )
        {
            DoOnChange();
        }

		public ReportGenerate GetReportGenerate()
		{
			// Returns null when validation fails, after the user has seen the warning.
			if( !IsUIValid() )
				return null;

			DateRangePatternType pattern = (DateRangePatternType)cbRangePattern.SelectedIndex;

			ReportGenerate gi = new ReportGenerate( pattern );

			switch( pattern )
			{
				case DateRangePatternType.Relative:
					gi.RelativePattern = (RelativePatternType)cbRelativePattern.SelectedIndex;
					break;

				case DateRangePatternType.Day:
					gi.DayDate = dtpDayDate.Value;
					break;

				case DateRangePatternType.Month:
					gi.MonthMonth = (MonthType)( cbMonthMonth.SelectedIndex + 1 );
					gi.MonthYear = Convert.ToInt32( nudMonthYear.Value );
					break;

				case DateRangePatternType.DateRange:
					DateTime dateFrom = dtpCustomDateFrom.Value;
					DateTime timeFrom = dtpCustomTimeFrom.Value;

					DateTime dateTo = dtpCustomDateTo.Value;
					DateTime timeTo = dtpCustomTimeTo.Value;

					// The date comes from the date picker and the hour, minute and second from the
					// time picker, e.g. the 5th and 23:59:59 give the 5th at 23:59:59, with
					// milliseconds dropped. The time pickers are hidden, so unless PopulateUI set
					// them they keep 00:00:00 and 23:59:59.
					gi.DateFrom = new DateTime( dateFrom.Year, dateFrom.Month, dateFrom.Day, timeFrom.Hour, timeFrom.Minute, timeFrom.Second );
					gi.DateTo = new DateTime( dateTo.Year, dateTo.Month, dateTo.Day, timeTo.Hour, timeTo.Minute, timeTo.Second );
					break;

				case DateRangePatternType.AllTime:
					break;
			}

			return gi;
		}

		public bool IsUIValid()
		{
			DateRangePatternType pattern = (DateRangePatternType)cbRangePattern.SelectedIndex;

			switch( pattern )
			{
				// Only the custom range is checked, on the two date pickers' full values; an equal
				// From and To passes.
				case DateRangePatternType.DateRange:
					//check the date range
					if( dtpCustomDateFrom.Value > dtpCustomDateTo.Value )
					{
						MsgBox.Show( this, Resources.InvalidDateRange, MessageBoxButtons.OK, MessageBoxIcon.Warning );
						return false;
					}
					break;
			}

			return true;
		}
    }
}
