namespace CommonUtils.Reporter
{
    partial class EmailUsersAndGroups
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
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnConfigure = new System.Windows.Forms.Button();
            this.tbUsersAndGroups = new System.Windows.Forms.TextBox();
            this.cbSendByMail = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // btnConfigure
            // 
            this.btnConfigure.Enabled = false;
            this.btnConfigure.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnConfigure.Location = new System.Drawing.Point( 226, 45 );
            this.btnConfigure.Name = "btnConfigure";
            this.btnConfigure.Size = new System.Drawing.Size( 113, 23 );
            this.btnConfigure.TabIndex = 6;
            this.btnConfigure.Text = "Configure";
            this.btnConfigure.UseVisualStyleBackColor = true;
            this.btnConfigure.Click += new System.EventHandler( this.btnConfigure_Click );
            // 
            // tbUsersAndGroups
            // 
            this.tbUsersAndGroups.Enabled = false;
            this.tbUsersAndGroups.Location = new System.Drawing.Point( 0, 23 );
            this.tbUsersAndGroups.Name = "tbUsersAndGroups";
            this.tbUsersAndGroups.ReadOnly = true;
            this.tbUsersAndGroups.Size = new System.Drawing.Size( 339, 20 );
            this.tbUsersAndGroups.TabIndex = 5;
            // 
            // cbSendByMail
            // 
            this.cbSendByMail.AutoSize = true;
            this.cbSendByMail.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cbSendByMail.Location = new System.Drawing.Point( 0, 0 );
            this.cbSendByMail.Name = "cbSendByMail";
            this.cbSendByMail.Size = new System.Drawing.Size( 137, 17 );
            this.cbSendByMail.TabIndex = 4;
            this.cbSendByMail.Text = "Send report by email to:";
            this.cbSendByMail.UseVisualStyleBackColor = true;
            this.cbSendByMail.CheckedChanged += new System.EventHandler( this.cbSendByMail_CheckedChanged );
            // 
            // EmailUsersAndGroups
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add( this.btnConfigure );
            this.Controls.Add( this.tbUsersAndGroups );
            this.Controls.Add( this.cbSendByMail );
            this.Name = "EmailUsersAndGroups";
            this.Size = new System.Drawing.Size( 338, 68 );
            this.Load += new System.EventHandler( this.EmailUsersAndGroups_Load );
            this.ResumeLayout( false );
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnConfigure;
        private System.Windows.Forms.TextBox tbUsersAndGroups;
        private System.Windows.Forms.CheckBox cbSendByMail;
    }
}
