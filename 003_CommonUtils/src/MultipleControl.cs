/*
 * Shows one value editor out of six, each in its own docked panel stacked inside this control: a
 * text box, a drop-down list, an editable drop-down, a date picker, a time picker, or a date
 * picker and a time picker side by side. Setting SelectedControl brings the matching panel to the
 * front, gives tab stops to its inputs and reads their current string. Value is kept as one
 * string. Its setter pushes the text into the active input, and every input's change event runs
 * OnSelectedTextChanged, which rebuilds the string from the active input only.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using renrorel;

namespace CommonUtils
{
	/// <summary>
	/// MultipleControl defines a user control that can be displayes as an edit box 
	/// or a combo box working with a string. This is used when a dataset query can return either values 
	/// or constants. Setting SelectedpControl just selects which control to use.
	/// When you set the value only the selected control gets the value.
	/// </summary>
	public class MultipleControl : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel panelEditBox;
		private System.Windows.Forms.TextBox edValue;
		private System.Windows.Forms.DateTimePicker dtDate;
		private System.Windows.Forms.Panel panelDatePicker;
		private System.Windows.Forms.Panel panelTimePicker;
		private System.Windows.Forms.DateTimePicker dtTime;
		private System.Windows.Forms.Panel panelComboBox;
		private System.Windows.Forms.ComboBox cbValue;
		private System.Windows.Forms.Panel panelEditComboBox;
		private System.Windows.Forms.ComboBox cbEditValue;
		private System.Windows.Forms.Panel panelDateTimePicker;
		private System.Windows.Forms.DateTimePicker dtDateTimeDate;
		private System.Windows.Forms.DateTimePicker dtDateTimeTime;
		private System.Windows.Forms.Panel panelPlaceHolder;

		/// <summary>
		/// Read by every switch below; Value, Items and SelectedIndex all act only on the input of
		/// this type.
		/// </summary>
		private ControlType selectedControl;
		/// <summary>
		/// String form of the active input's value. The other inputs are not updated from it, so
		/// switching types replaces it with the new input's contents.
		/// </summary>
		private string controlValue;

		// Defines control type to show
		public ControlType SelectedControl
		{
			get { return this.selectedControl;  } 
			set 
			{ 
				// Panels shown earlier stay visible. The chosen panel covers them because all
				// panels are docked Fill and this one is brought to the front.
				this.selectedControl = value; 

				// reset tabstop
				SetTabStop(false);

				// Show selected control
				switch (this.selectedControl)
				{
					case ControlType.DateTimePicker:
					{
						// set tabstop
						this.dtDateTimeDate.TabStop = true;
						this.dtDateTimeTime.TabStop = true;
						// show date picker
						this.panelDateTimePicker.Show();
						this.panelDateTimePicker.BringToFront();
						// set value
						DateTime dt = new DateTime(this.dtDateTimeDate.Value.Year, this.dtDateTimeDate.Value.Month, this.dtDateTimeDate.Value.Day, this.dtDateTimeTime.Value.Hour,  this.dtDateTimeTime.Value.Minute, this.dtDateTimeTime.Value.Second);
						this.controlValue = dt.ToString();
						break;
					}
					case ControlType.DatePicker:
					{
						// set tabstop
						this.dtDate.TabStop = true;
						// set date format
						this.dtDate.CustomFormat = FormatUtils.DateFormatShort;
						// CustomFormat takes effect only while Format is Custom.
						this.dtDate.Format = DateTimePickerFormat.Custom;
						// show date picker
						this.panelDatePicker.Show();
						this.panelDatePicker.BringToFront();
						// set value
						this.controlValue = this.dtDate.Value.ToShortDateString();
						break;
					}

					case ControlType.TimePicker:
					{
						// set tabstop
						this.dtTime.TabStop = true;
						// set time format
						this.dtTime.CustomFormat = FormatUtils.TimeFormatShort;
						this.dtTime.Format = DateTimePickerFormat.Custom;
						// show time  picker
						this.panelTimePicker.Show();
						this.panelTimePicker.BringToFront();
						// set value
						this.controlValue = this.dtTime.Value.ToLongTimeString();
						break;
					}

					case ControlType.ComboBox:
					{
						// set tabstop
						this.cbValue.TabStop = true;
						// show combo box
						this.panelComboBox.Show();
						this.panelComboBox.BringToFront();
						// set value
						this.controlValue = (string) this.cbValue.SelectedItem;
						break;
					}

					case ControlType.EditBox:
					{
						// set tabstop
						this.edValue.TabStop = true;
						// show edit box
						this.panelEditBox.Show();
						this.panelEditBox.BringToFront();
						// set value
						this.controlValue = this.edValue.Text;
						break;
					}

					case ControlType.EditComboBox:
					{
						// set tabstop
						this.cbEditValue.TabStop = true;
						// show edit comboo box
						this.panelEditComboBox.Show();
						this.panelEditComboBox.BringToFront();
						// set value
						this.controlValue = this.cbEditValue.Text;
						break;
					}

				}

			}
		}

		/// <summary>
		/// Defines the value of the supported controls defined by the property SelectedControl
		/// </summary>
		public string Value 
		{
			get { return this.controlValue; }
			set { 
				this.controlValue = value; 
				switch (this.selectedControl)
				{
					case ControlType.DateTimePicker:
					{
						// Null resets the pickers to the current time, and DateTime.Parse throws
						// FormatException on text it cannot read in the current culture. A changed
						// picker value raises ValueChanged, and the handler then replaces
						// controlValue with the picker's own format.
						if (this.controlValue != null)
						{
							DateTime dt = DateTime.Parse(this.controlValue);
							this.dtDateTimeDate.Value = dt;
							this.dtDateTimeTime.Value = dt;
						}
						else
						{
							this.dtDateTimeDate.Value = DateTime.Now;
							this.dtDateTimeTime.Value = DateTime.Now;
						}

						break;
					}
					case ControlType.DatePicker:
					{
						if (this.controlValue != null)
							this.dtDate.Value = DateTime.Parse(this.controlValue);
						else
							this.dtDate.Value = DateTime.Now;
						break;
					}
					case ControlType.TimePicker:
					{
						if (this.controlValue != null)
							this.dtTime.Value = DateTime.Parse(this.controlValue);
						else
							this.dtTime.Value = DateTime.Now;
						break;
					}

					case ControlType.ComboBox:
					{
						// The SelectedIndexChanged this raises also rewrites controlValue from the
						// selection that results.
						this.cbValue.SelectedItem = this.controlValue;
						break;
					}
					case ControlType.EditComboBox:
					{
						this.cbEditValue.Text = this.controlValue;
						break;
					}

					case ControlType.EditBox:
					{
						this.edValue.Text = this.controlValue;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Returns collection of Combo items
		/// </summary>
		public ComboBox.ObjectCollection Items
		{
			get 
			{
				// Returns null unless a combo type is active, so SelectedControl must be set
				// before items are added.
				if (this.selectedControl == ControlType.ComboBox)
					return this.cbValue.Items;
				else if (this.selectedControl == ControlType.EditComboBox)
					return this.cbEditValue.Items;
				else
					return null; 
			}
		}

		/// <summary>
		/// Returns the index of the selected item from the combo box
		/// </summary>
		public int SelectedIndex
		{
			get 
			{
				if (this.selectedControl == ControlType.ComboBox)
					return this.cbValue.SelectedIndex;
				else if (this.selectedControl == ControlType.EditComboBox)
					return this.cbEditValue.SelectedIndex;
				else
					return -1; 
			}
			set 
			{
				if (this.selectedControl == ControlType.ComboBox)
				{
					// Only indices below the item count are applied; for non-combo types the
					// setter does nothing.
					if (this.cbValue.Items.Count > value)
						this.cbValue.SelectedIndex = value;
				}
				else if (this.selectedControl == ControlType.EditComboBox)
				{
					if (this.cbEditValue.Items.Count > value)
						this.cbEditValue.SelectedIndex = value;
				}
			}
		}

		private void SetTabStop (bool value)
		{
			this.dtDate.TabStop		= value;
			this.dtTime.TabStop		= value;
			this.cbValue.TabStop	= value;
			this.cbEditValue.TabStop= value;
			this.edValue.TabStop	= value;
			this.dtDateTimeDate.TabStop = value;
			this.dtDateTimeTime.TabStop = value;
		}

		private void SetControlSize()
		{
			//  resize date and time fields
			int DateTimeWidth = this.Width - 5;
			// Each picker gets half of the width minus 5. At the default width of 172 that is 83
			// each, leaving 6 pixels for panelPlaceHolder between them.
			this.dtDateTimeDate.Width = DateTimeWidth / 2;
			this.dtDateTimeTime.Width = DateTimeWidth / 2;
		}

		public MultipleControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		private void MultipleControl_Load(object sender, System.EventArgs e)
		{
			// Runs the setter again with the stored type, so the matching panel is shown and Value
			// is read once the control is loaded.
			SelectedControl = this.selectedControl;
		}

		private void MultipleControl_Resize(object sender, System.EventArgs e)
		{
			SetControlSize();
		}
		
		/// <summary>
		///  initialize the value from values on change
		/// </summary>
		private void OnSelectedTextChanged(object sender, System.EventArgs e)
		{
			// Initialize the control value
			switch (this.selectedControl)
			{
				// Shared handler for the change events of all six inputs. Only the active type's
				// input updates controlValue, so edits in hidden inputs are ignored.
				case ControlType.DateTimePicker:
				{
					DateTime dt = new DateTime(this.dtDateTimeDate.Value.Year, this.dtDateTimeDate.Value.Month, this.dtDateTimeDate.Value.Day, this.dtDateTimeTime.Value.Hour,  this.dtDateTimeTime.Value.Minute, this.dtDateTimeTime.Value.Second);
					this.controlValue = dt.ToString();
					break;
				}
				case ControlType.DatePicker:
				{
					this.controlValue = this.dtDate.Value.ToShortDateString();
					break;
				}
				case ControlType.TimePicker:
				{
					this.controlValue = this.dtTime.Value.ToLongTimeString();
					break;
				}
				case ControlType.ComboBox:
				{
					this.controlValue = (string) this.cbValue.SelectedItem;
					break;
				}
				case ControlType.EditBox:
				{
					this.controlValue = this.edValue.Text;
					break;
				}
				case ControlType.EditComboBox:
				{
					this.controlValue = this.cbEditValue.Text;
					break;
				}
			}
		}

		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// All panels start hidden and docked Fill. In the date-time panel the placeholder is added
		/// first, so it is docked last and fills the space the two edge-docked pickers leave.
		/// </summary>
		private void InitializeComponent()
		{
			this.panelEditBox = new System.Windows.Forms.Panel();
			this.edValue = new System.Windows.Forms.TextBox();
			this.dtDate = new System.Windows.Forms.DateTimePicker();
			this.panelDatePicker = new System.Windows.Forms.Panel();
			this.panelTimePicker = new System.Windows.Forms.Panel();
			this.dtTime = new System.Windows.Forms.DateTimePicker();
			this.panelComboBox = new System.Windows.Forms.Panel();
			this.cbValue = new System.Windows.Forms.ComboBox();
			this.panelEditComboBox = new System.Windows.Forms.Panel();
			this.cbEditValue = new System.Windows.Forms.ComboBox();
			this.panelDateTimePicker = new System.Windows.Forms.Panel();
			this.panelPlaceHolder = new System.Windows.Forms.Panel();
			this.dtDateTimeDate = new System.Windows.Forms.DateTimePicker();
			this.dtDateTimeTime = new System.Windows.Forms.DateTimePicker();
			this.panelEditBox.SuspendLayout();
			this.panelDatePicker.SuspendLayout();
			this.panelTimePicker.SuspendLayout();
			this.panelComboBox.SuspendLayout();
			this.panelEditComboBox.SuspendLayout();
			this.panelDateTimePicker.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelEditBox
			// 
			this.panelEditBox.Controls.Add(this.edValue);
			this.panelEditBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelEditBox.Location = new System.Drawing.Point(0, 0);
			this.panelEditBox.Name = "panelEditBox";
			this.panelEditBox.Size = new System.Drawing.Size(172, 21);
			this.panelEditBox.TabIndex = 0;
			this.panelEditBox.Visible = false;
			// 
			// edValue
			// 
			this.edValue.Dock = System.Windows.Forms.DockStyle.Fill;
			this.edValue.Location = new System.Drawing.Point(0, 0);
			this.edValue.Name = "edValue";
			this.edValue.Size = new System.Drawing.Size(172, 20);
			this.edValue.TabIndex = 0;
			this.edValue.TextChanged += new System.EventHandler(this.OnSelectedTextChanged);
			// 
			// dtDate
			// 
			this.dtDate.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dtDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtDate.Location = new System.Drawing.Point(0, 0);
			this.dtDate.Name = "dtDate";
			this.dtDate.Size = new System.Drawing.Size(172, 20);
			this.dtDate.TabIndex = 0;
			this.dtDate.ValueChanged += new System.EventHandler(this.OnSelectedTextChanged);
			// 
			// panelDatePicker
			// 
			this.panelDatePicker.Controls.Add(this.dtDate);
			this.panelDatePicker.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelDatePicker.Location = new System.Drawing.Point(0, 0);
			this.panelDatePicker.Name = "panelDatePicker";
			this.panelDatePicker.Size = new System.Drawing.Size(172, 21);
			this.panelDatePicker.TabIndex = 0;
			this.panelDatePicker.Visible = false;
			// 
			// panelTimePicker
			// 
			this.panelTimePicker.Controls.Add(this.dtTime);
			this.panelTimePicker.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelTimePicker.Location = new System.Drawing.Point(0, 0);
			this.panelTimePicker.Name = "panelTimePicker";
			this.panelTimePicker.Size = new System.Drawing.Size(172, 21);
			this.panelTimePicker.TabIndex = 0;
			this.panelTimePicker.Visible = false;
			// 
			// dtTime
			// 
			this.dtTime.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dtTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
			this.dtTime.Location = new System.Drawing.Point(0, 0);
			this.dtTime.Name = "dtTime";
			this.dtTime.ShowUpDown = true;
			this.dtTime.Size = new System.Drawing.Size(172, 20);
			this.dtTime.TabIndex = 0;
			this.dtTime.ValueChanged += new System.EventHandler(this.OnSelectedTextChanged);
			// 
			// panelComboBox
			// 
			this.panelComboBox.Controls.Add(this.cbValue);
			this.panelComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelComboBox.Location = new System.Drawing.Point(0, 0);
			this.panelComboBox.Name = "panelComboBox";
			this.panelComboBox.Size = new System.Drawing.Size(172, 21);
			this.panelComboBox.TabIndex = 0;
			this.panelComboBox.Visible = false;
			// 
			// cbValue
			// 
			this.cbValue.Dock = System.Windows.Forms.DockStyle.Fill;
			this.cbValue.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbValue.FormattingEnabled = true;
			this.cbValue.Location = new System.Drawing.Point(0, 0);
			this.cbValue.Name = "cbValue";
			this.cbValue.Size = new System.Drawing.Size(172, 21);
			this.cbValue.TabIndex = 0;
			this.cbValue.SelectedIndexChanged += new System.EventHandler(this.OnSelectedTextChanged);
			// 
			// panelEditComboBox
			// 
			this.panelEditComboBox.Controls.Add(this.cbEditValue);
			this.panelEditComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelEditComboBox.Location = new System.Drawing.Point(0, 0);
			this.panelEditComboBox.Name = "panelEditComboBox";
			this.panelEditComboBox.Size = new System.Drawing.Size(172, 21);
			this.panelEditComboBox.TabIndex = 0;
			this.panelEditComboBox.Visible = false;
			// 
			// cbEditValue
			// 
			this.cbEditValue.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
			this.cbEditValue.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.cbEditValue.Dock = System.Windows.Forms.DockStyle.Fill;
			this.cbEditValue.FormattingEnabled = true;
			this.cbEditValue.Location = new System.Drawing.Point(0, 0);
			this.cbEditValue.Name = "cbEditValue";
			this.cbEditValue.Size = new System.Drawing.Size(172, 21);
			this.cbEditValue.TabIndex = 0;
			this.cbEditValue.TextChanged += new System.EventHandler(this.OnSelectedTextChanged);
			// 
			// panelDateTimePicker
			// 
			this.panelDateTimePicker.Controls.Add(this.panelPlaceHolder);
			this.panelDateTimePicker.Controls.Add(this.dtDateTimeDate);
			this.panelDateTimePicker.Controls.Add(this.dtDateTimeTime);
			this.panelDateTimePicker.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelDateTimePicker.Location = new System.Drawing.Point(0, 0);
			this.panelDateTimePicker.Name = "panelDateTimePicker";
			this.panelDateTimePicker.Size = new System.Drawing.Size(172, 21);
			this.panelDateTimePicker.TabIndex = 2;
			this.panelDateTimePicker.Visible = false;
			// 
			// panelPlaceHolder
			// 
			this.panelPlaceHolder.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelPlaceHolder.Location = new System.Drawing.Point(84, 0);
			this.panelPlaceHolder.Name = "panelPlaceHolder";
			this.panelPlaceHolder.Size = new System.Drawing.Size(4, 21);
			this.panelPlaceHolder.TabIndex = 3;
			// 
			// dtDateTimeDate
			// 
			this.dtDateTimeDate.CustomFormat = renrorel.FormatUtils.DateFormatShort;
			this.dtDateTimeDate.Dock = System.Windows.Forms.DockStyle.Left;
			this.dtDateTimeDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtDateTimeDate.Location = new System.Drawing.Point(0, 0);
			this.dtDateTimeDate.Name = "dtDateTimeDate";
			this.dtDateTimeDate.Size = new System.Drawing.Size(84, 20);
			this.dtDateTimeDate.TabIndex = 0;
			this.dtDateTimeDate.ValueChanged += new System.EventHandler(this.OnSelectedTextChanged);
			// 
			// dtDateTimeTime
			// 
			this.dtDateTimeTime.CustomFormat = renrorel.FormatUtils.TimeFormatShort;
			this.dtDateTimeTime.Dock = System.Windows.Forms.DockStyle.Right;
			this.dtDateTimeTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtDateTimeTime.Location = new System.Drawing.Point(88, 0);
			this.dtDateTimeTime.Name = "dtDateTimeTime";
			this.dtDateTimeTime.ShowUpDown = true;
			this.dtDateTimeTime.Size = new System.Drawing.Size(84, 20);
			this.dtDateTimeTime.TabIndex = 1;
			this.dtDateTimeTime.ValueChanged += new System.EventHandler(this.OnSelectedTextChanged);
			// 
			// MultipleControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panelDateTimePicker);
			this.Controls.Add(this.panelEditComboBox);
			this.Controls.Add(this.panelComboBox);
			this.Controls.Add(this.panelTimePicker);
			this.Controls.Add(this.panelDatePicker);
			this.Controls.Add(this.panelEditBox);
			this.Name = "MultipleControl";
			this.Size = new System.Drawing.Size(172, 21);
			this.Load += new System.EventHandler(this.MultipleControl_Load);
			this.Resize += new System.EventHandler(this.MultipleControl_Resize);
			this.panelEditBox.ResumeLayout(false);
			this.panelEditBox.PerformLayout();
			this.panelDatePicker.ResumeLayout(false);
			this.panelTimePicker.ResumeLayout(false);
			this.panelComboBox.ResumeLayout(false);
			this.panelEditComboBox.ResumeLayout(false);
			this.panelDateTimePicker.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
