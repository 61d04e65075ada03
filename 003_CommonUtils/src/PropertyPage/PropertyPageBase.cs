/*
 * The base of the property dialogs: a tab control that the derived dialog fills with its pages,
 * and OK, Cancel and Apply buttons under it. OK and Apply ask every ValidateData handler in turn
 * and stop at the first that refuses; then they raise SaveData and clear IsDirty. OK then closes
 * the dialog with DialogResult.OK. Apply is enabled only while IsDirty is set, and
 * HideApplyButton removes it for dialogs that save only on OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CommonUtils.PropertyPage
{
    public class PropertyPageBase : Form
    {
        public delegate void SaveDataDelegate(bool isNew, PropertyPageBase sender);
        public delegate bool ValidateDataDelegate();

        /// <summary>
        /// Raised by OK and Apply once every ValidateData handler has accepted the data.
        /// </summary>
        public event SaveDataDelegate SaveData;
        public event ValidateDataDelegate ValidateData;

        protected TabControl tabProperties;
        protected Button btnOK;
        protected Button btnCancel;
        protected Button btnApply;

        private bool isDirty = false;

        public PropertyPageBase()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The same buttons under the names some dialogs use.
        /// </summary>
        protected Button OK
        {
            get { return btnOK; }
        }

        protected Button Cancel
        {
            get { return btnCancel; }
        }

        /// <summary>
        /// Set by the pages when the user changes something; it enables Apply.
        /// </summary>
        public bool IsDirty
        {
            get { return isDirty; }
            set
            {
                isDirty = value;
                btnApply.Enabled = value;
            }
        }

        /// <summary>
        /// Set by the caller when the user may only look at the data; the pages decide what
        /// that locks.
        /// </summary>
        public bool IsReadOnly { get; set; }

        /// <summary>
        /// Handed to the SaveData handlers: true when the object being edited is a new one.
        /// </summary>
        public bool IsNew { get; set; }

        public void HideApplyButton()
        {
            if (!btnApply.Visible)
                return;

            btnApply.Visible = false;
            // OK and Cancel move right into the place that Apply leaves.
            int shift = btnApply.Left - btnCancel.Left;
            btnOK.Left += shift;
            btnCancel.Left += shift;
        }

        /// <summary>
        /// Validates and saves; false when a ValidateData handler refused the data.
        /// </summary>
        private bool Apply()
        {
            if (ValidateData != null)
            {
                foreach (ValidateDataDelegate validate in ValidateData.GetInvocationList())
                {
                    if (!validate())
                        return false;
                }
            }

            if (SaveData != null)
                SaveData(IsNew, this);

            IsDirty = false;
            return true;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (!Apply())
                return;

            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            Apply();
        }

        private void InitializeComponent()
        {
            this.tabProperties = new System.Windows.Forms.TabControl();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnApply = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // tabProperties
            // 
            this.tabProperties.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabProperties.Location = new System.Drawing.Point(9, 9);
            this.tabProperties.Name = "tabProperties";
            this.tabProperties.SelectedIndex = 0;
            this.tabProperties.Size = new System.Drawing.Size(381, 361);
            this.tabProperties.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(153, 377);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(234, 377);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnApply
            // 
            this.btnApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnApply.Enabled = false;
            this.btnApply.Location = new System.Drawing.Point(315, 377);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(75, 23);
            this.btnApply.TabIndex = 3;
            this.btnApply.Text = "&Apply";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // PropertyPageBase
            // 
            // no AutoScaleDimensions here: the derived dialog's own designer code sets them, and Mono would scale the
            // base's controls twice
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(399, 408);
            this.Controls.Add(this.tabProperties);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnApply);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PropertyPageBase";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
