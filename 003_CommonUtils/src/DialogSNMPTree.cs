/*
 * Lets the user pick an SNMP OID from a tree built from the caller-supplied OidTree, and returns
 * the choice through OidName and OidDisplayName. On load a BackgroundWorker builds the top of the
 * tree into a detached TreeNode. The completion handler then moves it into treeView on the UI
 * thread, fills the auto-complete list and preselects the OID the caller put in OidName. Deeper
 * levels are created lazily: each node carries a placeholder child that treeView_BeforeExpand
 * swaps for real children. A find by OID walks the dotted path and expands each node on the way so
 * its children exist, while a find by name first resolves the name to an OID.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using renrorel;
using SnmpInfo = renrorel.SnmpInfo;
using LandetroAppFramework.UI.ToolStrips;

namespace CommonUtils
{
    /// <summary>
    /// Summary description for DialogSNMPTree.
    /// </summary>
    public class DialogSNMPTree : System.Windows.Forms.Form
    {
        #region Attributes

        /// <summary>
        /// AddNode expands nodes whose Level is no deeper than this. Expanding fires
        /// treeView_BeforeExpand, so children added that way can open in turn down to this depth.
        /// </summary>
        private const int expandLevels = 3;
        /// <summary>
        /// Text of the placeholder child that gives an unloaded node an expand button.
        /// treeView_BeforeExpand recognises an unloaded node by a single child with exactly this
        /// text.
        /// </summary>
        private const string dummyTreeNodeString = "<Dummy Tree Node>";

        private System.ComponentModel.IContainer components;
        private System.ComponentModel.BackgroundWorker backgroundWorkerBuildTree;

        /// <summary>
        /// Root of the OID model. It must be set through OidTree before the form loads, because the
        /// worker and every lookup read it.
        /// </summary>
        private SnmpInfo.SnmpOid oidTree = null;

        /// <summary>
        /// Used both ways: on load it names the OID to preselect and to seed auto-complete, and
        /// btnOK_Click overwrites it with the chosen OID.
        /// </summary>
        private string oidName = String.Empty;

        private String oidDisplayName = String.Empty;

        /// <summary>
        /// Cleared at the start of each name search and checked afterwards to decide whether the
        /// text box is rewritten to the found name.
        /// </summary>
        private bool foundTreeNodeByName = false;
        private System.Windows.Forms.ToolStrip toolStripFind;
        private System.Windows.Forms.ToolStripLabel toolStripLabelPlaceHolder;
        private System.Windows.Forms.ToolStripLabel toolStripLabelLookFor;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemOid;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemObject;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBoxLookFor;
        private System.Windows.Forms.ToolStripButton toolStripButtonFind;
        private System.Windows.Forms.ToolStripButton toolStripButtonClose;
        private TreeView treeView;
        private Button btnOK;
        private Button btnCancel;
        private Label lblLoading;

        #endregion

        #region Properties

        public String OidDisplayName
        {
            get { return oidDisplayName; }
            set { oidDisplayName = value; }
        }

        public string OidName
        {
            get { return oidName; }
            set { oidName = value; }
        }

        public SnmpInfo.SnmpOid OidTree
        {
            get { return oidTree; }
            set { oidTree = value; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// The renderer is assigned after InitializeComponent because toolStripFind is only created
        /// there.
        /// </summary>
        public DialogSNMPTree()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Assign renderer for the find toolstrip
            this.toolStripFind.Renderer = new FindToolStripRendered();
            // Mono lays a hosted text box out at the width of its text, none while it is empty
            this.toolStripTextBoxLookFor.TextBox.MinimumSize = new System.Drawing.Size(150, 0);
        }

        #endregion

        #region Work with background worker thread on loading snmp oid tree

        private void backgroundWorkerBuildTree_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on a worker thread and hands the built node to the completion handler through
            // e.Result instead of touching treeView here.
            e.Result = BuildTree();
        }

        private TreeNode BuildTree()
        {
            TreeNode treeNode = new TreeNode();

            // Passing a detached parent keeps AddNode out of its treeView branch, so the worker
            // thread never adds nodes to the control.
            AddNode(oidTree, treeNode);

            return treeNode;
        }

        private TreeNode AddNode(SnmpInfo.SnmpOid snmpOid, TreeNode parentNode)
        {
            TreeNode newNode = new TreeNode(String.Format("{0}-{1}", snmpOid.Name, snmpOid.Oid));

            // Name holds the OID alone because FindNode matches on Name. Tag keeps the model
            // object that the menu, OK and expand handlers read back.
            newNode.Name = snmpOid.Oid;
            newNode.Tag = snmpOid;
            // The placeholder gives every node an expand button before its real children are
            // loaded.
            newNode.Nodes.Add(dummyTreeNodeString);

            if (parentNode == null)
            {
                treeView.Nodes.Add(newNode);
            }
            else
            {
                parentNode.Nodes.Add(newNode);
            }

            // a node is expanded once it is in the tree (RunWorkerCompleted expands the top one), so that BeforeExpand loads its children
            if (newNode.Level <= expandLevels && newNode.TreeView != null)
            {
                newNode.Expand();
            }

            return newNode;
        }

        private void treeView_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            // Only the first expansion loads children, because afterwards the placeholder is gone
            // and this test fails. A node with no SubItems just loses its placeholder and becomes
            // a leaf.
            if (e.Node.Nodes.Count == 1 && e.Node.Nodes[0].Text == dummyTreeNodeString)
            {
                treeView.BeginUpdate();
                e.Node.Nodes.Clear();

                SnmpInfo.SnmpOid snmpOid = (SnmpInfo.SnmpOid) e.Node.Tag;

                for (int i = 0; i < snmpOid.SubItems.Count; i++)
                {
                    // AddNode may expand the new child, which re-enters this handler for it, so
                    // loading can cascade several levels deep.
                    AddNode(snmpOid.SubItems[i], e.Node);
                }

                treeView.EndUpdate();
            }
        }  

        private void backgroundWorkerBuildTree_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // If the worker threw, reading e.Result throws here. The loading label then stays
                // visible, and only the log records the failure.
                TreeNode treeNode = (TreeNode) e.Result;

                this.lblLoading.Hide();

                treeView.BeginUpdate();
                treeView.Nodes.Clear(); // Clear any Dummy nodes
                // The worker's result is the detached root, whose single child is the node for
                // oidTree, so moving that child makes it the top node of treeView.
                treeView.Nodes.Add(treeNode.Nodes[0]);
                treeView.Nodes[0].Expand();
                treeView.EndUpdate();

                // Load auto complete source based on the current oid
                toolStripTextBoxLookFor.AutoCompleteCustomSource = this.GetAutoComleteSource(oidName);

                // Select previously selected node
                SelectTreeNode(oidName);
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Exception: {0}", ex.Message);
            }
        }

        private AutoCompleteStringCollection GetAutoComleteSource(string oid)
        {
            AutoCompleteStringCollection source = new AutoCompleteStringCollection();

            try
            {
                // With no current OID only the root OID is suggested. Otherwise the suggestions
                // are the OIDs of the current node's direct children. An OID not in the model
                // gives an empty list, and after an exception whatever was added so far is
                // returned.
                if (string.IsNullOrEmpty(oid))
                {
                    // Add root node
                    source.Add(this.oidTree.Oid);
                }
                else
                {
                    // Find treeNode and populate its sub node oid list
                    SnmpInfo.SnmpOid node = this.oidTree.LookupOid(oid);

                    if (node != null)
                    {
                        for (int i = 0; i < node.SubItems.Count; i++)
                        {
                            source.Add( node.SubItems[i].Oid );
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Exception: {0}", ex.Message);
            }
            
            return source;
        }

        private void SelectNodeByName(string name)
        {
            // Reset
            this.foundTreeNodeByName = false;

            // Search matching oid node by name
            SnmpInfo.SnmpOid node = this.oidTree.LookupOidByName(name);

            // A name whose OID is not in the view selects the root silently, since showMessage is
            // false. The message below appears only when the model does not know the name.
            if (node != null)
            {
                // Select tree node base on oid
                this.SelectTreeNode(node.Oid, false);

                if (this.foundTreeNodeByName)
                {
                    toolStripTextBoxLookFor.Text = node.Name;
                }
            }
            else
            {
                MsgBox.Show(CommonUtils.Properties.Resources.OidNotFound, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Overload used for the initial selection, which never shows a message.
        /// </summary>
        private void SelectTreeNode(string oid)
        {
            this.SelectTreeNode(oid, false);
        }

        private void SelectTreeNode(string oid, bool showMessage)
        {
            try
            {
                TreeNode newNode = null;

                if (!String.IsNullOrEmpty(oid))
                {
                    newNode = FindNode(oid);
                }

                this.foundTreeNodeByName = newNode != null;

                // Show messsage
                if (showMessage && newNode == null)
                {
                    MsgBox.Show(CommonUtils.Properties.Resources.OidNotFound, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }

                // Falls back to the first root node when the OID is empty or not found, or to no
                // selection when the view is empty.
                treeView.SelectedNode = newNode != null ? newNode : ((treeView.Nodes.Count > 0) ? treeView.Nodes[0] : null);
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Exception: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Find tree node in treeview that contains node with specified oid
        /// </summary>
        private TreeNode FindNode(string oid)
        {
            // Retrieve topmost node path
            string id = oid.Contains(".") ? oid.Substring(0, oid.IndexOf(".")) : oid;

            // Use recursive function searching against tree nodes
            for (int i = 0; i < treeView.Nodes.Count; i++)
            {
                if (String.Compare(id, treeView.Nodes[i].Name, true) == 0)
                {
                    return FindNode(oid, id, treeView.Nodes[i]);
                }
            }

            return null;
        }

        /// <summary>
        /// Find tree node in treeview that contains node with specified path
        /// </summary>
        private TreeNode FindNode(string oid, string id, TreeNode node)
        {
            // Match found
            if (String.Compare(node.Name, oid, true) == 0)
            {
                // This also ends the top-level case where the OID has no dot and equals the root's
                // Name.
                return node;
            }

            // Retrieve topmost node path
            int index = oid.IndexOf('.', (id.Length + 1));
            string _id = (index >= 0) ? oid.Substring(0, index) : oid;

            // use recursive function and search inside tree nodes as required
            node.Expand();

            // The Expand call above fires treeView_BeforeExpand, which replaces the placeholder,
            // so the children searched here are real nodes. Nodes on the path stay expanded
            // afterwards.
            for (int i = 0; i < node.Nodes.Count; i++)
            {
                if (String.Compare(_id, node.Nodes[i].Name, true) == 0)
                {
                    return FindNode(oid, _id, node.Nodes[i]);
                }
            }

            // A missing segment anywhere along the path ends the search with null.
            return null;
        }
        #endregion

        #region EventHandlers

        private void DialogSNMPTree_Load(object sender, EventArgs e)
        {
            // Show user loading window
            this.lblLoading.Visible = true;
            // The label overlaps treeView, so it is brought to the front to stay visible while the
            // tree loads.
            this.lblLoading.BringToFront();

            // Load snmp oid tree
            backgroundWorkerBuildTree.RunWorkerAsync();
        }

        private void toolStripMenuItemOid_Click(object sender, EventArgs e)
        {
            // Fills the text box from the selected node and stores this item's text on the
            // drop-down, which toolStripButtonFind_Click compares later.
            SnmpInfo.SnmpOid snmpOid = (SnmpInfo.SnmpOid)treeView.SelectedNode.Tag;

            toolStripTextBoxLookFor.Text = snmpOid.Oid;
            toolStripDropDownButton.Text = toolStripMenuItemOid.Text;
        }

        private void toolStripMenuItemObject_Click(object sender, EventArgs e)
        {
            SnmpInfo.SnmpOid snmpOid = (SnmpInfo.SnmpOid)treeView.SelectedNode.Tag;

            toolStripTextBoxLookFor.Text = snmpOid.Name;
            toolStripDropDownButton.Text = toolStripMenuItemObject.Text;
        }

        private void toolStripButtonFind_Click(object sender, EventArgs e)
        {
            // The drop-down starts with no text, so until Object Name is picked the Find button
            // searches by OID and shows a message on failure.
            if (toolStripDropDownButton.Text.Equals(toolStripMenuItemObject.Text))
            {
                SelectNodeByName(toolStripTextBoxLookFor.Text);
            }
            else
            {
                SelectTreeNode(toolStripTextBoxLookFor.Text, true);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Assign value to be queried later after the dialog is closed
            if (treeView.SelectedNode == null)
            {
                return;
            }

            SnmpInfo.SnmpOid snmpOid = (SnmpInfo.SnmpOid)treeView.SelectedNode.Tag;

            // btnOK has DialogResult OK, so the form closes after this handler and the caller
            // reads the choice from OidName and OidDisplayName. Cancel leaves both as the caller
            // set them.
            this.oidName = snmpOid.Oid;
            this.OidDisplayName = snmpOid.Name;
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on explicit disposal, while base.Dispose runs
            // in both cases.
            if (disposing)
            {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogSNMPTree));
            this.backgroundWorkerBuildTree = new System.ComponentModel.BackgroundWorker();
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
            this.treeView = new System.Windows.Forms.TreeView();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblLoading = new System.Windows.Forms.Label();
            this.toolStripFind.SuspendLayout();
            this.SuspendLayout();
            // 
            // backgroundWorkerBuildTree
            // 
            this.backgroundWorkerBuildTree.WorkerSupportsCancellation = true;
            this.backgroundWorkerBuildTree.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerBuildTree_DoWork);
            this.backgroundWorkerBuildTree.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerBuildTree_RunWorkerCompleted);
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
            this.toolStripFind.Location = new System.Drawing.Point(0, 0);
            this.toolStripFind.Name = "toolStripFind";
            this.toolStripFind.Size = new System.Drawing.Size(368, 25);
            this.toolStripFind.TabIndex = 24;
            this.toolStripFind.Text = "toolStrip1";
            // 
            // toolStripLabelPlaceHolder
            // 
            this.toolStripLabelPlaceHolder.Name = "toolStripLabelPlaceHolder";
            this.toolStripLabelPlaceHolder.Size = new System.Drawing.Size(10, 22);
            this.toolStripLabelPlaceHolder.Text = " ";
            // 
            // toolStripLabelLookFor
            // 
            this.toolStripLabelLookFor.Name = "toolStripLabelLookFor";
            this.toolStripLabelLookFor.Size = new System.Drawing.Size(48, 22);
            this.toolStripLabelLookFor.Text = "Look For";
            // 
            // toolStripDropDownButton
            // 
            this.toolStripDropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemOid,
            this.toolStripMenuItemObject});
            this.toolStripDropDownButton.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton.Image")));
            this.toolStripDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton.Name = "toolStripDropDownButton";
            this.toolStripDropDownButton.Size = new System.Drawing.Size(13, 22);
            // 
            // toolStripMenuItemOid
            // 
            this.toolStripMenuItemOid.Name = "toolStripMenuItemOid";
            this.toolStripMenuItemOid.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuItemOid.Text = "Snmp &OID";
            this.toolStripMenuItemOid.Click += new System.EventHandler(this.toolStripMenuItemOid_Click);
            // 
            // toolStripMenuItemObject
            // 
            this.toolStripMenuItemObject.Name = "toolStripMenuItemObject";
            this.toolStripMenuItemObject.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuItemObject.Text = "Object &Name";
            this.toolStripMenuItemObject.Click += new System.EventHandler(this.toolStripMenuItemObject_Click);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(11, 22);
            this.toolStripLabel1.Text = ":";
            // 
            // toolStripTextBoxLookFor
            // 
            this.toolStripTextBoxLookFor.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.toolStripTextBoxLookFor.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.toolStripTextBoxLookFor.Name = "toolStripTextBoxLookFor";
            this.toolStripTextBoxLookFor.Size = new System.Drawing.Size(150, 25);
            // 
            // toolStripButtonFind
            // 
            this.toolStripButtonFind.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonFind.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonFind.Image")));
            this.toolStripButtonFind.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonFind.Name = "toolStripButtonFind";
            this.toolStripButtonFind.Size = new System.Drawing.Size(31, 22);
            this.toolStripButtonFind.Text = "&Find";
            this.toolStripButtonFind.Click += new System.EventHandler(this.toolStripButtonFind_Click);
            // 
            // toolStripButtonClose
            // 
            this.toolStripButtonClose.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripButtonClose.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonClose.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonClose.Name = "toolStripButtonClose";
            this.toolStripButtonClose.Size = new System.Drawing.Size(23, 22);
            this.toolStripButtonClose.Text = "&Close";
            // 
            // treeView
            // 
            this.treeView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeView.HideSelection = false;
            this.treeView.Location = new System.Drawing.Point(12, 28);
            this.treeView.Name = "treeView";
            this.treeView.Size = new System.Drawing.Size(344, 180);
            this.treeView.TabIndex = 25;
            this.treeView.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeView_BeforeExpand);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(200, 214);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 26;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(281, 214);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 27;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // lblLoading
            // 
            this.lblLoading.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblLoading.BackColor = System.Drawing.Color.White;
            this.lblLoading.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblLoading.Location = new System.Drawing.Point(22, 55);
            this.lblLoading.Name = "lblLoading";
            this.lblLoading.Size = new System.Drawing.Size(291, 26);
            this.lblLoading.TabIndex = 28;
            this.lblLoading.Text = "Loading...";
            this.lblLoading.Visible = false;
            // 
            // DialogSNMPTree
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(368, 243);
            this.ControlBox = false;
            this.Controls.Add(this.lblLoading);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.treeView);
            this.Controls.Add(this.toolStripFind);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "DialogSNMPTree";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select SNMP Oid...";
            this.Load += new System.EventHandler(this.DialogSNMPTree_Load);
            this.toolStripFind.ResumeLayout(false);
            this.toolStripFind.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
