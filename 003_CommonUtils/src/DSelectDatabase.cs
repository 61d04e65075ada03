/*
 * A dialog page for choosing the folder and name of an archive database, an optional encryption
 * password, and, when enabled, the database rotation settings. On Load it fills the controls from
 * FileConnection and Nvps.Database, lists the database files found in the folder, and then clears
 * the dirty flag. When the base page raises ValidateData, the folder, the name and the password
 * are checked against the existing database; SaveData then writes the controls back into
 * FileConnection and, if the rotation tab is shown, into Nvps.Database, and logs an audit entry.
 * FileConnection must be set before the page loads, because Load and PopulateDatabaseNames read it
 * without a null check. ShowRotationPage, IsSwitchOperation and DisableSwitchOption are read
 * during Load, so they must also be set before the page is shown.
 */
using System;
using System.Windows.Forms;
using CfgConnector;
using CommonUtils.PropertyPage;
using DLibCommon;
using DLibConnector;
using DLib.v2;
using EventsManagerAudit;
using MiscUtils;
using MiscUtils.Dialogs;
using renrorel;
using renrorel.DbConnections;
using CommonUtils.Properties;
using MiscUtils.Process;

namespace CommonUtils
{
    public class DSelectDatabase : PropertyPageBase
    {
        /// <summary>
        /// The connection description this page edits. Load reads Path, DbName, EncryptDb and
        /// EncryptionPassword from it, and SaveData writes the same members back.
        /// </summary>
        private DbConnInfo fileConnection;

        public DbConnInfo FileConnection
        {
            get { return fileConnection; }
            set { fileConnection = value; }
        }

        /// <summary>
        /// When true, the page's read-only restrictions are relaxed: Browse stays usable, Load
        /// leaves the enabled state the designer gave the name, path and encryption controls, and
        /// the password fields follow the encryption check box.
        /// </summary>
        private bool _isSwitchOperation;

        public bool IsSwitchOperation
        {
            get { return _isSwitchOperation; }
            set { _isSwitchOperation = value; }
        }
        /// <summary>
        /// A second read-only flag, checked only by the New and Switch server buttons on top of the
        /// base IsReadOnly.
        /// </summary>
        private bool _isUseReadOnly;

        public bool IsUseReadOnly
        {
            get { return _isUseReadOnly; }
            set { _isUseReadOnly = value; }
        }

        /// <summary>
        /// When true, Load disables the Switch server button.
        /// </summary>
        private bool _disableSwitchOption;
        public bool DisableSwitchOption
        {
            get { return _disableSwitchOption; }
            set { _disableSwitchOption = value; }
        }

        public DSelectDatabase()
        {
            InitializeComponent();
            // Load later replaces this caption with Resources.TitleArchive, so this host-specific
            // text shows only before the form loads.
            Text = string.Format(Resources.SelectDatabaseCaption, DLibClient.ServerHost);
        }

        #region Validation Checks

        /// <summary>
        /// Checks the validity of the data
        /// </summary>
        bool DArchiveFolder_ValidateData()
        {
            // The checks run in order and stop at the first failure; each failure shows a message,
            // focuses the control at fault and returns false, so the page is not saved.
            if (! DLibAPI.GetFileSystem().TestDirectory(textBoxPath.Text.Trim()))
            {
                MsgBox.Show(Resources.DirectoryIsNotWritable, MessageBoxButtons.OK, MessageBoxIcon.Error);
                textBoxPath.Focus();
                return false;
            }

            // The combo box uses the DropDownList style, so Text is empty only when no item is
            // selected, for example when the folder has no databases.
            if (comboBoxDlibName.Text == "")
            {
                MsgBox.Show(Resources.InvalidFileName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                comboBoxDlibName.Focus();
                return false;
            }

            #region Encryption Checkes
            // With encryption on, both fields must be filled and must match after trimming. An
            // existing database must also be encrypted and must accept the trimmed password, which
            // is the same value SaveData stores.
            if (chkEncryptData.Checked)
            {
                if (string.IsNullOrEmpty(edPassword.Text))
                {
                    MsgBox.Show(this, Resources.PasswordEmpty, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    edPassword.Focus();
                    return false;
                }

                if (string.IsNullOrEmpty(edConfirmPassword.Text))
                {
                    MsgBox.Show(this, Resources.PasswordConfirmEmpty, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    edConfirmPassword.Focus();
                    return false;
                }

                if (edPassword.Text.Trim() != edConfirmPassword.Text.Trim())
                {
                    MsgBox.Show(this, Resources.PasswordMismatch, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    edConfirmPassword.Focus();
                    return false;
                }

                // An existing database that is not encrypted cannot be selected with encryption
                // turned on.
                if((DLibAPI.DBaseExists(textBoxPath.Text, comboBoxDlibName.Text)) && (DLibAPI.DBaseIsEncrypted(textBoxPath.Text, comboBoxDlibName.Text) == false))
                {
                    MsgBox.Show(this, Resources.DBNotEncrypted, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    edPassword.Focus();
                    return false;
                }

                // This check runs whether or not the database exists; the result for a missing
                // database is up to DLibAPI.
                if (DLibAPI.DBaseIsPasswordOK(textBoxPath.Text, comboBoxDlibName.Text, edPassword.Text.Trim()) == false)
                {
                    MsgBox.Show(this, Resources.DBWrongPassword, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    edPassword.Focus();
                    return false;
                }
            }
            else
            {
                // The reverse case: an existing encrypted database cannot be selected with
                // encryption turned off.
                if ((DLibAPI.DBaseExists(textBoxPath.Text, comboBoxDlibName.Text)) && (DLibAPI.DBaseIsEncrypted(textBoxPath.Text, comboBoxDlibName.Text) == true))
                {
                    MsgBox.Show(this, Resources.DBEncrypted, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    edPassword.Focus();
                    return false;
                }
            }
            #endregion

            string error = string.Empty;
            // Only the name is passed here. On failure, GetDependencies fills error through ref,
            // and that text is shown as the message.
            if (!DLibAPI.GetDependencies(comboBoxDlibName.Text, ref error))
            {
                MsgBox.Show(this, error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                comboBoxDlibName.Focus();
                return false;
            }

            return true;
        }
        #endregion

        /// <summary>
        /// Saves the data
        /// </summary>
        void DArchiveFolder_SaveData(bool isNew, PropertyPageBase sender)
        {

            // Rotation values are copied only when the rotation tab exists; otherwise
            // Nvps.Database is left as it was. The up-down values are decimals and are cast to
            // long.
            if (ShowRotationPage)
            {
                Nvps.Database.RotationEnabled = checkBoxEnableRotation.Checked;
                Nvps.Database.RotateOnRecordLimit = checkBoxRotateOnRecordLimit.Checked;
                Nvps.Database.RotationRecordLimit = (long)nRecords.Value;
                Nvps.Database.RotateOnSpaceLimit = checkBoxRotateOnSpaceLimit.Checked;
                Nvps.Database.RotationSpaceLimit = (long)nSpace.Value;
                Nvps.Database.RotateAfterXWeeks = checkBoxRotateAfterXWeeks.Checked;
                Nvps.Database.RotationAfterXWeeks = (long)nAfterXWeeks.Value;
                Nvps.Database.RotateEachXMonths = checkBoxRotateEachXMonths.Checked;
                Nvps.Database.RotationEachXMonths = (long)nEachXMonths.Value;
                Nvps.Database.RotationMaxDatabases = (long)nDatabases.Value;
                Nvps.Database.RotationDeleteDatabases = checkBoxDelete.Checked;
                Nvps.Database.RotateEachDay = rbEachDay.Checked;
                Nvps.Database.RotateAfterMaintenance = rbAfterMaintenance.Checked;

            }

            // An empty name leaves the previous DbName in place.
            if (!string.IsNullOrEmpty(comboBoxDlibName.Text))
            {
                fileConnection.DbName = comboBoxDlibName.Text;
            }

            //add backslash at the end if not already there
            if (!textBoxPath.Text.EndsWith("\\"))
            {
                // The stored path always ends with a separator; for example, C:\Data is saved as
                // C:\Data\.
                fileConnection.Path = textBoxPath.Text + "\\";
            }
            else
            {
                fileConnection.Path = textBoxPath.Text;
            }


            if (chkEncryptData.Checked == true)
            {
                // The passwords are compared again here; if they differ, EncryptDb and the stored
                // password are left unchanged.
                if (edPassword.Text.Trim() == edConfirmPassword.Text.Trim())
                {
                    fileConnection.EncryptDb = true;
                    fileConnection.EncryptionPassword = edPassword.Text.Trim();
                }
            }
            else
            {
                fileConnection.EncryptDb = false;
            }

            // Logged on every save, whether or not any value changed.
            Audit.LogInfoDB(5, "General Status - Database file storage modifications");
        }

        #region Events

        /// <summary>
        ///  Browses to find the archive folder
        /// </summary>
        /// <param name="sender">The object that sent this event</param>
        /// <param name="e">The event args</param>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            // A read-only page may still browse when it is opened for a switch operation.
            if(this.IsReadOnly && ! this.IsSwitchOperation) //~PCI
           {
               MsgBox.Show(Resources.NotEnoughRights, MessageBoxButtons.OK, MessageBoxIcon.Warning);//~PCI
               return;
           }
            // The old path is kept so the name list is rebuilt only when the browse dialog
            // returned a different folder.
            var prevPath = textBoxPath.Text;
            textBoxPath.Text = DLibAPI.BrowseForFolder(textBoxPath.Text);

            //if path was changed refresh dbase names
            if (prevPath != textBoxPath.Text)
                PopulateDatabaseNames();
        }

        private void textBoxPath_TextChanged(object sender, EventArgs e)
        {
            // A new folder holds different databases, so the encryption choice and both passwords
            // are cleared. Because of this, Load must restore the encryption fields after it sets
            // the path.
            IsDirty = true;
            chkEncryptData.Checked = false;
            edPassword.Text = "";
            edConfirmPassword.Text = "";
        }

        /// <summary>
        /// Read by Load, which removes the rotation tab when false, and by SaveData, which then
        /// skips the rotation values.
        /// </summary>
        public bool ShowRotationPage { get; set; }

        /// <summary>
        /// on Load
        /// </summary>
        private void DArchiveFolder_Load(object sender, EventArgs e)
        {
            HideApplyButton();

            if (!ShowRotationPage)
            {
                // Index 1 is the rotation tab, given the order in which InitializeComponent adds
                // the two pages.
                tabProperties.TabPages.RemoveAt(1);
            }
            else
            {
                checkBoxEnableRotation.Checked = Nvps.Database.RotationEnabled;
                groupBoxRotateOptions.Enabled = Nvps.Database.RotationEnabled;

                checkBoxRotateOnRecordLimit.Checked = Nvps.Database.RotateOnRecordLimit;
                nRecords.Enabled = Nvps.Database.RotateOnRecordLimit;
                // Only the lower bound is applied. A stored record limit of 0 shows as the
                // control's minimum of 1,000,000, and the other limits rise to their minimum of 1.
                nRecords.Value = Math.Max(Nvps.Database.RotationRecordLimit, nRecords.Minimum);

                checkBoxRotateOnSpaceLimit.Checked = Nvps.Database.RotateOnSpaceLimit;
                nSpace.Enabled = Nvps.Database.RotateOnSpaceLimit;
                nSpace.Value = Math.Max(Nvps.Database.RotationSpaceLimit, nSpace.Minimum);

                checkBoxRotateAfterXWeeks.Checked = Nvps.Database.RotateAfterXWeeks;
                nAfterXWeeks.Enabled = Nvps.Database.RotateAfterXWeeks;
                nAfterXWeeks.Value = Math.Max(Nvps.Database.RotationAfterXWeeks, nAfterXWeeks.Minimum);

                checkBoxRotateEachXMonths.Checked = Nvps.Database.RotateEachXMonths;
                nEachXMonths.Enabled = Nvps.Database.RotateEachXMonths;
                nEachXMonths.Value = Math.Max(Nvps.Database.RotationEachXMonths, nEachXMonths.Minimum);

                // nDatabases keeps the designer's default range, and 0 stands for no limit, as its
                // label says.
                nDatabases.Value = Nvps.Database.RotationMaxDatabases;
                checkBoxDelete.Checked = Nvps.Database.RotationDeleteDatabases;

                rbEachDay.Checked = Nvps.Database.RotateEachDay;
                rbAfterMaintenance.Checked = Nvps.Database.RotateAfterMaintenance;
                // When neither option is stored, Each day is selected, so one of the radio buttons
                // is always checked when the page is saved.
                if (!Nvps.Database.RotateAfterMaintenance && !Nvps.Database.RotateEachDay)
                {
                    rbEachDay.Checked = true;
                }
            }

            if (string.IsNullOrEmpty(fileConnection.Path))
            {
                // An empty stored path falls back to the default path the server reports.
                textBoxPath.Text = DLibAPI.Server.DBaseGetDefaultPath();
            }
            else
            {
                textBoxPath.Text = fileConnection.Path;
            }

            // The list is built after the path is set, because it enumerates the folder in
            // textBoxPath.
            PopulateDatabaseNames();

            //Set default database name if none given
            if(string.IsNullOrEmpty(fileConnection.DbName))
            {
                // The fixed default name is added only when the folder listing does not already
                // contain it.
                if (!comboBoxDlibName.Items.Contains("esmstg")) //do not add it twice
                    comboBoxDlibName.Items.Add("esmstg");

                comboBoxDlibName.Text = "esmstg";
            }
            else
            {
                // The stored name is added when the folder listing lacks it, for example a
                // database that does not exist in that folder yet.
                if (!comboBoxDlibName.Items.Contains(fileConnection.DbName)) //do not add it twice
                    comboBoxDlibName.Items.Add(fileConnection.DbName);

                comboBoxDlibName.Text = fileConnection.DbName;
            }

            // This step comes after the path and the name are set, because their change handlers
            // uncheck encryption and clear the passwords.
            if (fileConnection.EncryptDb)
            {
                chkEncryptData.Checked = true;
                edPassword.Text = fileConnection.EncryptionPassword;
                edConfirmPassword.Text = fileConnection.EncryptionPassword;
            }

            Text = CommonUtils.Properties.Resources.TitleArchive;
            // For a switch operation, these controls keep the enabled state set in the designer.
            // textBoxPath is also ReadOnly in the designer, so its value changes only through
            // Browse.
            if (!IsSwitchOperation)
            {
                comboBoxDlibName.Enabled = !IsReadOnly;
                textBoxPath.Enabled = !IsReadOnly;
                chkEncryptData.Enabled= !IsReadOnly;
                edPassword.Enabled = !IsReadOnly;
                edConfirmPassword.Enabled = !IsReadOnly;
            }

            if (DisableSwitchOption)
            {
                btnSwitchServer.Enabled = false;
            }

            // Called directly because CheckedChanged fires only on a real change, so the password
            // fields would otherwise keep their designer state (disabled).
            chkEncryptData_CheckedChanged(null, null);
            // Reset last, because every value set above has already marked the page dirty through
            // its change handler.
            IsDirty = false;
        }

        /// <summary>
        /// GetS local directory contents of database files and populates comboBoxDlibName
        /// </summary>
        /// <param name="newDbName">optional parameter - new database name</param>
        private void PopulateDatabaseNames(string newDbName = "")
        {
            // Rebuilds the name list from the database files found in the current folder. The
            // order is: newDbName first, then the stored name (lower-cased), then the rest of the
            // listing; index 0 is then selected.
            var dbNames = DLibAPI.DBaseEnum(textBoxPath.Text);

            comboBoxDlibName.Items.Clear();
            comboBoxDlibName.Text = string.Empty;
            // A null DbName is treated as empty. Lower-casing lets the stored name match names in
            // the listing whatever their case.
            var currentName = (fileConnection.DbName ?? string.Empty).ToLowerInvariant();

            //must add already existing name in db location 
            if (!string.IsNullOrEmpty(newDbName))
                comboBoxDlibName.Items.Add(newDbName);
            
            //current name should be first so add it first and remove it from list
            if (dbNames.Contains(currentName))
            {
                comboBoxDlibName.Items.Add(currentName);
                // The name is removed after it is added so it does not appear twice when the rest
                // of the listing is added.
                dbNames.Remove(currentName);
            }

            comboBoxDlibName.Items.AddRange(dbNames.ToArray());
            if (comboBoxDlibName.Items.Count > 0)
            {
                // Selecting an item fires SelectedIndexChanged, which marks the page dirty and
                // unchecks encryption. An empty folder leaves the name blank, and validation then
                // rejects it.
                comboBoxDlibName.Text = comboBoxDlibName.Items[0].ToString();

                comboBoxDlibName.SelectedIndex = 0;
            }
        }

        private void txtBoxFilename_TextChanged(object sender, EventArgs e)
        {
            this.IsDirty = true;
        }

        /// <summary>
        /// Enables or disables the password fields according to the encryption option.
        /// </summary>
        /// <param name="sender">The control sending this event</param>
        /// <param name="e">The event args</param>
        private void chkEncryptData_CheckedChanged(object sender, EventArgs e)
        {
            // The password fields are usable only while encryption is checked and the page is
            // writable, or is open for a switch operation.
            edPassword.Enabled = edConfirmPassword.Enabled = chkEncryptData.Checked && (IsSwitchOperation || !IsReadOnly);
            IsDirty = true;
        }

        /// <summary>
        /// Do a check if the passwords match
        /// </summary>
        /// <param name="sender">The object sending the event</param>
        /// <param name="e">The event args</param>
        private void edConfirmPassword_Leave(object sender, EventArgs e)
        {
            // This check compares the raw text, while validation compares the trimmed text. An
            // empty message clears the error icon.
            if (edPassword.Text != edConfirmPassword.Text)
            {
                errorProvider.SetError(edConfirmPassword, "The passwords don’t match!");
            }
            else
            {
                errorProvider.SetError(edConfirmPassword, "");
            }
        }

        /// <summary>
        /// Do a check if the passwords match as the text changes
        /// </summary>
        /// <param name="sender">The object sending the event</param>
        /// <param name="e">The event args</param>
        private void edConfirmPassword_TextChanged(object sender, EventArgs e)
        {
            // The same check as on Leave, repeated on each keystroke so the icon updates as the
            // user types.
            if (edPassword.Text != edConfirmPassword.Text)
            {
                errorProvider.SetError(edConfirmPassword, "The passwords don’t match!");
            }
            else
            {
                errorProvider.SetError(edConfirmPassword, "");
            }
            IsDirty  = true;
        }

        /// <summary>
        /// Changed flag if the password text changed
        /// </summary>
        /// <param name="sender">The object sending the event</param>
        /// <param name="e">The event args</param>
        private void edPassword_TextChanged(object sender, EventArgs e)
        {
            IsDirty = true;
        }

        private void comboBoxDlibName_SelectedIndexChanged(object sender, EventArgs e)
        {
            IsDirty = true;
            // A different database needs its own password, so the encryption choice is reset and
            // must be made again.
            chkEncryptData.Checked = false;
        }

        private void comboBoxDlibName_TextUpdate(object sender, EventArgs e)
        {
            IsDirty = true;
            chkEncryptData.Checked = false;
        }

        #region Rotation page events

        private void checkBoxEnableRotation_CheckedChanged(object sender, EventArgs e)
        {
            IsDirty = true;
            // Disabling the group box disables all the rotation controls inside it at once.
            groupBoxRotateOptions.Enabled = checkBoxEnableRotation.Checked;
        }

        private void checkBoxRotateOnRecordLimit_CheckedChanged(object sender, EventArgs e)
        {
            IsDirty = true;
            nRecords.Enabled = checkBoxRotateOnRecordLimit.Checked;
        }

        private void checkBoxRotateOnSpaceLimit_CheckedChanged(object sender, EventArgs e)
        {
            IsDirty = true;
            nSpace.Enabled = checkBoxRotateOnSpaceLimit.Checked;
        }

        private void checkBoxRotateAfterXMonths_CheckedChanged(object sender, EventArgs e)
        {
            IsDirty = true;
            // The designer wires this handler to the weeks check box, so it toggles nAfterXWeeks.
            nAfterXWeeks.Enabled = checkBoxRotateAfterXWeeks.Checked;
        }

        private void checkBoxRotateEachXMonths_CheckedChanged(object sender, EventArgs e)
        {
            IsDirty = true;
            nEachXMonths.Enabled = checkBoxRotateEachXMonths.Checked;
        }

        private void rbEachDay_CheckedChanged(object sender, EventArgs e)
        {
            IsDirty = true;
        }

        private void rbAfterMaintenance_CheckedChanged(object sender, EventArgs e)
        {
            IsDirty = true;
        }

        private void checkBoxDelete_CheckedChanged(object sender, EventArgs e)
        {
            IsDirty = true;
        }

        private void nDatabases_ValueChanged(object sender, EventArgs e)
        {
            IsDirty = true;
        }

        private void nRecords_ValueChanged(object sender, EventArgs e)
        {
            IsDirty = true;
        }

        private void nSpace_ValueChanged(object sender, EventArgs e)
        {
            IsDirty = true;
        }

        private void nAfterXWeeks_ValueChanged(object sender, EventArgs e)
        {
            IsDirty = true;
        }

        private void nEachXMonths_ValueChanged(object sender, EventArgs e)
        {
            IsDirty = true;
        }

        #endregion

        /// <summary>
        /// The validator given to DialogInputString for the New button. It rejects empty names,
        /// names with characters not allowed in file names, and names that already exist in the
        /// current folder.
        /// </summary>
        private bool ValidateDatabaseName(string databaseName)
        {
            // IndexOfAny returns -1 for an empty string, so the length test is what catches an
            // empty name.
            if (!IsFileNameValid(databaseName) || databaseName.Length == 0)
            {
                MsgBox.Show(Resources.ERROR_INVALID_DATABASE_NAME, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // Existence is checked on the lower-cased name, which is the form the New button puts
            // in the list.
            if (DLibAPI.DBaseExists(textBoxPath.Text, databaseName.ToLowerInvariant()))
            {
                MsgBox.Show(Resources.ERROR_DATABASE_EXISTS, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Validates the string if it is accepted on Windows OS
        /// </summary>
        /// <param name="path">Directory name or full path</param>
        /// <returns>true if name is valid, otherwise false</returns>
        private bool IsFileNameValid(string path)
        {
            // Returns true when none of the characters that are invalid in file names appear. A
            // name containing a backslash, such as a full path, therefore fails.
            return (path.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) == -1);
        }

        /// <summary>
        /// Creates new database given name of the database
        /// </summary>
        private void btnNewDatabase_Click(object sender, EventArgs e)
        {
            // Blocked by either read-only flag, even during a switch operation.
            if (this.IsReadOnly || this.IsUseReadOnly) //~PCI
            {
                MsgBox.Show(Resources.NotEnoughRights, MessageBoxButtons.OK, MessageBoxIcon.Warning);//~PCI
                return;
            }

            var inputString = new DialogInputString(ValidateDatabaseName, Resources.InputStringTitleNewDatabase,
                    Resources.InputStringDescriptionNewDatabase);
            // On OK, this method adds the lower-cased name to the front of the list, selects it,
            // and logs the audit text.
            if (DialogResult.OK == inputString.ShowDialog())
            {
                PopulateDatabaseNames(inputString.String.ToLowerInvariant());
                Audit.LogInfoDB(3, "General Status - Database created: " + inputString.String.ToLowerInvariant());
            }
        }

        private void btnSwitchServer_Click(object sender, EventArgs e)
        {
            if (this.IsReadOnly || this.IsUseReadOnly) //~PCI
            {
                MsgBox.Show(Resources.NotEnoughRights, MessageBoxButtons.OK, MessageBoxIcon.Warning);//~PCI
                return;
            }

            // The page is disabled while StartProcess runs and enabled again once the call
            // returns.
            Enabled = false;
            ProcessUtils.StartProcess("SwitchDLibServer.exe", "", true);
            Enabled = true;
        }
        #endregion

        #region Designer

        /// <summary>
        /// Owns errorProvider, which is created with this container, and is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TabPage tabPageGeneral;
        private CommonUtils.PropertyPage.PropertyPageHeader propertyPageHeader;
        private System.Windows.Forms.Label labelPath;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.TextBox textBoxPath;
        private System.Windows.Forms.Label label1;
        private CommonUtils.PropertyPage.NoteControl noteControl1;
        private System.Windows.Forms.TextBox edConfirmPassword;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox edPassword;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.CheckBox chkEncryptData;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ErrorProvider errorProvider;
        private System.Windows.Forms.Label lblDevider;
        private System.Windows.Forms.ComboBox comboBoxDlibName;
        private System.Windows.Forms.TabPage tabPageRotation;
        private CommonUtils.PropertyPage.PropertyPageHeader propertyPageHeader1;
        private System.Windows.Forms.CheckBox checkBoxEnableRotation;
        private System.Windows.Forms.GroupBox groupBoxRotateOptions;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.NumericUpDown nSpace;
        private System.Windows.Forms.CheckBox checkBoxRotateOnSpaceLimit;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown nRecords;
        private System.Windows.Forms.CheckBox checkBoxRotateOnRecordLimit;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.NumericUpDown nEachXMonths;
        private System.Windows.Forms.CheckBox checkBoxRotateEachXMonths;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.NumericUpDown nAfterXWeeks;
        private System.Windows.Forms.CheckBox checkBoxRotateAfterXWeeks;
        private System.Windows.Forms.NumericUpDown nDatabases;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.CheckBox checkBoxDelete;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rbAfterMaintenance;
        private System.Windows.Forms.RadioButton rbEachDay;
        private System.Windows.Forms.Button btnNewDatabase;
        private System.Windows.Forms.Button btnSwitchServer;

        /// <summary>
        /// The standard form dispose: releases the components container, then lets the base class
        /// dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built layout. It adds both tab pages to the inherited tabProperties and sets
        /// the up-down ranges: nRecords has a minimum of 1,000,000, the other limits a minimum of
        /// 1, and nDatabases keeps its default range. It also wires ValidateData, SaveData and Load
        /// to this page's handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DSelectDatabase));
            this.tabPageGeneral = new System.Windows.Forms.TabPage();
            this.btnSwitchServer = new System.Windows.Forms.Button();
            this.btnNewDatabase = new System.Windows.Forms.Button();
            this.comboBoxDlibName = new System.Windows.Forms.ComboBox();
            this.lblDevider = new System.Windows.Forms.Label();
            this.noteControl1 = new CommonUtils.PropertyPage.NoteControl();
            this.edConfirmPassword = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.edPassword = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.chkEncryptData = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.textBoxPath = new System.Windows.Forms.TextBox();
            this.labelPath = new System.Windows.Forms.Label();
            this.propertyPageHeader = new CommonUtils.PropertyPage.PropertyPageHeader();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.tabPageRotation = new System.Windows.Forms.TabPage();
            this.groupBoxRotateOptions = new System.Windows.Forms.GroupBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbAfterMaintenance = new System.Windows.Forms.RadioButton();
            this.rbEachDay = new System.Windows.Forms.RadioButton();
            this.checkBoxDelete = new System.Windows.Forms.CheckBox();
            this.nDatabases = new System.Windows.Forms.NumericUpDown();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.nEachXMonths = new System.Windows.Forms.NumericUpDown();
            this.checkBoxRotateEachXMonths = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.nAfterXWeeks = new System.Windows.Forms.NumericUpDown();
            this.checkBoxRotateAfterXWeeks = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.nSpace = new System.Windows.Forms.NumericUpDown();
            this.checkBoxRotateOnSpaceLimit = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.nRecords = new System.Windows.Forms.NumericUpDown();
            this.checkBoxRotateOnRecordLimit = new System.Windows.Forms.CheckBox();
            this.checkBoxEnableRotation = new System.Windows.Forms.CheckBox();
            this.propertyPageHeader1 = new CommonUtils.PropertyPage.PropertyPageHeader();
            this.tabProperties.SuspendLayout();
            this.tabPageGeneral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.tabPageRotation.SuspendLayout();
            this.groupBoxRotateOptions.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nDatabases)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nEachXMonths)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nAfterXWeeks)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nSpace)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nRecords)).BeginInit();
            this.SuspendLayout();
            // 
            // tabProperties
            // 
            this.tabProperties.Controls.Add(this.tabPageGeneral);
            this.tabProperties.Controls.Add(this.tabPageRotation);
            // 
            // tabPageGeneral
            // 
            this.tabPageGeneral.Controls.Add(this.btnSwitchServer);
            this.tabPageGeneral.Controls.Add(this.btnNewDatabase);
            this.tabPageGeneral.Controls.Add(this.comboBoxDlibName);
            this.tabPageGeneral.Controls.Add(this.lblDevider);
            this.tabPageGeneral.Controls.Add(this.noteControl1);
            this.tabPageGeneral.Controls.Add(this.edConfirmPassword);
            this.tabPageGeneral.Controls.Add(this.label2);
            this.tabPageGeneral.Controls.Add(this.edPassword);
            this.tabPageGeneral.Controls.Add(this.lblPassword);
            this.tabPageGeneral.Controls.Add(this.chkEncryptData);
            this.tabPageGeneral.Controls.Add(this.label3);
            this.tabPageGeneral.Controls.Add(this.label1);
            this.tabPageGeneral.Controls.Add(this.btnBrowse);
            this.tabPageGeneral.Controls.Add(this.textBoxPath);
            this.tabPageGeneral.Controls.Add(this.labelPath);
            this.tabPageGeneral.Controls.Add(this.propertyPageHeader);
            this.tabPageGeneral.Location = new System.Drawing.Point(4, 22);
            this.tabPageGeneral.Name = "tabPageGeneral";
            this.tabPageGeneral.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageGeneral.Size = new System.Drawing.Size(373, 335);
            this.tabPageGeneral.TabIndex = 0;
            this.tabPageGeneral.Text = "General";
            this.tabPageGeneral.UseVisualStyleBackColor = true;
            // 
            // btnSwitchServer
            // 
            this.btnSwitchServer.Location = new System.Drawing.Point(221, 120);
            this.btnSwitchServer.Name = "btnSwitchServer";
            this.btnSwitchServer.Size = new System.Drawing.Size(136, 23);
            this.btnSwitchServer.TabIndex = 23;
            this.btnSwitchServer.Text = "Switch server";
            this.btnSwitchServer.UseVisualStyleBackColor = true;
            this.btnSwitchServer.Click += new System.EventHandler(this.btnSwitchServer_Click);
            // 
            // btnNewDatabase
            // 
            this.btnNewDatabase.Location = new System.Drawing.Point(282, 61);
            this.btnNewDatabase.Name = "btnNewDatabase";
            this.btnNewDatabase.Size = new System.Drawing.Size(75, 23);
            this.btnNewDatabase.TabIndex = 22;
            this.btnNewDatabase.Text = "New...";
            this.btnNewDatabase.UseVisualStyleBackColor = true;
            this.btnNewDatabase.Click += new System.EventHandler(this.btnNewDatabase_Click);
            // 
            // comboBoxDlibName
            // 
            this.comboBoxDlibName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDlibName.FormattingEnabled = true;
            this.comboBoxDlibName.Location = new System.Drawing.Point(69, 62);
            this.comboBoxDlibName.Name = "comboBoxDlibName";
            this.comboBoxDlibName.Size = new System.Drawing.Size(207, 21);
            this.comboBoxDlibName.TabIndex = 21;
            this.comboBoxDlibName.SelectedIndexChanged += new System.EventHandler(this.comboBoxDlibName_SelectedIndexChanged);
            this.comboBoxDlibName.TextUpdate += new System.EventHandler(this.comboBoxDlibName_TextUpdate);
            // 
            // lblDevider
            // 
            this.lblDevider.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDevider.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblDevider.Location = new System.Drawing.Point(7, 149);
            this.lblDevider.Name = "lblDevider";
            this.lblDevider.Size = new System.Drawing.Size(359, 2);
            this.lblDevider.TabIndex = 20;
            this.lblDevider.Text = "label1";
            // 
            // noteControl1
            // 
            this.noteControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.noteControl1.Image = ((System.Drawing.Image)(resources.GetObject("noteControl1.Image")));
            this.noteControl1.Location = new System.Drawing.Point(26, 278);
            this.noteControl1.Name = "noteControl1";
            this.noteControl1.Size = new System.Drawing.Size(319, 54);
            this.noteControl1.TabIndex = 19;
            this.noteControl1.Title = "Warning: Please note that you will have to use the same password when you decrypt the data.";
            // 
            // edConfirmPassword
            // 
            this.edConfirmPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.edConfirmPassword.Enabled = false;
            this.edConfirmPassword.Location = new System.Drawing.Point(140, 252);
            this.edConfirmPassword.MaxLength = 200;
            this.edConfirmPassword.Name = "edConfirmPassword";
            this.edConfirmPassword.PasswordChar = '*';
            this.edConfirmPassword.Size = new System.Drawing.Size(205, 20);
            this.edConfirmPassword.TabIndex = 18;
            this.edConfirmPassword.UseSystemPasswordChar = true;
            this.edConfirmPassword.TextChanged += new System.EventHandler(this.edConfirmPassword_TextChanged);
            this.edConfirmPassword.Leave += new System.EventHandler(this.edConfirmPassword_Leave);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(23, 255);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(93, 13);
            this.label2.TabIndex = 17;
            this.label2.Text = "&Confirm password:";
            // 
            // edPassword
            // 
            this.edPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.edPassword.Enabled = false;
            this.edPassword.Location = new System.Drawing.Point(140, 226);
            this.edPassword.MaxLength = 200;
            this.edPassword.Name = "edPassword";
            this.edPassword.PasswordChar = '*';
            this.edPassword.Size = new System.Drawing.Size(205, 20);
            this.edPassword.TabIndex = 16;
            this.edPassword.UseSystemPasswordChar = true;
            this.edPassword.TextChanged += new System.EventHandler(this.edPassword_TextChanged);
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new System.Drawing.Point(23, 229);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(56, 13);
            this.lblPassword.TabIndex = 15;
            this.lblPassword.Text = "&Password:";
            // 
            // chkEncryptData
            // 
            this.chkEncryptData.AutoSize = true;
            this.chkEncryptData.Location = new System.Drawing.Point(6, 197);
            this.chkEncryptData.Name = "chkEncryptData";
            this.chkEncryptData.Size = new System.Drawing.Size(227, 17);
            this.chkEncryptData.TabIndex = 14;
            this.chkEncryptData.Text = "&Encrypt data using the following password:";
            this.chkEncryptData.UseVisualStyleBackColor = true;
            this.chkEncryptData.CheckedChanged += new System.EventHandler(this.chkEncryptData_CheckedChanged);
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.Location = new System.Drawing.Point(3, 158);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(366, 32);
            this.label3.TabIndex = 13;
            this.label3.Text = "In order to protect your data you can password protect it by selecting the option below:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(11, 69);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(38, 13);
            this.label1.TabIndex = 12;
            this.label1.Text = "Name:";
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(282, 91);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(75, 23);
            this.btnBrowse.TabIndex = 11;
            this.btnBrowse.Text = "Browse...";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // textBoxPath
            // 
            this.textBoxPath.Location = new System.Drawing.Point(69, 95);
            this.textBoxPath.Name = "textBoxPath";
            this.textBoxPath.ReadOnly = true;
            this.textBoxPath.Size = new System.Drawing.Size(207, 20);
            this.textBoxPath.TabIndex = 10;
            this.textBoxPath.TextChanged += new System.EventHandler(this.textBoxPath_TextChanged);
            // 
            // labelPath
            // 
            this.labelPath.AutoSize = true;
            this.labelPath.Location = new System.Drawing.Point(11, 98);
            this.labelPath.Name = "labelPath";
            this.labelPath.Size = new System.Drawing.Size(32, 13);
            this.labelPath.TabIndex = 8;
            this.labelPath.Text = "Path:";
            // 
            // propertyPageHeader
            // 
            this.propertyPageHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.propertyPageHeader.Image = CommonUtils.Properties.Resources.folder;
            this.propertyPageHeader.Location = new System.Drawing.Point(3, 3);
            this.propertyPageHeader.Name = "propertyPageHeader";
            this.propertyPageHeader.Size = new System.Drawing.Size(367, 52);
            this.propertyPageHeader.TabIndex = 7;
            this.propertyPageHeader.TabStop = false;
            this.propertyPageHeader.Title = "Specify the storage folder path where to store archived events.";
            // 
            // errorProvider
            // 
            this.errorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.errorProvider.ContainerControl = this;
            // 
            // tabPageRotation
            // 
            this.tabPageRotation.Controls.Add(this.groupBoxRotateOptions);
            this.tabPageRotation.Controls.Add(this.checkBoxEnableRotation);
            this.tabPageRotation.Controls.Add(this.propertyPageHeader1);
            this.tabPageRotation.Location = new System.Drawing.Point(4, 22);
            this.tabPageRotation.Name = "tabPageRotation";
            this.tabPageRotation.Size = new System.Drawing.Size(373, 335);
            this.tabPageRotation.TabIndex = 1;
            this.tabPageRotation.Text = "Rotation";
            this.tabPageRotation.UseVisualStyleBackColor = true;
            // 
            // groupBoxRotateOptions
            // 
            this.groupBoxRotateOptions.Controls.Add(this.groupBox1);
            this.groupBoxRotateOptions.Controls.Add(this.checkBoxDelete);
            this.groupBoxRotateOptions.Controls.Add(this.nDatabases);
            this.groupBoxRotateOptions.Controls.Add(this.label8);
            this.groupBoxRotateOptions.Controls.Add(this.label7);
            this.groupBoxRotateOptions.Controls.Add(this.nEachXMonths);
            this.groupBoxRotateOptions.Controls.Add(this.checkBoxRotateEachXMonths);
            this.groupBoxRotateOptions.Controls.Add(this.label6);
            this.groupBoxRotateOptions.Controls.Add(this.nAfterXWeeks);
            this.groupBoxRotateOptions.Controls.Add(this.checkBoxRotateAfterXWeeks);
            this.groupBoxRotateOptions.Controls.Add(this.label5);
            this.groupBoxRotateOptions.Controls.Add(this.nSpace);
            this.groupBoxRotateOptions.Controls.Add(this.checkBoxRotateOnSpaceLimit);
            this.groupBoxRotateOptions.Controls.Add(this.label4);
            this.groupBoxRotateOptions.Controls.Add(this.nRecords);
            this.groupBoxRotateOptions.Controls.Add(this.checkBoxRotateOnRecordLimit);
            this.groupBoxRotateOptions.Location = new System.Drawing.Point(7, 81);
            this.groupBoxRotateOptions.Name = "groupBoxRotateOptions";
            this.groupBoxRotateOptions.Size = new System.Drawing.Size(359, 238);
            this.groupBoxRotateOptions.TabIndex = 10;
            this.groupBoxRotateOptions.TabStop = false;
            this.groupBoxRotateOptions.Text = "Rotate options";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rbAfterMaintenance);
            this.groupBox1.Controls.Add(this.rbEachDay);
            this.groupBox1.Location = new System.Drawing.Point(6, 150);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(347, 68);
            this.groupBox1.TabIndex = 20;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Check and rotate database";
            // 
            // rbAfterMaintenance
            // 
            this.rbAfterMaintenance.AutoSize = true;
            this.rbAfterMaintenance.Location = new System.Drawing.Point(6, 42);
            this.rbAfterMaintenance.Name = "rbAfterMaintenance";
            this.rbAfterMaintenance.Size = new System.Drawing.Size(241, 17);
            this.rbAfterMaintenance.TabIndex = 1;
            this.rbAfterMaintenance.TabStop = true;
            this.rbAfterMaintenance.Text = "Only after database maintenance is performed";
            this.rbAfterMaintenance.UseVisualStyleBackColor = true;
            this.rbAfterMaintenance.CheckedChanged += new System.EventHandler(this.rbAfterMaintenance_CheckedChanged);
            // 
            // rbEachDay
            // 
            this.rbEachDay.AutoSize = true;
            this.rbEachDay.Location = new System.Drawing.Point(6, 19);
            this.rbEachDay.Name = "rbEachDay";
            this.rbEachDay.Size = new System.Drawing.Size(271, 17);
            this.rbEachDay.TabIndex = 0;
            this.rbEachDay.TabStop = true;
            this.rbEachDay.Text = "Each day (every 24hrs from the service starting time)";
            this.rbEachDay.UseVisualStyleBackColor = true;
            this.rbEachDay.CheckedChanged += new System.EventHandler(this.rbEachDay_CheckedChanged);
            // 
            // checkBoxDelete
            // 
            this.checkBoxDelete.AutoSize = true;
            this.checkBoxDelete.Location = new System.Drawing.Point(6, 127);
            this.checkBoxDelete.Name = "checkBoxDelete";
            this.checkBoxDelete.Size = new System.Drawing.Size(162, 17);
            this.checkBoxDelete.TabIndex = 13;
            this.checkBoxDelete.Text = "Delete databases as needed";
            this.checkBoxDelete.UseVisualStyleBackColor = true;
            this.checkBoxDelete.CheckedChanged += new System.EventHandler(this.checkBoxDelete_CheckedChanged);
            // 
            // nDatabases
            // 
            this.nDatabases.Location = new System.Drawing.Point(258, 109);
            this.nDatabases.Name = "nDatabases";
            this.nDatabases.Size = new System.Drawing.Size(95, 20);
            this.nDatabases.TabIndex = 11;
            this.nDatabases.ValueChanged += new System.EventHandler(this.nDatabases_ValueChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(3, 111);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(244, 13);
            this.label8.TabIndex = 12;
            this.label8.Text = "Number of databases to create(leave 0 for no limit)";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(269, 92);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(41, 13);
            this.label7.TabIndex = 11;
            this.label7.Text = "months";
            // 
            // nEachXMonths
            // 
            this.nEachXMonths.Location = new System.Drawing.Point(187, 88);
            this.nEachXMonths.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.nEachXMonths.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nEachXMonths.Name = "nEachXMonths";
            this.nEachXMonths.Size = new System.Drawing.Size(76, 20);
            this.nEachXMonths.TabIndex = 10;
            this.nEachXMonths.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nEachXMonths.ValueChanged += new System.EventHandler(this.nEachXMonths_ValueChanged);
            // 
            // checkBoxRotateEachXMonths
            // 
            this.checkBoxRotateEachXMonths.AutoSize = true;
            this.checkBoxRotateEachXMonths.Location = new System.Drawing.Point(6, 91);
            this.checkBoxRotateEachXMonths.Name = "checkBoxRotateEachXMonths";
            this.checkBoxRotateEachXMonths.Size = new System.Drawing.Size(176, 17);
            this.checkBoxRotateEachXMonths.TabIndex = 9;
            this.checkBoxRotateEachXMonths.Text = "Rotate database on 1st of each";
            this.checkBoxRotateEachXMonths.UseVisualStyleBackColor = true;
            this.checkBoxRotateEachXMonths.CheckedChanged += new System.EventHandler(this.checkBoxRotateEachXMonths_CheckedChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(269, 69);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(55, 13);
            this.label6.TabIndex = 8;
            this.label6.Text = "weeks old";
            // 
            // nAfterXWeeks
            // 
            this.nAfterXWeeks.Location = new System.Drawing.Point(187, 65);
            this.nAfterXWeeks.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.nAfterXWeeks.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nAfterXWeeks.Name = "nAfterXWeeks";
            this.nAfterXWeeks.Size = new System.Drawing.Size(76, 20);
            this.nAfterXWeeks.TabIndex = 7;
            this.nAfterXWeeks.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nAfterXWeeks.ValueChanged += new System.EventHandler(this.nAfterXWeeks_ValueChanged);
            // 
            // checkBoxRotateAfterXWeeks
            // 
            this.checkBoxRotateAfterXWeeks.AutoSize = true;
            this.checkBoxRotateAfterXWeeks.Location = new System.Drawing.Point(6, 68);
            this.checkBoxRotateAfterXWeeks.Name = "checkBoxRotateAfterXWeeks";
            this.checkBoxRotateAfterXWeeks.Size = new System.Drawing.Size(144, 17);
            this.checkBoxRotateAfterXWeeks.TabIndex = 6;
            this.checkBoxRotateAfterXWeeks.Text = "Rotate when database is";
            this.checkBoxRotateAfterXWeeks.UseVisualStyleBackColor = true;
            this.checkBoxRotateAfterXWeeks.CheckedChanged += new System.EventHandler(this.checkBoxRotateAfterXMonths_CheckedChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(269, 46);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(22, 13);
            this.label5.TabIndex = 5;
            this.label5.Text = "GB";
            // 
            // nSpace
            // 
            this.nSpace.Location = new System.Drawing.Point(187, 42);
            this.nSpace.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.nSpace.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nSpace.Name = "nSpace";
            this.nSpace.Size = new System.Drawing.Size(76, 20);
            this.nSpace.TabIndex = 4;
            this.nSpace.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nSpace.ValueChanged += new System.EventHandler(this.nSpace_ValueChanged);
            // 
            // checkBoxRotateOnSpaceLimit
            // 
            this.checkBoxRotateOnSpaceLimit.AutoSize = true;
            this.checkBoxRotateOnSpaceLimit.Location = new System.Drawing.Point(6, 45);
            this.checkBoxRotateOnSpaceLimit.Name = "checkBoxRotateOnSpaceLimit";
            this.checkBoxRotateOnSpaceLimit.Size = new System.Drawing.Size(175, 17);
            this.checkBoxRotateOnSpaceLimit.TabIndex = 3;
            this.checkBoxRotateOnSpaceLimit.Text = "Rotate when database reaches";
            this.checkBoxRotateOnSpaceLimit.UseVisualStyleBackColor = true;
            this.checkBoxRotateOnSpaceLimit.CheckedChanged += new System.EventHandler(this.checkBoxRotateOnSpaceLimit_CheckedChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(269, 20);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(42, 13);
            this.label4.TabIndex = 2;
            this.label4.Text = "records";
            // 
            // nRecords
            // 
            this.nRecords.Location = new System.Drawing.Point(187, 16);
            this.nRecords.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.nRecords.Minimum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.nRecords.Name = "nRecords";
            this.nRecords.Size = new System.Drawing.Size(76, 20);
            this.nRecords.TabIndex = 1;
            this.nRecords.Value = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.nRecords.ValueChanged += new System.EventHandler(this.nRecords_ValueChanged);
            // 
            // checkBoxRotateOnRecordLimit
            // 
            this.checkBoxRotateOnRecordLimit.AutoSize = true;
            this.checkBoxRotateOnRecordLimit.Location = new System.Drawing.Point(6, 19);
            this.checkBoxRotateOnRecordLimit.Name = "checkBoxRotateOnRecordLimit";
            this.checkBoxRotateOnRecordLimit.Size = new System.Drawing.Size(175, 17);
            this.checkBoxRotateOnRecordLimit.TabIndex = 0;
            this.checkBoxRotateOnRecordLimit.Text = "Rotate when database reaches";
            this.checkBoxRotateOnRecordLimit.UseVisualStyleBackColor = true;
            this.checkBoxRotateOnRecordLimit.CheckedChanged += new System.EventHandler(this.checkBoxRotateOnRecordLimit_CheckedChanged);
            // 
            // checkBoxEnableRotation
            // 
            this.checkBoxEnableRotation.AutoSize = true;
            this.checkBoxEnableRotation.Location = new System.Drawing.Point(7, 58);
            this.checkBoxEnableRotation.Name = "checkBoxEnableRotation";
            this.checkBoxEnableRotation.Size = new System.Drawing.Size(144, 17);
            this.checkBoxEnableRotation.TabIndex = 9;
            this.checkBoxEnableRotation.Text = "Enable database rotation";
            this.checkBoxEnableRotation.UseVisualStyleBackColor = true;
            this.checkBoxEnableRotation.CheckedChanged += new System.EventHandler(this.checkBoxEnableRotation_CheckedChanged);
            // 
            // propertyPageHeader1
            // 
            this.propertyPageHeader1.Dock = System.Windows.Forms.DockStyle.Top;
            this.propertyPageHeader1.Image = CommonUtils.Properties.Resources.question32;
            this.propertyPageHeader1.Location = new System.Drawing.Point(0, 0);
            this.propertyPageHeader1.Name = "propertyPageHeader1";
            this.propertyPageHeader1.Size = new System.Drawing.Size(373, 52);
            this.propertyPageHeader1.TabIndex = 8;
            this.propertyPageHeader1.TabStop = false;
            this.propertyPageHeader1.Title = "Specify the rotation settings";
            // 
            // DSelectDatabase
            // 
            this.AcceptButton = this.OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.Cancel;
            this.ClientSize = new System.Drawing.Size(399, 408);
            this.Name = "DSelectDatabase";
            this.Text = "Select database on <host>";
            this.SaveData += new CommonUtils.PropertyPage.PropertyPageBase.SaveDataDelegate(this.DArchiveFolder_SaveData);
            this.ValidateData += new CommonUtils.PropertyPage.PropertyPageBase.ValidateDataDelegate(this.DArchiveFolder_ValidateData);
            this.Load += new System.EventHandler(this.DArchiveFolder_Load);
            this.tabProperties.ResumeLayout(false);
            this.tabPageGeneral.ResumeLayout(false);
            this.tabPageGeneral.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.tabPageRotation.ResumeLayout(false);
            this.tabPageRotation.PerformLayout();
            this.groupBoxRotateOptions.ResumeLayout(false);
            this.groupBoxRotateOptions.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nDatabases)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nEachXMonths)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nAfterXWeeks)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nSpace)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nRecords)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
