namespace CommonUtils
{
    partial class LogsCheckTreeView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LogsCheckTreeView));
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Building logs tree...");
            this.treeView = new CheckTreeView();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.checkSelectedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uncheckSelectedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.checkAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uncheckAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.imageListStates = new System.Windows.Forms.ImageList(this.components);
            this.backgroundWorkerBuildingTree = new System.ComponentModel.BackgroundWorker();
            this.treeViewBuildingTree = new System.Windows.Forms.TreeView();
            this.lblEmptyList = new System.Windows.Forms.Label();
            this.contextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // treeView
            // 
            this.treeView.ContextMenuStrip = this.contextMenuStrip;
            this.treeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView.ImageIndex = 0;
            this.treeView.ImageList = this.imageList;
            this.treeView.Location = new System.Drawing.Point(0, 0);
            this.treeView.Name = "treeView";
            this.treeView.SelectedImageIndex = 0;
            this.treeView.Size = new System.Drawing.Size(133, 85);
            this.treeView.StateImageList = this.imageListStates;
            this.treeView.TabIndex = 0;
            this.treeView.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterCheck);
            this.treeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterSelect);
            this.treeView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeView_MouseDown);
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.checkSelectedToolStripMenuItem,
            this.uncheckSelectedToolStripMenuItem,
            this.toolStripMenuItem1,
            this.checkAllToolStripMenuItem,
            this.uncheckAllToolStripMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.Size = new System.Drawing.Size(169, 98);
            this.contextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip_Opening);
            // 
            // checkSelectedToolStripMenuItem
            // 
            this.checkSelectedToolStripMenuItem.Name = "checkSelectedToolStripMenuItem";
            this.checkSelectedToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.checkSelectedToolStripMenuItem.Text = "&Check selected";
            this.checkSelectedToolStripMenuItem.Click += new System.EventHandler(this.checkSelectedToolStripMenuItem_Click);
            // 
            // uncheckSelectedToolStripMenuItem
            // 
            this.uncheckSelectedToolStripMenuItem.Name = "uncheckSelectedToolStripMenuItem";
            this.uncheckSelectedToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.uncheckSelectedToolStripMenuItem.Text = "&Uncheck selected";
            this.uncheckSelectedToolStripMenuItem.Click += new System.EventHandler(this.uncheckSelectedToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(165, 6);
            // 
            // checkAllToolStripMenuItem
            // 
            this.checkAllToolStripMenuItem.Name = "checkAllToolStripMenuItem";
            this.checkAllToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.checkAllToolStripMenuItem.Text = "&Check all";
            this.checkAllToolStripMenuItem.Click += new System.EventHandler(this.checkAllToolStripMenuItem_Click);
            // 
            // uncheckAllToolStripMenuItem
            // 
            this.uncheckAllToolStripMenuItem.Name = "uncheckAllToolStripMenuItem";
            this.uncheckAllToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.uncheckAllToolStripMenuItem.Text = "&Uncheck all";
            this.uncheckAllToolStripMenuItem.Click += new System.EventHandler(this.uncheckAllToolStripMenuItem_Click);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "EventLog16.ico");
            // 
            // imageListStates
            // 
            this.imageListStates.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListStates.ImageStream")));
            this.imageListStates.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListStates.Images.SetKeyName(0, "stateUnchecked.ico");
            this.imageListStates.Images.SetKeyName(1, "stateChecked.ico");
            this.imageListStates.Images.SetKeyName(2, "stateIntermediar.ico");
            // 
            // backgroundWorkerBuildingTree
            // 
            this.backgroundWorkerBuildingTree.WorkerSupportsCancellation = true;
            this.backgroundWorkerBuildingTree.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerBuildingTree_DoWork);
            this.backgroundWorkerBuildingTree.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerBuildingTree_RunWorkerCompleted);
            // 
            // treeViewBuildingTree
            // 
            this.treeViewBuildingTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewBuildingTree.Enabled = false;
            this.treeViewBuildingTree.Location = new System.Drawing.Point(0, 0);
            this.treeViewBuildingTree.Name = "treeViewBuildingTree";
            treeNode1.Name = "Node0";
            treeNode1.Text = "Building logs tree...";
            this.treeViewBuildingTree.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1});
            this.treeViewBuildingTree.Size = new System.Drawing.Size(133, 85);
            this.treeViewBuildingTree.TabIndex = 1;
            this.treeViewBuildingTree.Visible = false;
            // 
            // lblEmptyList
            // 
            this.lblEmptyList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblEmptyList.BackColor = System.Drawing.SystemColors.Window;
            this.lblEmptyList.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblEmptyList.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblEmptyList.Location = new System.Drawing.Point(4, 3);
            this.lblEmptyList.Name = "lblEmptyList";
            this.lblEmptyList.Size = new System.Drawing.Size(126, 13);
            this.lblEmptyList.TabIndex = 6;
            this.lblEmptyList.Text = "There are no other event logs to select from.";
            this.lblEmptyList.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblEmptyList.Visible = false;
            // 
            // LogsCheckTreeView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblEmptyList);
            this.Controls.Add(this.treeView);
            this.Controls.Add(this.treeViewBuildingTree);
            this.Name = "LogsCheckTreeView";
            this.Size = new System.Drawing.Size(133, 85);
            this.Load += new System.EventHandler(this.LogsCheckTreeView_Load);
            this.contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private CheckTreeView treeView;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.ImageList imageListStates;
        private System.ComponentModel.BackgroundWorker backgroundWorkerBuildingTree;
        private System.Windows.Forms.TreeView treeViewBuildingTree;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem checkSelectedToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem uncheckSelectedToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem checkAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem uncheckAllToolStripMenuItem;
        private System.Windows.Forms.Label lblEmptyList;
    }
}
