/*
 * Asks the user for one line of text. OK closes the dialog only when the validator given by the
 * caller accepts the text; the validator shows its own message when it refuses.
 */
using System;
using System.Windows.Forms;

namespace MiscUtils.Dialogs
{
    public class DialogInputString : Form
    {
        private Func<string, bool> validate;
        private Label lblDescription;
        private TextBox edString;
        private Button btnOK;
        private Button btnCancel;

        public DialogInputString(Func<string, bool> validate, string title, string description)
        {
            this.validate = validate;
            InitializeComponent();
            Text = title;
            lblDescription.Text = description;
        }

        /// <summary>
        /// The text entered, trimmed.
        /// </summary>
        public string String
        {
            get { return edString.Text.Trim(); }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (validate != null && !validate(String))
            {
                edString.Focus();
                return;
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            this.lblDescription = new System.Windows.Forms.Label();
            this.edString = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblDescription
            // 
            this.lblDescription.Location = new System.Drawing.Point(12, 9);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(300, 30);
            this.lblDescription.TabIndex = 0;
            // 
            // edString
            // 
            this.edString.Location = new System.Drawing.Point(12, 42);
            this.edString.Name = "edString";
            this.edString.Size = new System.Drawing.Size(300, 20);
            this.edString.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(156, 74);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(237, 74);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            // 
            // DialogInputString
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(324, 109);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.edString);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DialogInputString";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
