namespace CommonUtils.Reporter
{
    partial class SchedulerEditor
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControlSchedule = new System.Windows.Forms.TabControl();
            this.tabPageDaily = new System.Windows.Forms.TabPage();
            this.panelDaily = new System.Windows.Forms.Panel();
            this.nudEveryXDays = new System.Windows.Forms.NumericUpDown();
            this.label8 = new System.Windows.Forms.Label();
            this.rdbEveryday = new System.Windows.Forms.RadioButton();
            this.rdbEveryXDays = new System.Windows.Forms.RadioButton();
            this.tabPageWeekly = new System.Windows.Forms.TabPage();
            this.panelWeekly = new System.Windows.Forms.Panel();
            this.chkWednesday = new System.Windows.Forms.CheckBox();
            this.chkTuesday = new System.Windows.Forms.CheckBox();
            this.chkMonday = new System.Windows.Forms.CheckBox();
            this.chkSaturday = new System.Windows.Forms.CheckBox();
            this.chkFriday = new System.Windows.Forms.CheckBox();
            this.chkThursday = new System.Windows.Forms.CheckBox();
            this.chkSunday = new System.Windows.Forms.CheckBox();
            this.nudEveryXWeeks = new System.Windows.Forms.NumericUpDown();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.tabPageMonthly = new System.Windows.Forms.TabPage();
            this.panelMonthly = new System.Windows.Forms.Panel();
            this.nudEveryXTheMonths = new System.Windows.Forms.NumericUpDown();
            this.nudEveryXMonths = new System.Windows.Forms.NumericUpDown();
            this.nudMonthlyDay = new System.Windows.Forms.NumericUpDown();
            this.label14 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.cbMonthlyWeekDays = new System.Windows.Forms.ComboBox();
            this.cbMonthlyDays = new System.Windows.Forms.ComboBox();
            this.rdbMonthlyTheDay = new System.Windows.Forms.RadioButton();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.rdbMonthlyDay = new System.Windows.Forms.RadioButton();
            this.cbRecurrancePattern = new System.Windows.Forms.ComboBox();
            this.label18 = new System.Windows.Forms.Label();
            this.dtpGenerationTime = new System.Windows.Forms.DateTimePicker();
            this.label7 = new System.Windows.Forms.Label();
            this.tabControlSchedule.SuspendLayout();
            this.tabPageDaily.SuspendLayout();
            this.panelDaily.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudEveryXDays)).BeginInit();
            this.tabPageWeekly.SuspendLayout();
            this.panelWeekly.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudEveryXWeeks)).BeginInit();
            this.tabPageMonthly.SuspendLayout();
            this.panelMonthly.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudEveryXTheMonths)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudEveryXMonths)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMonthlyDay)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControlSchedule
            // 
            this.tabControlSchedule.Appearance = System.Windows.Forms.TabAppearance.Buttons;
            this.tabControlSchedule.Controls.Add(this.tabPageDaily);
            this.tabControlSchedule.Controls.Add(this.tabPageWeekly);
            this.tabControlSchedule.Controls.Add(this.tabPageMonthly);
            this.tabControlSchedule.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.tabControlSchedule.ItemSize = new System.Drawing.Size(50, 24);
            this.tabControlSchedule.Location = new System.Drawing.Point(0, 64);
            this.tabControlSchedule.Margin = new System.Windows.Forms.Padding(0);
            this.tabControlSchedule.Name = "tabControlSchedule";
            this.tabControlSchedule.Padding = new System.Drawing.Point(0, 0);
            this.tabControlSchedule.SelectedIndex = 0;
            this.tabControlSchedule.Size = new System.Drawing.Size(339, 137);
            this.tabControlSchedule.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.tabControlSchedule.TabIndex = 4;
            this.tabControlSchedule.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.tabControlSchedule_DrawItem);
            // 
            // tabPageDaily
            // 
            this.tabPageDaily.BackColor = System.Drawing.SystemColors.Window;
            this.tabPageDaily.Controls.Add(this.panelDaily);
            this.tabPageDaily.Location = new System.Drawing.Point(4, 28);
            this.tabPageDaily.Margin = new System.Windows.Forms.Padding(0);
            this.tabPageDaily.Name = "tabPageDaily";
            this.tabPageDaily.Size = new System.Drawing.Size(331, 105);
            this.tabPageDaily.TabIndex = 0;
            this.tabPageDaily.Text = "Daily";
            // 
            // panelDaily
            // 
            this.panelDaily.Controls.Add(this.nudEveryXDays);
            this.panelDaily.Controls.Add(this.label8);
            this.panelDaily.Controls.Add(this.rdbEveryday);
            this.panelDaily.Controls.Add(this.rdbEveryXDays);
            this.panelDaily.Location = new System.Drawing.Point(6, 10);
            this.panelDaily.Name = "panelDaily";
            this.panelDaily.Size = new System.Drawing.Size(304, 54);
            this.panelDaily.TabIndex = 0;
            // 
            // nudEveryXDays
            // 
            this.nudEveryXDays.Location = new System.Drawing.Point(71, 3);
            this.nudEveryXDays.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudEveryXDays.Name = "nudEveryXDays";
            this.nudEveryXDays.Size = new System.Drawing.Size(48, 20);
            this.nudEveryXDays.TabIndex = 1;
            this.nudEveryXDays.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudEveryXDays.ValueChanged += new System.EventHandler(this.nudEveryXDays_ValueChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label8.Location = new System.Drawing.Point(122, 7);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(35, 13);
            this.label8.TabIndex = 2;
            this.label8.Text = "day(s)";
            // 
            // rdbEveryday
            // 
            this.rdbEveryday.AutoSize = true;
            this.rdbEveryday.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rdbEveryday.Location = new System.Drawing.Point(3, 26);
            this.rdbEveryday.Name = "rdbEveryday";
            this.rdbEveryday.Size = new System.Drawing.Size(69, 17);
            this.rdbEveryday.TabIndex = 3;
            this.rdbEveryday.Text = "Everyday";
            this.rdbEveryday.UseVisualStyleBackColor = true;
            // 
            // rdbEveryXDays
            // 
            this.rdbEveryXDays.AutoSize = true;
            this.rdbEveryXDays.Checked = true;
            this.rdbEveryXDays.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rdbEveryXDays.Location = new System.Drawing.Point(3, 5);
            this.rdbEveryXDays.Name = "rdbEveryXDays";
            this.rdbEveryXDays.Size = new System.Drawing.Size(52, 17);
            this.rdbEveryXDays.TabIndex = 0;
            this.rdbEveryXDays.TabStop = true;
            this.rdbEveryXDays.Text = "Every";
            this.rdbEveryXDays.UseVisualStyleBackColor = true;
            this.rdbEveryXDays.CheckedChanged += new System.EventHandler(this.rdbEveryXDays_CheckedChanged);
            // 
            // tabPageWeekly
            // 
            this.tabPageWeekly.BackColor = System.Drawing.SystemColors.Window;
            this.tabPageWeekly.Controls.Add(this.panelWeekly);
            this.tabPageWeekly.Location = new System.Drawing.Point(4, 28);
            this.tabPageWeekly.Margin = new System.Windows.Forms.Padding(0);
            this.tabPageWeekly.Name = "tabPageWeekly";
            this.tabPageWeekly.Size = new System.Drawing.Size(331, 105);
            this.tabPageWeekly.TabIndex = 1;
            this.tabPageWeekly.Text = "Weekly";
            // 
            // panelWeekly
            // 
            this.panelWeekly.Controls.Add(this.chkWednesday);
            this.panelWeekly.Controls.Add(this.chkTuesday);
            this.panelWeekly.Controls.Add(this.chkMonday);
            this.panelWeekly.Controls.Add(this.chkSaturday);
            this.panelWeekly.Controls.Add(this.chkFriday);
            this.panelWeekly.Controls.Add(this.chkThursday);
            this.panelWeekly.Controls.Add(this.chkSunday);
            this.panelWeekly.Controls.Add(this.nudEveryXWeeks);
            this.panelWeekly.Controls.Add(this.label9);
            this.panelWeekly.Controls.Add(this.label10);
            this.panelWeekly.Location = new System.Drawing.Point(6, 10);
            this.panelWeekly.Name = "panelWeekly";
            this.panelWeekly.Size = new System.Drawing.Size(322, 92);
            this.panelWeekly.TabIndex = 0;
            // 
            // chkWednesday
            // 
            this.chkWednesday.AutoSize = true;
            this.chkWednesday.Location = new System.Drawing.Point(220, 43);
            this.chkWednesday.Name = "chkWednesday";
            this.chkWednesday.Size = new System.Drawing.Size(83, 17);
            this.chkWednesday.TabIndex = 6;
            this.chkWednesday.Text = "Wednesday";
            this.chkWednesday.UseVisualStyleBackColor = true;
            this.chkWednesday.CheckedChanged += new System.EventHandler(this.chkWednesday_CheckedChanged);
            // 
            // chkTuesday
            // 
            this.chkTuesday.AutoSize = true;
            this.chkTuesday.Location = new System.Drawing.Point(152, 43);
            this.chkTuesday.Name = "chkTuesday";
            this.chkTuesday.Size = new System.Drawing.Size(67, 17);
            this.chkTuesday.TabIndex = 5;
            this.chkTuesday.Text = "Tuesday";
            this.chkTuesday.UseVisualStyleBackColor = true;
            this.chkTuesday.CheckedChanged += new System.EventHandler(this.chkTuesday_CheckedChanged);
            // 
            // chkMonday
            // 
            this.chkMonday.AutoSize = true;
            this.chkMonday.Location = new System.Drawing.Point(75, 43);
            this.chkMonday.Name = "chkMonday";
            this.chkMonday.Size = new System.Drawing.Size(64, 17);
            this.chkMonday.TabIndex = 4;
            this.chkMonday.Text = "Monday";
            this.chkMonday.UseVisualStyleBackColor = true;
            this.chkMonday.CheckedChanged += new System.EventHandler(this.chkMonday_CheckedChanged);
            // 
            // chkSaturday
            // 
            this.chkSaturday.AutoSize = true;
            this.chkSaturday.Location = new System.Drawing.Point(152, 66);
            this.chkSaturday.Name = "chkSaturday";
            this.chkSaturday.Size = new System.Drawing.Size(68, 17);
            this.chkSaturday.TabIndex = 9;
            this.chkSaturday.Text = "Saturday";
            this.chkSaturday.UseVisualStyleBackColor = true;
            this.chkSaturday.CheckedChanged += new System.EventHandler(this.chkSaturday_CheckedChanged);
            // 
            // chkFriday
            // 
            this.chkFriday.AutoSize = true;
            this.chkFriday.Location = new System.Drawing.Point(75, 66);
            this.chkFriday.Name = "chkFriday";
            this.chkFriday.Size = new System.Drawing.Size(54, 17);
            this.chkFriday.TabIndex = 8;
            this.chkFriday.Text = "Friday";
            this.chkFriday.UseVisualStyleBackColor = true;
            this.chkFriday.CheckedChanged += new System.EventHandler(this.chkFriday_CheckedChanged);
            // 
            // chkThursday
            // 
            this.chkThursday.AutoSize = true;
            this.chkThursday.Location = new System.Drawing.Point(7, 66);
            this.chkThursday.Name = "chkThursday";
            this.chkThursday.Size = new System.Drawing.Size(70, 17);
            this.chkThursday.TabIndex = 7;
            this.chkThursday.Text = "Thursday";
            this.chkThursday.UseVisualStyleBackColor = true;
            this.chkThursday.CheckedChanged += new System.EventHandler(this.chkThursday_CheckedChanged);
            // 
            // chkSunday
            // 
            this.chkSunday.AutoSize = true;
            this.chkSunday.Location = new System.Drawing.Point(7, 43);
            this.chkSunday.Name = "chkSunday";
            this.chkSunday.Size = new System.Drawing.Size(62, 17);
            this.chkSunday.TabIndex = 3;
            this.chkSunday.Text = "Sunday";
            this.chkSunday.UseVisualStyleBackColor = true;
            this.chkSunday.CheckedChanged += new System.EventHandler(this.chkSunday_CheckedChanged);
            // 
            // nudEveryXWeeks
            // 
            this.nudEveryXWeeks.Location = new System.Drawing.Point(75, 8);
            this.nudEveryXWeeks.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudEveryXWeeks.Name = "nudEveryXWeeks";
            this.nudEveryXWeeks.Size = new System.Drawing.Size(48, 20);
            this.nudEveryXWeeks.TabIndex = 1;
            this.nudEveryXWeeks.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudEveryXWeeks.ValueChanged += new System.EventHandler(this.nudEveryXWeeks_ValueChanged);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label9.Location = new System.Drawing.Point(4, 10);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(65, 13);
            this.label9.TabIndex = 0;
            this.label9.Text = "Recur every";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label10.Location = new System.Drawing.Point(123, 10);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(62, 13);
            this.label10.TabIndex = 2;
            this.label10.Text = "week(s) on:";
            // 
            // tabPageMonthly
            // 
            this.tabPageMonthly.BackColor = System.Drawing.SystemColors.Window;
            this.tabPageMonthly.Controls.Add(this.panelMonthly);
            this.tabPageMonthly.Location = new System.Drawing.Point(4, 28);
            this.tabPageMonthly.Margin = new System.Windows.Forms.Padding(0);
            this.tabPageMonthly.Name = "tabPageMonthly";
            this.tabPageMonthly.Size = new System.Drawing.Size(331, 105);
            this.tabPageMonthly.TabIndex = 2;
            this.tabPageMonthly.Text = "Monthly";
            // 
            // panelMonthly
            // 
            this.panelMonthly.Controls.Add(this.nudEveryXTheMonths);
            this.panelMonthly.Controls.Add(this.nudEveryXMonths);
            this.panelMonthly.Controls.Add(this.nudMonthlyDay);
            this.panelMonthly.Controls.Add(this.label14);
            this.panelMonthly.Controls.Add(this.label13);
            this.panelMonthly.Controls.Add(this.cbMonthlyWeekDays);
            this.panelMonthly.Controls.Add(this.cbMonthlyDays);
            this.panelMonthly.Controls.Add(this.rdbMonthlyTheDay);
            this.panelMonthly.Controls.Add(this.label12);
            this.panelMonthly.Controls.Add(this.label11);
            this.panelMonthly.Controls.Add(this.rdbMonthlyDay);
            this.panelMonthly.Location = new System.Drawing.Point(6, 10);
            this.panelMonthly.Name = "panelMonthly";
            this.panelMonthly.Size = new System.Drawing.Size(307, 92);
            this.panelMonthly.TabIndex = 0;
            // 
            // nudEveryXTheMonths
            // 
            this.nudEveryXTheMonths.Location = new System.Drawing.Point(117, 64);
            this.nudEveryXTheMonths.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudEveryXTheMonths.Name = "nudEveryXTheMonths";
            this.nudEveryXTheMonths.Size = new System.Drawing.Size(48, 20);
            this.nudEveryXTheMonths.TabIndex = 9;
            this.nudEveryXTheMonths.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudEveryXTheMonths.ValueChanged += new System.EventHandler(this.nudEveryXTheMonths_ValueChanged);
            // 
            // nudEveryXMonths
            // 
            this.nudEveryXMonths.Location = new System.Drawing.Point(159, 5);
            this.nudEveryXMonths.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudEveryXMonths.Name = "nudEveryXMonths";
            this.nudEveryXMonths.Size = new System.Drawing.Size(48, 20);
            this.nudEveryXMonths.TabIndex = 3;
            this.nudEveryXMonths.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudEveryXMonths.ValueChanged += new System.EventHandler(this.nudEveryXMonths_ValueChanged);
            // 
            // nudMonthlyDay
            // 
            this.nudMonthlyDay.Location = new System.Drawing.Point(54, 5);
            this.nudMonthlyDay.Maximum = new decimal(new int[] {
            31,
            0,
            0,
            0});
            this.nudMonthlyDay.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudMonthlyDay.Name = "nudMonthlyDay";
            this.nudMonthlyDay.Size = new System.Drawing.Size(48, 20);
            this.nudMonthlyDay.TabIndex = 1;
            this.nudMonthlyDay.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudMonthlyDay.ValueChanged += new System.EventHandler(this.nudMonthlyDay_ValueChanged);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label14.Location = new System.Drawing.Point(169, 66);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(47, 13);
            this.label14.TabIndex = 10;
            this.label14.Text = "month(s)";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label13.Location = new System.Drawing.Point(51, 66);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(45, 13);
            this.label13.TabIndex = 8;
            this.label13.Text = "of every";
            // 
            // cbMonthlyWeekDays
            // 
            this.cbMonthlyWeekDays.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMonthlyWeekDays.FormattingEnabled = true;
            this.cbMonthlyWeekDays.Location = new System.Drawing.Point(159, 39);
            this.cbMonthlyWeekDays.Name = "cbMonthlyWeekDays";
            this.cbMonthlyWeekDays.Size = new System.Drawing.Size(121, 21);
            this.cbMonthlyWeekDays.TabIndex = 7;
            this.cbMonthlyWeekDays.SelectedIndexChanged += new System.EventHandler(this.cbMonthlyWeekDays_SelectedIndexChanged);
            // 
            // cbMonthlyDays
            // 
            this.cbMonthlyDays.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMonthlyDays.FormattingEnabled = true;
            this.cbMonthlyDays.Location = new System.Drawing.Point(54, 39);
            this.cbMonthlyDays.Name = "cbMonthlyDays";
            this.cbMonthlyDays.Size = new System.Drawing.Size(81, 21);
            this.cbMonthlyDays.TabIndex = 6;
            this.cbMonthlyDays.SelectedIndexChanged += new System.EventHandler(this.cbMonthlyDays_SelectedIndexChanged);
            // 
            // rdbMonthlyTheDay
            // 
            this.rdbMonthlyTheDay.AutoSize = true;
            this.rdbMonthlyTheDay.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rdbMonthlyTheDay.Location = new System.Drawing.Point(3, 40);
            this.rdbMonthlyTheDay.Name = "rdbMonthlyTheDay";
            this.rdbMonthlyTheDay.Size = new System.Drawing.Size(44, 17);
            this.rdbMonthlyTheDay.TabIndex = 5;
            this.rdbMonthlyTheDay.Text = "The";
            this.rdbMonthlyTheDay.UseVisualStyleBackColor = true;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label12.Location = new System.Drawing.Point(217, 7);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(47, 13);
            this.label12.TabIndex = 4;
            this.label12.Text = "month(s)";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label11.Location = new System.Drawing.Point(108, 7);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(45, 13);
            this.label11.TabIndex = 2;
            this.label11.Text = "of every";
            // 
            // rdbMonthlyDay
            // 
            this.rdbMonthlyDay.AutoSize = true;
            this.rdbMonthlyDay.Checked = true;
            this.rdbMonthlyDay.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rdbMonthlyDay.Location = new System.Drawing.Point(3, 5);
            this.rdbMonthlyDay.Name = "rdbMonthlyDay";
            this.rdbMonthlyDay.Size = new System.Drawing.Size(44, 17);
            this.rdbMonthlyDay.TabIndex = 0;
            this.rdbMonthlyDay.TabStop = true;
            this.rdbMonthlyDay.Text = "Day";
            this.rdbMonthlyDay.UseVisualStyleBackColor = true;
            this.rdbMonthlyDay.CheckedChanged += new System.EventHandler(this.rdbMonthlyDay_CheckedChanged);
            // 
            // cbRecurrancePattern
            // 
            this.cbRecurrancePattern.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRecurrancePattern.FormattingEnabled = true;
            this.cbRecurrancePattern.Location = new System.Drawing.Point(112, 40);
            this.cbRecurrancePattern.Name = "cbRecurrancePattern";
            this.cbRecurrancePattern.Size = new System.Drawing.Size(121, 21);
            this.cbRecurrancePattern.TabIndex = 3;
            this.cbRecurrancePattern.SelectedIndexChanged += new System.EventHandler(this.cbRecurrancePattern_SelectedIndexChanged);
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label18.Location = new System.Drawing.Point(0, 43);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(99, 13);
            this.label18.TabIndex = 2;
            this.label18.Text = "Recurrance pattern";
            // 
            // dtpGenerationTime
            // 
            this.dtpGenerationTime.CustomFormat = "HH:mm:ss";
            this.dtpGenerationTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpGenerationTime.Location = new System.Drawing.Point(112, 6);
            this.dtpGenerationTime.Name = "dtpGenerationTime";
            this.dtpGenerationTime.ShowUpDown = true;
            this.dtpGenerationTime.Size = new System.Drawing.Size(112, 20);
            this.dtpGenerationTime.TabIndex = 1;
            this.dtpGenerationTime.ValueChanged += new System.EventHandler(this.dtpGenerationTime_ValueChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label7.Location = new System.Drawing.Point(0, 12);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(85, 13);
            this.label7.TabIndex = 0;
            this.label7.Text = "Generation Time";
            // 
            // SchedulerEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cbRecurrancePattern);
            this.Controls.Add(this.label18);
            this.Controls.Add(this.dtpGenerationTime);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.tabControlSchedule);
            this.Name = "SchedulerEditor";
            this.Size = new System.Drawing.Size(339, 200);
            this.tabControlSchedule.ResumeLayout(false);
            this.tabPageDaily.ResumeLayout(false);
            this.panelDaily.ResumeLayout(false);
            this.panelDaily.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudEveryXDays)).EndInit();
            this.tabPageWeekly.ResumeLayout(false);
            this.panelWeekly.ResumeLayout(false);
            this.panelWeekly.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudEveryXWeeks)).EndInit();
            this.tabPageMonthly.ResumeLayout(false);
            this.panelMonthly.ResumeLayout(false);
            this.panelMonthly.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudEveryXTheMonths)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudEveryXMonths)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMonthlyDay)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TabControl tabControlSchedule;
        private System.Windows.Forms.TabPage tabPageDaily;
        private System.Windows.Forms.Panel panelDaily;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.RadioButton rdbEveryday;
        private System.Windows.Forms.RadioButton rdbEveryXDays;
        private System.Windows.Forms.TabPage tabPageWeekly;
        private System.Windows.Forms.Panel panelWeekly;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TabPage tabPageMonthly;
        private System.Windows.Forms.Panel panelMonthly;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.ComboBox cbMonthlyWeekDays;
        private System.Windows.Forms.ComboBox cbMonthlyDays;
        private System.Windows.Forms.RadioButton rdbMonthlyTheDay;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.RadioButton rdbMonthlyDay;
        private System.Windows.Forms.ComboBox cbRecurrancePattern;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.DateTimePicker dtpGenerationTime;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.NumericUpDown nudEveryXDays;
        private System.Windows.Forms.NumericUpDown nudEveryXWeeks;
        private System.Windows.Forms.NumericUpDown nudEveryXTheMonths;
        private System.Windows.Forms.NumericUpDown nudEveryXMonths;
        private System.Windows.Forms.NumericUpDown nudMonthlyDay;
        private System.Windows.Forms.CheckBox chkWednesday;
        private System.Windows.Forms.CheckBox chkTuesday;
        private System.Windows.Forms.CheckBox chkMonday;
        private System.Windows.Forms.CheckBox chkSaturday;
        private System.Windows.Forms.CheckBox chkFriday;
        private System.Windows.Forms.CheckBox chkThursday;
        private System.Windows.Forms.CheckBox chkSunday;
    }
}
