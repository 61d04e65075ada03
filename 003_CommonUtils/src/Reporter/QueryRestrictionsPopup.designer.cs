using System.ComponentModel;
using System.Windows.Forms;
using LandetroAppFramework.UI.ToolStrips;

namespace CommonUtils.Reporter
{
    public partial class QueryRestrictionsPopup
    {
        private IContainer components;
        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {            
            if (disposing && components != null)
            {
                components.Dispose();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QueryRestrictionsPopup));
            this.lblFieldValue = new System.Windows.Forms.Label();
            this.cbFieldOperator = new System.Windows.Forms.ComboBox();
            this.lblFieldOperator = new System.Windows.Forms.Label();
            this.listView = new System.Windows.Forms.ListView();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.lblSelectFieldName = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.treeView = new System.Windows.Forms.TreeView();
            this.imageListTree = new System.Windows.Forms.ImageList(this.components);
            this.backgroundWorkerBuildTree = new System.ComponentModel.BackgroundWorker();
            this.lblLoading = new System.Windows.Forms.Label();
            this.panelFill = new System.Windows.Forms.Panel();
            this.toolStripFindItem = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripFieldName = new System.Windows.Forms.ToolStripTextBox();
            this.pnlValue = new System.Windows.Forms.Panel();
            this.lblAddOID = new System.Windows.Forms.LinkLabel();
            this.multipleControl = new CommonUtils.MultipleControl();
            this.toolStripFind = new System.Windows.Forms.ToolStrip();
            this.toolStripLabelPlaceHolder = new System.Windows.Forms.ToolStripLabel();
            this.toolStripLabelLookFor = new System.Windows.Forms.ToolStripLabel();
            this.toolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripMenuItemOid = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemObject = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripTextBoxLookFor = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripButtonFind = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonClose = new System.Windows.Forms.ToolStripButton();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.windowsSecurityExtendedTagsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.windowsVistaExtendedTagsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.panelFill.SuspendLayout();
            this.toolStripFindItem.SuspendLayout();
            this.pnlValue.SuspendLayout();
            this.toolStripFind.SuspendLayout();
            this.contextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblFieldValue
            // 
            resources.ApplyResources(this.lblFieldValue, "lblFieldValue");
            this.lblFieldValue.AutoSize = true;
            this.lblFieldValue.Location = new System.Drawing.Point(0, 0);
            this.lblFieldValue.Size = new System.Drawing.Size(37, 13);
            this.lblFieldValue.TabIndex = 0;
            this.lblFieldValue.Text = "&Value:";
            this.lblFieldValue.Name = "lblFieldValue";
            // 
            // cbFieldOperator
            // 
            resources.ApplyResources(this.cbFieldOperator, "cbFieldOperator");
            this.cbFieldOperator.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbFieldOperator.Location = new System.Drawing.Point(250, 70);
            this.cbFieldOperator.Size = new System.Drawing.Size(196, 21);
            this.cbFieldOperator.TabIndex = 4;
            this.cbFieldOperator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFieldOperator.FormattingEnabled = true;
            this.cbFieldOperator.Name = "cbFieldOperator";
            this.cbFieldOperator.SelectedIndexChanged += new System.EventHandler(this.cbFieldOperator_SelectedIndexChanged);
            // 
            // lblFieldOperator
            // 
            resources.ApplyResources(this.lblFieldOperator, "lblFieldOperator");
            this.lblFieldOperator.AutoSize = true;
            this.lblFieldOperator.Location = new System.Drawing.Point(250, 53);
            this.lblFieldOperator.Size = new System.Drawing.Size(51, 13);
            this.lblFieldOperator.TabIndex = 3;
            this.lblFieldOperator.Text = "&Operator:";
            this.lblFieldOperator.Name = "lblFieldOperator";
            // 
            // listView
            // 
            resources.ApplyResources(this.listView, "listView");
            this.listView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.listView.Location = new System.Drawing.Point(9, 53);
            this.listView.Size = new System.Drawing.Size(230, 212);
            this.listView.TabIndex = 2;
            this.listView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listView.HideSelection = false;
            this.listView.MultiSelect = false;
            this.listView.Name = "listView";
            this.listView.ShowItemToolTips = true;
            this.listView.SmallImageList = this.imageList;
            this.listView.UseCompatibleStateImageBehavior = false;
            // one column in Details: Mono sizes a virtual List view's columns by the first item alone
            this.listView.View = System.Windows.Forms.View.Details;
            this.listView.Columns.Add("", 190);
            this.listView.VirtualMode = true;
            this.listView.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.listView_RetrieveVirtualItem);
            this.listView.SearchForVirtualItem += new System.Windows.Forms.SearchForVirtualItemEventHandler(this.listView_SearchForVirtualItem);
            this.listView.SelectedIndexChanged += new System.EventHandler(this.listView_SelectedIndexChanged);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "");
            this.imageList.Images.SetKeyName(1, "");
            this.imageList.Images.SetKeyName(2, "");
            this.imageList.Images.SetKeyName(3, "");
            this.imageList.Images.SetKeyName(4, "");
            this.imageList.Images.SetKeyName(5, "");
            this.imageList.Images.SetKeyName(6, "DateTime1.ico");
            // 
            // lblSelectFieldName
            // 
            resources.ApplyResources(this.lblSelectFieldName, "lblSelectFieldName");
            this.lblSelectFieldName.AutoSize = true;
            this.lblSelectFieldName.Location = new System.Drawing.Point(9, 9);
            this.lblSelectFieldName.Size = new System.Drawing.Size(65, 13);
            this.lblSelectFieldName.TabIndex = 0;
            this.lblSelectFieldName.Text = "Select &field:";
            this.lblSelectFieldName.Name = "lblSelectFieldName";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(371, 272);
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(290, 272);
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 6;
            this.btnOk.Text = "OK";
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Name = "btnOk";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // treeView
            // 
            resources.ApplyResources(this.treeView, "treeView");
            this.treeView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.treeView.Location = new System.Drawing.Point(9, 53);
            this.treeView.Size = new System.Drawing.Size(230, 212);
            this.treeView.TabIndex = 2;
            this.treeView.Visible = false;
            this.treeView.HideSelection = false;
            this.treeView.ImageList = this.imageListTree;
            this.treeView.Name = "treeView";
            this.treeView.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeView_BeforeExpand);
            this.treeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterSelect);
            this.treeView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.treeView_KeyDown);
            // 
            // imageListTree
            // 
            this.imageListTree.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListTree.ImageStream")));
            this.imageListTree.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListTree.Images.SetKeyName(0, "folder16.ico");
            this.imageListTree.Images.SetKeyName(1, "Template.ico");
            // 
            // backgroundWorkerBuildTree
            // 
            this.backgroundWorkerBuildTree.WorkerSupportsCancellation = true;
            this.backgroundWorkerBuildTree.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerBuildTree_DoWork);
            this.backgroundWorkerBuildTree.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerBuildTree_RunWorkerCompleted);
            // 
            // lblLoading
            // 
            resources.ApplyResources(this.lblLoading, "lblLoading");
            this.lblLoading.Location = new System.Drawing.Point(20, 150);
            this.lblLoading.Size = new System.Drawing.Size(208, 20);
            this.lblLoading.TabIndex = 8;
            this.lblLoading.Text = "Loading...";
            this.lblLoading.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblLoading.Visible = false;
            this.lblLoading.BackColor = System.Drawing.Color.White;
            this.lblLoading.Name = "lblLoading";
            // 
            // panelFill
            // 
            this.panelFill.Controls.Add(this.toolStripFindItem);
            this.panelFill.Controls.Add(this.btnCancel);
            this.panelFill.Controls.Add(this.btnOk);
            this.panelFill.Controls.Add(this.lblSelectFieldName);
            this.panelFill.Controls.Add(this.cbFieldOperator);
            this.panelFill.Controls.Add(this.lblFieldOperator);
            this.panelFill.Controls.Add(this.listView);
            this.panelFill.Controls.Add(this.treeView);
            this.panelFill.Controls.Add(this.lblLoading);
            this.panelFill.Controls.Add(this.pnlValue);
            resources.ApplyResources(this.panelFill, "panelFill");
            this.panelFill.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelFill.Location = new System.Drawing.Point(0, 25);
            this.panelFill.Size = new System.Drawing.Size(456, 305);
            this.panelFill.TabIndex = 0;
            this.panelFill.Name = "panelFill";
            // 
            // toolStripFindItem
            // 
            this.toolStripFindItem.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripFindItem.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel2,
            this.toolStripFieldName});
            resources.ApplyResources(this.toolStripFindItem, "toolStripFindItem");
            this.toolStripFindItem.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripFindItem.Location = new System.Drawing.Point(9, 25);
            this.toolStripFindItem.Size = new System.Drawing.Size(230, 25);
            this.toolStripFindItem.TabIndex = 1;
            this.toolStripFindItem.Name = "toolStripFindItem";
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Name = "toolStripLabel2";
            resources.ApplyResources(this.toolStripLabel2, "toolStripLabel2");
            this.toolStripLabel2.Size = new System.Drawing.Size(30, 22);
            this.toolStripLabel2.Text = "Find:";
            // 
            // toolStripFieldName
            // 
            this.toolStripFieldName.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.toolStripFieldName.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.toolStripFieldName.Name = "toolStripFieldName";
            resources.ApplyResources(this.toolStripFieldName, "toolStripFieldName");
            this.toolStripFieldName.Size = new System.Drawing.Size(170, 25);
            this.toolStripFieldName.Enter += new System.EventHandler(this.toolStripFieldName_Enter);
            this.toolStripFieldName.Leave += new System.EventHandler(this.toolStripFieldName_Leave);
            this.toolStripFieldName.KeyUp += new System.Windows.Forms.KeyEventHandler(this.toolStripFieldName_KeyUp);
            this.toolStripFieldName.TextChanged += new System.EventHandler(this.toolStripFieldName_TextChanged);
            // 
            // pnlValue
            // 
            resources.ApplyResources(this.pnlValue, "pnlValue");
            this.pnlValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlValue.Location = new System.Drawing.Point(250, 100);
            this.pnlValue.Size = new System.Drawing.Size(196, 80);
            this.pnlValue.TabIndex = 5;
            this.pnlValue.Controls.Add(this.lblAddOID);
            this.pnlValue.Controls.Add(this.multipleControl);
            this.pnlValue.Controls.Add(this.lblFieldValue);
            this.pnlValue.Name = "pnlValue";
            // 
            // lblAddOID
            // 
            resources.ApplyResources(this.lblAddOID, "lblAddOID");
            this.lblAddOID.AutoSize = true;
            this.lblAddOID.Location = new System.Drawing.Point(0, 44);
            this.lblAddOID.Size = new System.Drawing.Size(57, 13);
            this.lblAddOID.TabIndex = 2;
            this.lblAddOID.Text = "Add OID...";
            this.lblAddOID.Name = "lblAddOID";
            this.lblAddOID.TabStop = true;
            this.lblAddOID.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // multipleControl
            // 
            resources.ApplyResources(this.multipleControl, "multipleControl");
            this.multipleControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.multipleControl.Location = new System.Drawing.Point(0, 17);
            this.multipleControl.Size = new System.Drawing.Size(196, 21);
            this.multipleControl.TabIndex = 1;
            this.multipleControl.Name = "multipleControl";
            this.multipleControl.SelectedControl = CommonUtils.ControlType.ComboBox;
            this.multipleControl.SelectedIndex = -1;
            this.multipleControl.Value = null;
            // 
            // toolStripFind
            // 
            this.toolStripFind.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripFind.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabelPlaceHolder,
            this.toolStripLabelLookFor,
            this.toolStripDropDownButton,
            this.toolStripLabel1,
            this.toolStripTextBoxLookFor,
            this.toolStripButtonFind,
            this.toolStripButtonClose});
            resources.ApplyResources(this.toolStripFind, "toolStripFind");
            this.toolStripFind.Location = new System.Drawing.Point(0, 0);
            this.toolStripFind.Size = new System.Drawing.Size(456, 25);
            this.toolStripFind.TabIndex = 1;
            this.toolStripFind.Text = "toolStripFind";
            this.toolStripFind.Visible = false;
            this.toolStripFind.Name = "toolStripFind";
            // 
            // toolStripLabelPlaceHolder
            // 
            this.toolStripLabelPlaceHolder.Name = "toolStripLabelPlaceHolder";
            resources.ApplyResources(this.toolStripLabelPlaceHolder, "toolStripLabelPlaceHolder");
            this.toolStripLabelPlaceHolder.Size = new System.Drawing.Size(10, 22);
            this.toolStripLabelPlaceHolder.Text = " ";
            // 
            // toolStripLabelLookFor
            // 
            this.toolStripLabelLookFor.Name = "toolStripLabelLookFor";
            resources.ApplyResources(this.toolStripLabelLookFor, "toolStripLabelLookFor");
            this.toolStripLabelLookFor.Size = new System.Drawing.Size(48, 22);
            this.toolStripLabelLookFor.Text = "Look For";
            // 
            // toolStripDropDownButton
            // 
            this.toolStripDropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemOid,
            this.toolStripMenuItemObject});
            resources.ApplyResources(this.toolStripDropDownButton, "toolStripDropDownButton");
            this.toolStripDropDownButton.Size = new System.Drawing.Size(13, 22);
            this.toolStripDropDownButton.Name = "toolStripDropDownButton";
            // 
            // toolStripMenuItemOid
            // 
            this.toolStripMenuItemOid.Name = "toolStripMenuItemOid";
            resources.ApplyResources(this.toolStripMenuItemOid, "toolStripMenuItemOid");
            this.toolStripMenuItemOid.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuItemOid.Text = "Snmp &OID";
            this.toolStripMenuItemOid.Click += new System.EventHandler(this.toolStripMenuItemOid_Click);
            // 
            // toolStripMenuItemObject
            // 
            this.toolStripMenuItemObject.Name = "toolStripMenuItemObject";
            resources.ApplyResources(this.toolStripMenuItemObject, "toolStripMenuItemObject");
            this.toolStripMenuItemObject.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuItemObject.Text = "Object &Name";
            this.toolStripMenuItemObject.Click += new System.EventHandler(this.toolStripMenuItemObject_Click);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            resources.ApplyResources(this.toolStripLabel1, "toolStripLabel1");
            this.toolStripLabel1.Size = new System.Drawing.Size(11, 22);
            this.toolStripLabel1.Text = ":";
            // 
            // toolStripTextBoxLookFor
            // 
            this.toolStripTextBoxLookFor.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.toolStripTextBoxLookFor.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.toolStripTextBoxLookFor.Name = "toolStripTextBoxLookFor";
            resources.ApplyResources(this.toolStripTextBoxLookFor, "toolStripTextBoxLookFor");
            this.toolStripTextBoxLookFor.Size = new System.Drawing.Size(150, 25);
            this.toolStripTextBoxLookFor.Enter += new System.EventHandler(this.toolStripTextBoxLookFor_Enter);
            this.toolStripTextBoxLookFor.Leave += new System.EventHandler(this.toolStripTextBoxLookFor_Leave);
            this.toolStripTextBoxLookFor.KeyDown += new System.Windows.Forms.KeyEventHandler(this.toolStripTextBoxLookFor_KeyDown);
            this.toolStripTextBoxLookFor.TextChanged += new System.EventHandler(this.toolStripTextBoxLookFor_TextChanged);
            // 
            // toolStripButtonFind
            // 
            this.toolStripButtonFind.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.toolStripButtonFind, "toolStripButtonFind");
            this.toolStripButtonFind.Size = new System.Drawing.Size(31, 22);
            this.toolStripButtonFind.Text = "&Find";
            this.toolStripButtonFind.Name = "toolStripButtonFind";
            this.toolStripButtonFind.Click += new System.EventHandler(this.toolStripButtonFind_Click);
            // 
            // toolStripButtonClose
            // 
            this.toolStripButtonClose.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripButtonClose.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonClose, "toolStripButtonClose");
            this.toolStripButtonClose.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonClose.Text = "&Close";
            this.toolStripButtonClose.Name = "toolStripButtonClose";
            this.toolStripButtonClose.Click += new System.EventHandler(this.toolStripButtonClose_Click);
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.windowsSecurityExtendedTagsToolStripMenuItem,
            this.windowsVistaExtendedTagsToolStripMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip";
            resources.ApplyResources(this.contextMenuStrip, "contextMenuStrip");
            this.contextMenuStrip.Size = new System.Drawing.Size(226, 48);
            // 
            // windowsSecurityExtendedTagsToolStripMenuItem
            // 
            this.windowsSecurityExtendedTagsToolStripMenuItem.Checked = true;
            this.windowsSecurityExtendedTagsToolStripMenuItem.CheckOnClick = true;
            this.windowsSecurityExtendedTagsToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.windowsSecurityExtendedTagsToolStripMenuItem.Name = "windowsSecurityExtendedTagsToolStripMenuItem";
            resources.ApplyResources(this.windowsSecurityExtendedTagsToolStripMenuItem, "windowsSecurityExtendedTagsToolStripMenuItem");
            this.windowsSecurityExtendedTagsToolStripMenuItem.Size = new System.Drawing.Size(225, 22);
            this.windowsSecurityExtendedTagsToolStripMenuItem.Text = "Windows &security extended tags";
            this.windowsSecurityExtendedTagsToolStripMenuItem.Click += new System.EventHandler(this.windowsSecurityExtendedTagsToolStripMenuItem_Click);
            // 
            // windowsVistaExtendedTagsToolStripMenuItem
            // 
            this.windowsVistaExtendedTagsToolStripMenuItem.Checked = true;
            this.windowsVistaExtendedTagsToolStripMenuItem.CheckOnClick = true;
            this.windowsVistaExtendedTagsToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.windowsVistaExtendedTagsToolStripMenuItem.Name = "windowsVistaExtendedTagsToolStripMenuItem";
            resources.ApplyResources(this.windowsVistaExtendedTagsToolStripMenuItem, "windowsVistaExtendedTagsToolStripMenuItem");
            this.windowsVistaExtendedTagsToolStripMenuItem.Size = new System.Drawing.Size(225, 22);
            this.windowsVistaExtendedTagsToolStripMenuItem.Text = "Windows &Vista extended tags";
            this.windowsVistaExtendedTagsToolStripMenuItem.Click += new System.EventHandler(this.windowsVistaExtendedTagsToolStripMenuItem_Click);
            // 
            // timer
            // 
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // QueryRestrictionsPopup
            // 
            resources.ApplyResources(this, "$this");
            this.ClientSize = new System.Drawing.Size(456, 330);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Restriction";
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelFill);
            this.Controls.Add(this.toolStripFind);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "QueryRestrictionsPopup";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.QueryRestrictionsPopup_FormClosing);
            this.Load += new System.EventHandler(this.QueryRestrictionsPopup_Load);
            this.panelFill.ResumeLayout(false);
            this.panelFill.PerformLayout();
            this.toolStripFindItem.ResumeLayout(false);
            this.toolStripFindItem.PerformLayout();
            this.pnlValue.ResumeLayout(false);
            this.pnlValue.PerformLayout();
            this.toolStripFind.ResumeLayout(false);
            this.toolStripFind.PerformLayout();
            this.contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private Label lblFieldValue;
        #region Controls Declarations
        private ComboBox cbFieldOperator;
        private Label lblFieldOperator;
        private ListView listView;
        private Label lblSelectFieldName;
        private Button btnCancel;
        private Button btnOk;
        private MultipleControl multipleControl;
        private ImageList imageList;

        private TreeView treeView;
        private BackgroundWorker backgroundWorkerBuildTree;
        private ImageList imageListTree;
        private Label lblLoading;
        private Panel panelFill;
        private ToolStrip toolStripFind;
        private ToolStripLabel toolStripLabelPlaceHolder;
        private ToolStripLabel toolStripLabelLookFor;
        private ToolStripTextBox toolStripTextBoxLookFor;
        private ToolStripButton toolStripButtonFind;
        private ToolStripButton toolStripButtonClose;
        private ContextMenuStrip contextMenuStrip;
        private ToolStripMenuItem windowsSecurityExtendedTagsToolStripMenuItem;
        private ToolStripMenuItem windowsVistaExtendedTagsToolStripMenuItem;        
        private Timer timer;                
        private ToolStripDropDownButton toolStripDropDownButton;
        private ToolStripMenuItem toolStripMenuItemOid;
        private ToolStripMenuItem toolStripMenuItemObject;
        private ToolStripLabel toolStripLabel1;              
        private Panel pnlValue;
        private ToolStrip toolStripFindItem;
        private ToolStripLabel toolStripLabel2;
        private ToolStripTextBox toolStripFieldName;
        private LinkLabel lblAddOID;
        #endregion                                       
    }
}
