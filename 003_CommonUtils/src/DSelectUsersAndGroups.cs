/*
 * Lets the user pick groups and users out of those in the settings (UsersManager). The caller
 * fills SelectedGroups and SelectedUsers before showing the dialog; those entries start checked.
 * OK replaces both lists with the checked entries; Cancel leaves them as they were.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using renrorel.UsersSettings;

namespace CommonUtils
{
    public class DSelectUsersAndGroups : Form
    {
        private List<Guid> selectedUsers = new List<Guid>();
        private List<Guid> selectedGroups = new List<Guid>();

        private Label lblGroups;
        private CheckedListBox clbGroups;
        private Label lblUsers;
        private CheckedListBox clbUsers;
        private Button btnOK;
        private Button btnCancel;

        public DSelectUsersAndGroups()
        {
            InitializeComponent();
        }

        public List<Guid> SelectedUsers
        {
            get { return selectedUsers; }
        }

        public List<Guid> SelectedGroups
        {
            get { return selectedGroups; }
        }

        /// <summary>
        /// One entry of a list: the id kept for the result and the name shown.
        /// </summary>
        private class Entry
        {
            public Guid Id;
            public string Name;

            public override string ToString()
            {
                return Name;
            }
        }

        private void DSelectUsersAndGroups_Load(object sender, EventArgs e)
        {
            UsersManager um = new UsersManager();
            foreach (Group group in um.GetGroups())
                clbGroups.Items.Add(new Entry { Id = group.Id, Name = group.Name }, selectedGroups.Contains(group.Id));
            foreach (User user in um.GetUsers())
                clbUsers.Items.Add(new Entry { Id = user.Id, Name = user.Name }, selectedUsers.Contains(user.Id));
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            selectedGroups.Clear();
            foreach (Entry entry in clbGroups.CheckedItems)
                selectedGroups.Add(entry.Id);

            selectedUsers.Clear();
            foreach (Entry entry in clbUsers.CheckedItems)
                selectedUsers.Add(entry.Id);

            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            this.lblGroups = new System.Windows.Forms.Label();
            this.clbGroups = new System.Windows.Forms.CheckedListBox();
            this.lblUsers = new System.Windows.Forms.Label();
            this.clbUsers = new System.Windows.Forms.CheckedListBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblGroups
            // 
            this.lblGroups.AutoSize = true;
            this.lblGroups.Location = new System.Drawing.Point(12, 9);
            this.lblGroups.Name = "lblGroups";
            this.lblGroups.Text = "&Groups:";
            // 
            // clbGroups
            // 
            this.clbGroups.CheckOnClick = true;
            this.clbGroups.IntegralHeight = false;
            this.clbGroups.Location = new System.Drawing.Point(12, 27);
            this.clbGroups.Name = "clbGroups";
            this.clbGroups.Size = new System.Drawing.Size(300, 110);
            this.clbGroups.Sorted = true;
            this.clbGroups.TabIndex = 1;
            // 
            // lblUsers
            // 
            this.lblUsers.AutoSize = true;
            this.lblUsers.Location = new System.Drawing.Point(12, 146);
            this.lblUsers.Name = "lblUsers";
            this.lblUsers.Text = "&Users:";
            // 
            // clbUsers
            // 
            this.clbUsers.CheckOnClick = true;
            this.clbUsers.IntegralHeight = false;
            this.clbUsers.Location = new System.Drawing.Point(12, 164);
            this.clbUsers.Name = "clbUsers";
            this.clbUsers.Size = new System.Drawing.Size(300, 140);
            this.clbUsers.Sorted = true;
            this.clbUsers.TabIndex = 3;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(156, 315);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(237, 315);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            // 
            // DSelectUsersAndGroups
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(324, 350);
            this.Controls.Add(this.lblGroups);
            this.Controls.Add(this.clbGroups);
            this.Controls.Add(this.lblUsers);
            this.Controls.Add(this.clbUsers);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DSelectUsersAndGroups";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select users and groups";
            this.Load += new System.EventHandler(this.DSelectUsersAndGroups_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
