/*
 * Backs a property page that edits a database connection object supplied by the caller and, when
 * ShowRotationPage is set, a second tab of rotation rules. Load fills the controls from
 * fileConnection and from the stored rotation settings. The validation and save handlers are wired
 * to the base page's ValidateData and SaveData events, and the save writes folder, name and
 * encryption back into the same fileConnection instance. fileConnection must be assigned before
 * the form loads, because Load and the name list read it without a null check. Most change
 * handlers only set IsDirty, but those on the path and name also clear the encryption box.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using DLib.v2;
using renrorel;
using renrorel.DbConnections;
using CommonUtils.PropertyPage;
using CommonUtils.Properties;
using renrorel.DatabaseMaintenance;

namespace CommonUtils
{
    /// <summary>
    /// Summary description for DArchiveFolder.
    /// </summary>
    public class DArchiveFolder : PropertyPageBase
    {
        /// <summary>
        /// Connection being edited. The same instance is read on Load and written on save, so the
        /// caller sees the changes through FileConnection.
        /// </summary>
        private DbConnInfo fileConnection;

        /// <summary>
        /// Gets the file connection.
        /// </summary>
        /// <value>The file connection.</value>
        public DbConnInfo FileConnection
        {
            get { return fileConnection; }
            set { fileConnection = value; }
        }

        private System.Windows.Forms.TabPage tabPageGeneral;
        private System.ComponentModel.IContainer components;

        private PropertyPageHeader propertyPageHeader;
        private Label labelPath;
        private Button btnBrowse;
        private TextBox textBoxPath;
        private FolderBrowserDialog folderBrowserDialog;
        private Label label1;
        private PropertyPage.NoteControl noteControl1;
        private TextBox edConfirmPassword;
        private Label label2;
        private TextBox edPassword;
        private Label lblPassword;
        private CheckBox chkEncryptData;
        private Label label3;
        private ErrorProvider errorProvider;
        private Label lblDevider;
        private ComboBox comboBoxDlibName;
        private TabPage tabPageRotation;
        private PropertyPageHeader propertyPageHeader1;
        private CheckBox checkBoxEnableRotation;
        private GroupBox groupBoxRotateOptions;
        private Label label5;
        private NumericUpDown nSpace;
        private CheckBox checkBoxRotateOnSpaceLimit;
        private Label label4;
        private NumericUpDown nRecords;
        private CheckBox checkBoxRotateOnRecordLimit;
        private Label label7;
        private NumericUpDown nEachXMonths;
        private CheckBox checkBoxRotateEachXMonths;
        private Label label6;
        private NumericUpDown nAfterXWeeks;
        private CheckBox checkBoxRotateAfterXWeeks;
        private NumericUpDown nDatabases;
        private Label label8;
        private CheckBox checkBoxDelete;

        /// <summary>
        /// Initializes a new instance of the <see cref="DArchiveFolder"/> class.
        /// </summary>
        public DArchiveFolder()
            : base()
        {
            // Required for Windows Form Designer support
            InitializeComponent();
        }

        /// <summary>
        /// Called when [validate data].
        /// </summary>
        private bool DArchiveFolder_ValidateData()
        {
            // The folder must exist before any database lookup is made. A missing folder stops
            // validation and moves focus to the path box.
            if (!Directory.Exists(textBoxPath.Text.Trim()))
            {
                MsgBox.Show(Resources.DirectoryDoesntExist, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.textBoxPath.Focus();
                return false;
            }

            // An empty name is rejected here, so the later DBMgr checks always receive a name.
            if (comboBoxDlibName.Text == "")
            {
                MsgBox.Show(Resources.InvalidFileName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.comboBoxDlibName.Focus();
                return false;
            }

            // With encryption on, the checks run in this order: both fields filled, fields equal
            // after trimming, an existing database already encrypted, and the password accepted by
            // DBMgr. Each failure shows a message, moves focus and returns false.
            if (chkEncryptData.Checked)
            {
                if (string.IsNullOrEmpty(edPassword.Text))
                {
                    MsgBox.Show(this, "The password field is empty!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    edPassword.Focus();
                    return false;
                }

                if (string.IsNullOrEmpty(edConfirmPassword.Text))
                {
                    MsgBox.Show(this, "The confirm password field is empty!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    edConfirmPassword.Focus();
                    return false;
                }

                if (edPassword.Text.Trim() != edConfirmPassword.Text.Trim())
                {
                    MsgBox.Show(this, "The passwords don’t match!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    edConfirmPassword.Focus();
                    return false;
                }

                // An existing unencrypted database cannot take a password from this page, so the
                // message points to the offline tool instead.
                if (DBMgr.DoesDbExists(textBoxPath.Text, comboBoxDlibName.Text))
                {
                    if (!DBMgr.IsDbEncrypted(textBoxPath.Text, comboBoxDlibName.Text))
                    {
                        MsgBox.Show(this, "Database exists and is not encrypted - you cannot use a password or you can use esmdlibm.exe tool to encrypt database in offline mode.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        edPassword.Focus();
                        return false;
                    }
                }

                if (!DBMgr.IsPasswordOK(textBoxPath.Text, comboBoxDlibName.Text, edPassword.Text.Trim()))
                {
                    MsgBox.Show(this, "Wrong password for this database!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    edPassword.Focus();
                    return false;
                }
            }
            else
            {
                // Without encryption the opposite rule holds: an existing encrypted database is
                // refused, so its name can't be saved without its password. A database that does
                // not exist yet passes either branch of this check.
                if (DBMgr.DoesDbExists(textBoxPath.Text, comboBoxDlibName.Text))
                {
                    if (DBMgr.IsDbEncrypted(textBoxPath.Text, comboBoxDlibName.Text))
                    {
                        MsgBox.Show(this, "Database exists and is encrypted - you have to specify a password or use esmdlibm.exe tool to decrypt database in offline mode.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        edPassword.Focus();
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Called when [save data].
        /// </summary>
        /// <param name="isNew">if set to <c>true</c> [is new].</param>
        private void DArchiveFolder_SaveData(bool isNew, PropertyPageBase sender)
        {
            // Rotation settings are written only when their tab was shown, so a hidden tab never
            // overwrites the stored rules.
            if (ShowRotationPage)
            {
                // NumericUpDown values are decimals and are cast to long here. DecimalPlaces is
                // left at its default of zero, so the controls only hold whole numbers.
                RotationSettings rotationSettings = new RotationSettings 
                { 
                    Enabled = checkBoxEnableRotation.Checked, 
                    RotateOnRecordLimit = checkBoxRotateOnRecordLimit.Checked, 
                    RecordLimit = (long) nRecords.Value, 
                    RotateOnSpaceLimit = checkBoxRotateOnSpaceLimit.Checked, 
                    SpaceLimit = (long) nSpace.Value, 
                    RotateAfterXWeeks = checkBoxRotateAfterXWeeks.Checked, 
                    AfterXWeeks = (long) nAfterXWeeks.Value,
                    RotateEachXMonths = checkBoxRotateEachXMonths.Checked, 
                    EachXMonths = (long) nEachXMonths.Value,
                    Databases = (long) nDatabases.Value,
                    DeleteDatabases = checkBoxDelete.Checked,
                };
                MaintenanceSettingsMgr.SaveRotationSettings(rotationSettings);
            }

            // An empty name leaves the previous DbName in place.
            if (!string.IsNullOrEmpty(comboBoxDlibName.Text))
            {
                fileConnection.DbName = comboBoxDlibName.Text;
            }

            // The path is always stored with a trailing backslash: C:\Archive becomes C:\Archive\,
            // while C:\Archive\ stays as it is.
            if (textBoxPath.Text.EndsWith(@"\"))
                fileConnection.Path = textBoxPath.Text;
            else
                fileConnection.Path = textBoxPath.Text + @"\";

            // The password is stored trimmed, and only when both fields match after trimming. Otherwise
            // EncryptDb and the password keep their previous values.
            if (chkEncryptData.Checked)
            {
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
        }

        /// <summary>
        /// The list is rebuilt after the dialog whether or not it was confirmed. A confirmed folder
        /// also triggers textBoxPath_TextChanged, which rebuilds the list as well.
        /// </summary>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                this.textBoxPath.Text = folderBrowserDialog.SelectedPath;
            }
            PopulateDlibNameComboBox();
        }

        /// <summary>
        /// textBoxPath is read-only, so this handler runs when Browse or Load sets it. Changing the
        /// folder rebuilds the name list and clears encryption, which in turn disables the password
        /// fields.
        /// </summary>
        private void textBoxPath_TextChanged(object sender, EventArgs e)
        {
            PopulateDlibNameComboBox();
            IsDirty = true;
            chkEncryptData.Checked = false;
        }

        /// <summary>
        /// Must be set before the form loads. Load uses it to drop the rotation tab, and save uses
        /// it to decide whether to write the rotation settings.
        /// </summary>
        public bool ShowRotationPage { get; set; }

        private void DArchiveFolder_Load(object sender, EventArgs e)
        {
            if (!ShowRotationPage)
            {
                // Index 1 is the rotation tab when tabProperties holds only the two pages added in
                // InitializeComponent.
                tabProperties.TabPages.RemoveAt(1);
            }
            else
            {
                RotationSettings rotationSettings = MaintenanceSettingsMgr.LoadRotationSettings();

                checkBoxEnableRotation.Checked = rotationSettings.Enabled;
                groupBoxRotateOptions.Enabled = rotationSettings.Enabled;

                checkBoxRotateOnRecordLimit.Checked = rotationSettings.RotateOnRecordLimit;
                nRecords.Enabled = rotationSettings.RotateOnRecordLimit;
                // Stored values below a control's minimum are raised to that minimum. A stored 0
                // therefore shows as 1000000 records, or as 1 for space, weeks and months.
                nRecords.Value = Math.Max(rotationSettings.RecordLimit, nRecords.Minimum);

                checkBoxRotateOnSpaceLimit.Checked = rotationSettings.RotateOnSpaceLimit;
                nSpace.Enabled = rotationSettings.RotateOnSpaceLimit;
                nSpace.Value = Math.Max(rotationSettings.SpaceLimit, nSpace.Minimum);

                checkBoxRotateAfterXWeeks.Checked = rotationSettings.RotateAfterXWeeks;
                nAfterXWeeks.Enabled = rotationSettings.RotateAfterXWeeks;
                nAfterXWeeks.Value = Math.Max(rotationSettings.AfterXWeeks, nAfterXWeeks.Minimum);

                checkBoxRotateEachXMonths.Checked = rotationSettings.RotateEachXMonths;
                nEachXMonths.Enabled = rotationSettings.RotateEachXMonths;
                nEachXMonths.Value = Math.Max(rotationSettings.EachXMonths, nEachXMonths.Minimum);

                // nDatabases keeps the default NumericUpDown range starting at 0, which its label
                // treats as no limit, so no clamping is applied.
                nDatabases.Value = rotationSettings.Databases;
                checkBoxDelete.Checked = rotationSettings.DeleteDatabases;
            }

            // Setting the path fires textBoxPath_TextChanged, which rebuilds the name list, clears
            // encryption and marks the page dirty. The name and encryption are therefore restored
            // after this step.
            if (string.IsNullOrEmpty(fileConnection.Path))
            {
                textBoxPath.Text = Config.DataFolder_FileStg;
            }
            else
            {
                textBoxPath.Text = fileConnection.Path;
            }
            PopulateDlibNameComboBox();

            // The saved name, or esmstg when none is set, is added to the list if no matching file
            // was found, so that it can be shown as the current text.
            if (string.IsNullOrEmpty(fileConnection.DbName))
            {
                if (!comboBoxDlibName.Items.Contains("esmstg"))
                {
                    comboBoxDlibName.Items.Add("esmstg");
                }
                comboBoxDlibName.Text = "esmstg";
            }
            else
            {
                if (!comboBoxDlibName.Items.Contains(fileConnection.DbName))
                {
                    comboBoxDlibName.Items.Add(fileConnection.DbName);
                }
                comboBoxDlibName.Text = (fileConnection.DbName);
            }

            // Encryption is restored last because the path and name handlers above clear the
            // checkbox.
            if (fileConnection.EncryptDb)
            {
                chkEncryptData.Checked = true;
                edPassword.Text = fileConnection.EncryptionPassword;
                edConfirmPassword.Text = fileConnection.EncryptionPassword;
            }
            this.Text = Resources.TitleArchive;

            // The programmatic setup above marked the page dirty, so the flag is reset here and
            // only user edits count.
            IsDirty = false;
        }


        /// <summary>
        /// Populates the name of the dlib name combo box.
        /// </summary>
        private void PopulateDlibNameComboBox()
        {
            string fileName = string.Empty;
            string dlibName = string.Empty;

            // Each file named <name>_meta.xml in the folder counts as one database; for example,
            // Events_meta.xml yields the entry events.
            var arrFile = Directory.Exists(textBoxPath.Text) ? Directory.GetFiles(textBoxPath.Text, "*_meta.xml") : new string[0];

            List<string> l = new List<string>();
            foreach (var sFile in arrFile)
            {
                fileName = Path.GetFileName(sFile);
                // The name is cut at the first _meta.xml and then lowercased, so names compare
                // without regard to case.
                dlibName = fileName.Substring(0, fileName.IndexOf("_meta.xml"));

                l.Add(dlibName.ToLowerInvariant());
            }

            // The list and text are cleared first, so a folder without metadata files leaves the
            // box empty.
            comboBoxDlibName.Items.Clear();
            comboBoxDlibName.Text = string.Empty;

            
            // The connection's current name goes first when a file exists for it, so it becomes
            // the selected entry. Otherwise the first file found is selected.
            string defDbName = (fileConnection.DbName ?? string.Empty).ToLowerInvariant();
            if (l.Contains(defDbName))
            {
                comboBoxDlibName.Items.Add(defDbName);
                l.Remove(defDbName);
            }

            comboBoxDlibName.Items.AddRange(l.ToArray());
            if (comboBoxDlibName.Items.Count > 0) comboBoxDlibName.Text = comboBoxDlibName.Items[0].ToString();
        }

        private void txtBoxFilename_TextChanged(object sender, EventArgs e)
        {
            IsDirty = true;
        }

        /// <summary>
        /// The password fields can be used only while encryption is checked, and every toggle marks
        /// the page dirty.
        /// </summary>
        private void chkEncryptData_CheckedChanged(object sender, EventArgs e)
        {
            if (chkEncryptData.Checked == true)
            {
                edPassword.Enabled = true;
                edConfirmPassword.Enabled = true;
                IsDirty = true;
            }

            if (chkEncryptData.Checked == false)
            {
                edPassword.Enabled = false;
                edConfirmPassword.Enabled = false;
                IsDirty = true;
            }
        }

        private void edConfirmPassword_Leave(object sender, EventArgs e)
        {
            // This is an exact comparison, so a trailing space shows the mismatch icon even though
            // validation, which trims, would accept the pair.
            if (edPassword.Text != edConfirmPassword.Text)
            {
                errorProvider.SetError(
                    edConfirmPassword,
                    "The passwords don’t match!");
                return;
            }
            errorProvider.SetError(edConfirmPassword, "");

        }

        private void edConfirmPassword_TextChanged(object sender, EventArgs e)
        {
            // Only changes to this box refresh the icon; edPassword_TextChanged just marks the
            // page dirty.
            if (edPassword.Text != edConfirmPassword.Text)
            {
                errorProvider.SetError(
                    edConfirmPassword,
                    "The passwords don’t match!");
            }
            else
            {
                errorProvider.SetError(edConfirmPassword, "");
            }

            IsDirty = true;
        }

        private void edPassword_TextChanged(object sender, EventArgs e)
        {
            IsDirty = true;
        }

        private void comboBoxDlibName_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Picking another name clears encryption, so the password is re-entered for each
            // database chosen.
            IsDirty = true;
            chkEncryptData.Checked = false;
        }

        private void comboBoxDlibName_TextUpdate(object sender, EventArgs e)
        {
            // Typing a name has the same effect as picking one from the list.
            IsDirty = true;
            chkEncryptData.Checked = false;
        }

        private void checkBoxEnableRotation_CheckedChanged(object sender, EventArgs e)
        {
            IsDirty = true;
            // Disabling the group turns off all rotate options together, and each option's
            // checkbox then governs its own number box.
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

        /// <summary>
        /// Despite its name, this handler is wired to the weeks checkbox and toggles nAfterXWeeks.
        /// </summary>
        private void checkBoxRotateAfterXMonths_CheckedChanged(object sender, EventArgs e)
        {
            IsDirty = true;
            nAfterXWeeks.Enabled = checkBoxRotateAfterXWeeks.Checked;
        }

        private void checkBoxRotateEachXMonths_CheckedChanged(object sender, EventArgs e)
        {
            IsDirty = true;
            nEachXMonths.Enabled = checkBoxRotateEachXMonths.Checked;
        }

        private void checkBoxDelete_CheckedChanged(object sender, EventArgs e)
        {
            IsDirty = true;
        }

        private void nDatabases_ValueChanged(object sender, EventArgs e)
        {
            // The number boxes only mark the page dirty; their values are read at save time.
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


        #region Windows Form Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // components owns errorProvider, which was created with it. Child controls are
                // disposed by the base Dispose.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DArchiveFolder));
            this.tabPageGeneral = new System.Windows.Forms.TabPage();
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
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.tabPageRotation = new System.Windows.Forms.TabPage();
            this.groupBoxRotateOptions = new System.Windows.Forms.GroupBox();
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
            // comboBoxDlibName
            // 
            this.comboBoxDlibName.FormattingEnabled = true;
            this.comboBoxDlibName.Location = new System.Drawing.Point(69, 62);
            this.comboBoxDlibName.Name = "comboBoxDlibName";
            this.comboBoxDlibName.Size = new System.Drawing.Size(288, 21);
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
            this.noteControl1.Title = "Warning: Please note that you will have to use the same password when you decrypt" +
                " the data.";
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
            this.label3.Text = "In order to protect your data you can password protect it by selecting the option" +
                " below:";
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
            this.btnBrowse.Location = new System.Drawing.Point(282, 121);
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
            this.textBoxPath.Size = new System.Drawing.Size(288, 20);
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
            this.propertyPageHeader.Image = global::CommonUtils.Properties.Resources.folder;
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
            this.groupBoxRotateOptions.Size = new System.Drawing.Size(359, 161);
            this.groupBoxRotateOptions.TabIndex = 10;
            this.groupBoxRotateOptions.TabStop = false;
            this.groupBoxRotateOptions.Text = "Rotate options";
            // 
            // checkBoxDelete
            // 
            this.checkBoxDelete.AutoSize = true;
            this.checkBoxDelete.Location = new System.Drawing.Point(6, 139);
            this.checkBoxDelete.Name = "checkBoxDelete";
            this.checkBoxDelete.Size = new System.Drawing.Size(162, 17);
            this.checkBoxDelete.TabIndex = 13;
            this.checkBoxDelete.Text = "Delete databases as needed";
            this.checkBoxDelete.UseVisualStyleBackColor = true;
            this.checkBoxDelete.CheckedChanged += new System.EventHandler(this.checkBoxDelete_CheckedChanged);
            // 
            // nDatabases
            // 
            this.nDatabases.Location = new System.Drawing.Point(258, 121);
            this.nDatabases.Name = "nDatabases";
            this.nDatabases.Size = new System.Drawing.Size(95, 20);
            this.nDatabases.TabIndex = 11;
            this.nDatabases.ValueChanged += new System.EventHandler(this.nDatabases_ValueChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(3, 123);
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
            this.label7.Size = new System.Drawing.Size(44, 13);
            this.label7.TabIndex = 11;
            this.label7.Text = "months.";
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
            this.label6.Size = new System.Drawing.Size(58, 13);
            this.label6.TabIndex = 8;
            this.label6.Text = "weeks old.";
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
            this.label4.Size = new System.Drawing.Size(45, 13);
            this.label4.TabIndex = 2;
            this.label4.Text = "records.";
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
            this.propertyPageHeader1.Image = global::CommonUtils.Properties.Resources.question32;
            this.propertyPageHeader1.Location = new System.Drawing.Point(0, 0);
            this.propertyPageHeader1.Name = "propertyPageHeader1";
            this.propertyPageHeader1.Size = new System.Drawing.Size(373, 52);
            this.propertyPageHeader1.TabIndex = 8;
            this.propertyPageHeader1.TabStop = false;
            this.propertyPageHeader1.Title = "Specify the rotation settings";
            // 
            // DArchiveFolder
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(399, 408);
            this.Name = "DArchiveFolder";
            this.Text = "File storage folder";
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
