/*
 * Holds the recipients of an emailed report: IDs of the chosen groups and users, plus a check box
 * for whether to email at all. The Configure dialog edits both lists and the read-only text box
 * shows their names. The box and button are enabled only while the check box is ticked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using renrorel;
using renrorel.UsersSettings;

namespace CommonUtils.Reporter
{
    public partial class EmailUsersAndGroups : UserControl
    {
        public EmailUsersAndGroups()
        {
            InitializeComponent();
        }

        //------------------------------------------------------------
        #region Properties
        List<Guid> m_groupIds = new List<Guid>();
        /// <summary>
        /// The list itself is returned, so a caller can fill it before the control loads and the
        /// names show on Load; later changes made outside the dialog are not shown until the next
        /// UpdateUI.
        /// </summary>
        public List<Guid> GroupIds
        {
            get { return m_groupIds; }
        }

        List<Guid> m_userIds = new List<Guid>();
        public List<Guid> UserIds
        {
            get { return m_userIds; }
        }

        public bool SendByEmail
        {
            get { return cbSendByMail.Checked; }
            set { cbSendByMail.Checked = value; }
        }

        #endregion

        //------------------------------------------------------------
        #region Form Events

        private void EmailUsersAndGroups_Load( object sender, EventArgs e )
        {
            UpdateUI();
        }

        #endregion

        //------------------------------------------------------------
        private void UpdateUI()
        {
            // With no IDs the text box shows a placeholder instead of staying blank.
            if( GroupIds.Count + UserIds.Count == 0 )
            {
                tbUsersAndGroups.Text = "<No users or groups selected>";
                return;
            }

            // Group names come first, then user names, joined by commas with no space, e.g. two
            // groups and one user give "G1,G2,U1".
            string strText = "";

            UsersManager um = new UsersManager();
            //Resolve groups
            foreach( Guid id in GroupIds )
            {
                if( strText.Length > 0 )
                    strText += ",";

                strText += um.GetGroupById( id ).Name;
            }

            foreach( Guid id in UserIds )
            {
                if( strText.Length > 0 )
                    strText += ",";

                strText += um.GetUserById( id ).Name;
            }

            tbUsersAndGroups.Text = strText;
        }

        private void btnConfigure_Click( object sender, EventArgs e )
        {
            using( DSelectUsersAndGroups selector = new DSelectUsersAndGroups() )
            {
                //copy selected users and groups to dialog
                selector.SelectedUsers.Clear();
                // The dialog gets copies of the current IDs, so cancelling it leaves these lists
                // unchanged.
                selector.SelectedUsers.AddRange( UserIds );
                selector.SelectedGroups.Clear();
                selector.SelectedGroups.AddRange( GroupIds );

                //show dialog
                if( selector.ShowDialog() == DialogResult.OK )
                {
                    //save selected users and groups from dialog
                    UserIds.Clear();
                    UserIds.AddRange( selector.SelectedUsers );
                    GroupIds.Clear();
                    GroupIds.AddRange( selector.SelectedGroups );

                    UpdateUI();
                }
            }
        }

        /// <summary>
        /// Setting SendByEmail in code also runs this handler, so the enabled state follows both
        /// clicks and code.
        /// </summary>
        private void cbSendByMail_CheckedChanged( object sender, EventArgs e )
        {
            tbUsersAndGroups.Enabled = cbSendByMail.Checked;
            btnConfigure.Enabled = cbSendByMail.Checked;
        }
    }
}
