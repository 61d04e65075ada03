namespace CommonUtils.Reporter
{
    partial class DateRangeEditor
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cbRangePattern = new System.Windows.Forms.ComboBox();
            this.label18 = new System.Windows.Forms.Label();
            this.tabControlDateRange = new System.Windows.Forms.TabControl();
            this.tabPageAllTime = new System.Windows.Forms.TabPage();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.tabPageRelative = new System.Windows.Forms.TabPage();
            this.cbRelativePattern = new System.Windows.Forms.ComboBox();
            this.tabPageDay = new System.Windows.Forms.TabPage();
            this.dtpDayDate = new System.Windows.Forms.DateTimePicker();
            this.tabPageMonth = new System.Windows.Forms.TabPage();
            this.label1 = new System.Windows.Forms.Label();
            this.nudMonthYear = new System.Windows.Forms.NumericUpDown();
            this.cbMonthMonth = new System.Windows.Forms.ComboBox();
            this.tabPageDateRange = new System.Windows.Forms.TabPage();
            this.dtpCustomTimeTo = new System.Windows.Forms.DateTimePicker();
            this.dtpCustomDateTo = new System.Windows.Forms.DateTimePicker();
            this.dtpCustomTimeFrom = new System.Windows.Forms.DateTimePicker();
            this.dtpCustomDateFrom = new System.Windows.Forms.DateTimePicker();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tabControlDateRange.SuspendLayout();
            this.tabPageAllTime.SuspendLayout();
            this.tabPageRelative.SuspendLayout();
            this.tabPageDay.SuspendLayout();
            this.tabPageMonth.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudMonthYear)).BeginInit();
            this.tabPageDateRange.SuspendLayout();
            this.SuspendLayout();
            // 
            // cbRangePattern
            // 
            this.cbRangePattern.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRangePattern.FormattingEnabled = true;
            this.cbRangePattern.Location = new System.Drawing.Point( 112, 7 );
            this.cbRangePattern.Name = "cbRangePattern";
            this.cbRangePattern.Size = new System.Drawing.Size( 223, 21 );
            this.cbRangePattern.TabIndex = 1;
            this.cbRangePattern.SelectedIndexChanged += new System.EventHandler( this.cbRangePattern_SelectedIndexChanged );
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label18.Location = new System.Drawing.Point( 0, 10 );
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size( 75, 13 );
            this.label18.TabIndex = 0;
            this.label18.Text = "Range pattern";
            // 
            // tabControlDateRange
            // 
            this.tabControlDateRange.Appearance = System.Windows.Forms.TabAppearance.Buttons;
            this.tabControlDateRange.Controls.Add( this.tabPageAllTime );
            this.tabControlDateRange.Controls.Add( this.tabPageRelative );
            this.tabControlDateRange.Controls.Add( this.tabPageDay );
            this.tabControlDateRange.Controls.Add( this.tabPageMonth );
            this.tabControlDateRange.Controls.Add( this.tabPageDateRange );
            this.tabControlDateRange.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.tabControlDateRange.ItemSize = new System.Drawing.Size( 50, 24);
            this.tabControlDateRange.Location = new System.Drawing.Point( 0, 46 );
            this.tabControlDateRange.Margin = new System.Windows.Forms.Padding( 0 );
            this.tabControlDateRange.Name = "tabControlDateRange";
            this.tabControlDateRange.Padding = new System.Drawing.Point( 0, 0 );
            this.tabControlDateRange.SelectedIndex = 0;
            this.tabControlDateRange.Size = new System.Drawing.Size( 339, 137 );
            this.tabControlDateRange.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.tabControlDateRange.TabIndex = 2;
            // 
            // tabPageAllTime
            // 
            this.tabPageAllTime.BackColor = System.Drawing.SystemColors.Window;
            this.tabPageAllTime.Controls.Add( this.richTextBox1 );
            this.tabPageAllTime.Location = new System.Drawing.Point( 4, 28 );
            this.tabPageAllTime.Name = "tabPageAllTime";
            this.tabPageAllTime.Size = new System.Drawing.Size( 331, 105 );
            this.tabPageAllTime.TabIndex = 4;
            this.tabPageAllTime.Text = "All Time";
            // 
            // richTextBox1
            // 
            this.richTextBox1.BackColor = System.Drawing.SystemColors.Window;
            this.richTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextBox1.Location = new System.Drawing.Point( 3, 3 );
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.ReadOnly = true;
            this.richTextBox1.Size = new System.Drawing.Size( 325, 93 );
            this.richTextBox1.TabIndex = 0;
            this.richTextBox1.Text = "The Report will be generated for all Events. ";
            // 
            // tabPageRelative
            // 
            this.tabPageRelative.BackColor = System.Drawing.SystemColors.Window;
            this.tabPageRelative.Controls.Add( this.cbRelativePattern );
            this.tabPageRelative.Location = new System.Drawing.Point( 4, 28 );
            this.tabPageRelative.Margin = new System.Windows.Forms.Padding( 0 );
            this.tabPageRelative.Name = "tabPageRelative";
            this.tabPageRelative.Size = new System.Drawing.Size( 331, 105 );
            this.tabPageRelative.TabIndex = 0;
            this.tabPageRelative.Text = "Relative";
            // 
            // cbRelativePattern
            // 
            this.cbRelativePattern.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRelativePattern.FormattingEnabled = true;
            this.cbRelativePattern.Location = new System.Drawing.Point( 3, 13 );
            this.cbRelativePattern.Name = "cbRelativePattern";
            this.cbRelativePattern.Size = new System.Drawing.Size( 325, 21 );
            this.cbRelativePattern.TabIndex = 0;
            this.cbRelativePattern.SelectedIndexChanged += new System.EventHandler( this.cbRelativePattern_SelectedIndexChanged );
            // 
            // tabPageDay
            // 
            this.tabPageDay.BackColor = System.Drawing.SystemColors.Window;
            this.tabPageDay.Controls.Add( this.dtpDayDate );
            this.tabPageDay.Location = new System.Drawing.Point( 4, 28 );
            this.tabPageDay.Margin = new System.Windows.Forms.Padding( 0 );
            this.tabPageDay.Name = "tabPageDay";
            this.tabPageDay.Size = new System.Drawing.Size( 331, 105 );
            this.tabPageDay.TabIndex = 1;
            this.tabPageDay.Text = "Day";
            // 
            // dtpDayDate
            // 
            this.dtpDayDate.CustomFormat = renrorel.FormatUtils.DateFormatShort;
            this.dtpDayDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpDayDate.Location = new System.Drawing.Point( 3, 13 );
            this.dtpDayDate.Name = "dtpDayDate";
            this.dtpDayDate.Size = new System.Drawing.Size( 325, 20 );
            this.dtpDayDate.TabIndex = 0;
            this.dtpDayDate.ValueChanged += new System.EventHandler( this.dtpDayDate_ValueChanged );
            // 
            // tabPageMonth
            // 
            this.tabPageMonth.BackColor = System.Drawing.SystemColors.Window;
            this.tabPageMonth.Controls.Add( this.label1 );
            this.tabPageMonth.Controls.Add( this.nudMonthYear );
            this.tabPageMonth.Controls.Add( this.cbMonthMonth );
            this.tabPageMonth.Location = new System.Drawing.Point( 4, 28 );
            this.tabPageMonth.Margin = new System.Windows.Forms.Padding( 0 );
            this.tabPageMonth.Name = "tabPageMonth";
            this.tabPageMonth.Size = new System.Drawing.Size( 331, 105 );
            this.tabPageMonth.TabIndex = 2;
            this.tabPageMonth.Text = "Month";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point( 230, 16 );
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size( 32, 13 );
            this.label1.TabIndex = 1;
            this.label1.Text = "Year:";
            // 
            // nudMonthYear
            // 
            this.nudMonthYear.Location = new System.Drawing.Point( 268, 14 );
            this.nudMonthYear.Maximum = new decimal( new int[] {
            31,
            0,
            0,
            0} );
            this.nudMonthYear.Minimum = new decimal( new int[] {
            1,
            0,
            0,
            0} );
            this.nudMonthYear.Name = "nudMonthYear";
            this.nudMonthYear.Size = new System.Drawing.Size( 60, 20 );
            this.nudMonthYear.TabIndex = 2;
            this.nudMonthYear.Value = new decimal( new int[] {
            1,
            0,
            0,
            0} );
            this.nudMonthYear.ValueChanged += new System.EventHandler( this.nudMonthYear_ValueChanged );
            // 
            // cbMonthMonth
            // 
            this.cbMonthMonth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMonthMonth.FormattingEnabled = true;
            this.cbMonthMonth.Location = new System.Drawing.Point( 3, 13 );
            this.cbMonthMonth.Name = "cbMonthMonth";
            this.cbMonthMonth.Size = new System.Drawing.Size( 205, 21 );
            this.cbMonthMonth.TabIndex = 0;
            this.cbMonthMonth.SelectedIndexChanged += new System.EventHandler( this.cbMonthMonth_SelectedIndexChanged );
            // 
            // tabPageDateRange
            // 
            this.tabPageDateRange.BackColor = System.Drawing.SystemColors.Window;
            this.tabPageDateRange.Controls.Add( this.dtpCustomTimeTo );
            this.tabPageDateRange.Controls.Add( this.dtpCustomDateTo );
            this.tabPageDateRange.Controls.Add( this.dtpCustomTimeFrom );
            this.tabPageDateRange.Controls.Add( this.dtpCustomDateFrom );
            this.tabPageDateRange.Controls.Add( this.label3 );
            this.tabPageDateRange.Controls.Add( this.label2 );
            this.tabPageDateRange.Location = new System.Drawing.Point( 4, 28 );
            this.tabPageDateRange.Name = "tabPageDateRange";
            this.tabPageDateRange.Size = new System.Drawing.Size( 331, 105 );
            this.tabPageDateRange.TabIndex = 3;
            this.tabPageDateRange.Text = "Date Range";
            // 
            // dtpCustomTimeTo
            // 
            this.dtpCustomTimeTo.CustomFormat = renrorel.FormatUtils.TimeFormatShort;
            this.dtpCustomTimeTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpCustomTimeTo.Location = new System.Drawing.Point( 154, 39 );
            this.dtpCustomTimeTo.Name = "dtpCustomTimeTo";
            this.dtpCustomTimeTo.Size = new System.Drawing.Size( 106, 20 );
            this.dtpCustomTimeTo.TabIndex = 5;
            this.dtpCustomTimeTo.Value = new System.DateTime( 2012, 1, 13, 23, 59, 59, 0 );
            this.dtpCustomTimeTo.Visible = false;
            this.dtpCustomTimeTo.ValueChanged += new System.EventHandler( this.dtpCustomTimeTo_ValueChanged );
            // 
            // dtpCustomDateTo
            // 
            this.dtpCustomDateTo.CustomFormat = renrorel.FormatUtils.DateFormatShort;
            this.dtpCustomDateTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpCustomDateTo.Location = new System.Drawing.Point( 42, 39 );
            this.dtpCustomDateTo.Name = "dtpCustomDateTo";
            this.dtpCustomDateTo.Size = new System.Drawing.Size( 106, 20 );
            this.dtpCustomDateTo.TabIndex = 4;
            this.dtpCustomDateTo.ValueChanged += new System.EventHandler( this.dtpCustomDateTo_ValueChanged );
            // 
            // dtpCustomTimeFrom
            // 
            this.dtpCustomTimeFrom.CustomFormat = renrorel.FormatUtils.TimeFormatShort;
            this.dtpCustomTimeFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpCustomTimeFrom.Location = new System.Drawing.Point( 154, 13 );
            this.dtpCustomTimeFrom.Name = "dtpCustomTimeFrom";
            this.dtpCustomTimeFrom.Size = new System.Drawing.Size( 106, 20 );
            this.dtpCustomTimeFrom.TabIndex = 2;
            this.dtpCustomTimeFrom.Value = new System.DateTime( 2012, 1, 13, 0, 0, 0, 0 );
            this.dtpCustomTimeFrom.Visible = false;
            this.dtpCustomTimeFrom.ValueChanged += new System.EventHandler( this.dtpCustomTimeFrom_ValueChanged );
            // 
            // dtpCustomDateFrom
            // 
            this.dtpCustomDateFrom.CustomFormat = renrorel.FormatUtils.DateFormatShort;
            this.dtpCustomDateFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpCustomDateFrom.Location = new System.Drawing.Point( 42, 13 );
            this.dtpCustomDateFrom.Name = "dtpCustomDateFrom";
            this.dtpCustomDateFrom.Size = new System.Drawing.Size( 106, 20 );
            this.dtpCustomDateFrom.TabIndex = 1;
            this.dtpCustomDateFrom.ValueChanged += new System.EventHandler( this.dtpCustomDateFrom_ValueChanged );
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point( 3, 43 );
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size( 23, 13 );
            this.label3.TabIndex = 3;
            this.label3.Text = "To:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point( 3, 17 );
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size( 33, 13 );
            this.label2.TabIndex = 0;
            this.label2.Text = "From:";
            // 
            // DateRangeEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add( this.cbRangePattern );
            this.Controls.Add( this.label18 );
            this.Controls.Add( this.tabControlDateRange );
            this.Name = "DateRangeEditor";
            this.Size = new System.Drawing.Size( 339, 194 );
            this.tabControlDateRange.ResumeLayout( false );
            this.tabPageAllTime.ResumeLayout( false );
            this.tabPageRelative.ResumeLayout( false );
            this.tabPageDay.ResumeLayout( false );
            this.tabPageMonth.ResumeLayout( false );
            this.tabPageMonth.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudMonthYear)).EndInit();
            this.tabPageDateRange.ResumeLayout( false );
            this.tabPageDateRange.PerformLayout();
            this.ResumeLayout( false );
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox cbRangePattern;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TabControl tabControlDateRange;
        private System.Windows.Forms.TabPage tabPageRelative;
        private System.Windows.Forms.TabPage tabPageDay;
        private System.Windows.Forms.TabPage tabPageMonth;
        private System.Windows.Forms.NumericUpDown nudMonthYear;
        private System.Windows.Forms.ComboBox cbMonthMonth;
        private System.Windows.Forms.TabPage tabPageDateRange;
        private System.Windows.Forms.ComboBox cbRelativePattern;
        private System.Windows.Forms.DateTimePicker dtpDayDate;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DateTimePicker dtpCustomTimeTo;
        private System.Windows.Forms.DateTimePicker dtpCustomDateTo;
        private System.Windows.Forms.DateTimePicker dtpCustomTimeFrom;
        private System.Windows.Forms.DateTimePicker dtpCustomDateFrom;
        private System.Windows.Forms.TabPage tabPageAllTime;
        private System.Windows.Forms.RichTextBox richTextBox1;
    }
}
