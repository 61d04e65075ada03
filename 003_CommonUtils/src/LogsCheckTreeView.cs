/*
 * Shows the log sources returned by renrorel.DbStructure.DbStructureInfo.GetLogsTree as a
 * checkable tree and lets the host read and change which leaf logs are checked. The tree is built
 * on a BackgroundWorker under a detached holder node, and only the completed handler swaps it into
 * the visible tree. While building, a disabled placeholder tree stands in for the real one. Every
 * query and setter walks treeView.Nodes recursively and works on leaves only. When ShowVirtualLogs
 * is on, one extra top-level node tagged with a fixed Guid is added and kept out of every walk.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace CommonUtils
{
    public partial class LogsCheckTreeView : UserControl
    {
        /// <summary>
        /// Read by BuildLogsTree on the worker thread, so it must be set before the control loads
        /// or before RefreshTree is called to affect which nodes exist.
        /// </summary>
        private bool showVirtualLogs = false;
        private bool isVirtualLogChecked = false;
        /// <summary>
        /// Fixed id tagged onto the virtual node. It is the only top-level tag that is a Guid
        /// rather than a LogTableInfo, and IsVirtualLogSelected tests for it.
        /// </summary>
        private Guid virtualLogsId = new Guid("EA719865-4729-4c41-87D4-5F27EEE6CCEF");

        /// <summary>
        /// AfterSelect and AfterCheck are re-raised from the inner tree with its own sender and
        /// args, so handlers receive the inner treeView as sender.
        /// </summary>
        public event TreeViewEventHandler AfterSelect;
        public event TreeViewEventHandler AfterCheck;
        /// <summary>
        /// Raised once the tree from a build has been placed, with the worker as sender and null
        /// event args.
        /// </summary>
        public event EventHandler AfterLoading;

        public LogsCheckTreeView()
        {
            InitializeComponent();
            CheckStateImages.Draw(imageListStates, ButtonState.Normal, ButtonState.Checked, ButtonState.Checked | ButtonState.Inactive);
            // Swaps in the custom renderer for the check and uncheck menu, after
            // InitializeComponent has created contextMenuStrip.
            contextMenuStrip.Renderer = new LandetroAppFramework.UI.ToolStrips.ContextMenuStripRenderer(); 
        }

        /// <summary>
        /// Gets or sets the state of the Virtual Log check box
        /// </summary>
        public bool IsVirtualLogChecked
        {
            get { return this.isVirtualLogChecked; }
            set { this.isVirtualLogChecked = value; }
        }

        /// <summary>
        /// Gets or sets if virtual log are to be displayed - used in Report Generation
        /// </summary>
        public bool ShowVirtualLogs
        {
            get { return this.showVirtualLogs; }
            set { this.showVirtualLogs = value; }
        }

        /// <summary>
        /// Gets the state of the virtual log node
        /// </summary>
        public bool VirtualNodeState
        {
            get
            {
                // False while virtual logs are hidden or before the virtual node exists, for
                // example before the first build completes.
                return GetStateVirtualLogsNode();
            }
        }

        /// <summary>
        /// Gets or sets the displayed log in a specified format - checked logs
        /// </summary>
        public List<string> CheckedLogs
        {
            get 
            {
                List<string> result = new List<string>();
                // Reads the nodes currently in the tree. Until AfterLoading fires the list is
                // empty, and nested leaves are reached only through checked or state-2 parents.
                GetCheckedLogs(this.treeView.Nodes, ref result);                
                return result;
            }
            set 
            {
                // Only adds checks to matching unchecked leaves and never unchecks anything, so an
                // empty list changes nothing. Set it after AfterLoading, because before then there
                // are no nodes to match.
                SetCheckedLogs(this.treeView.Nodes, value);  
            }
        }

        /// <summary>
        /// Gets or sets the checked logs id's - option for report Generation
        /// </summary>
        public List<Guid> CheckedLogsIds
        {
            get
            {
                List<Guid> result = new List<Guid>();
                GetCheckedLogsIds(this.treeView.Nodes, ref result);
                return result;
            }
            set
            {
                // Matches by LogTableInfo.Id instead of LogName. The same rules apply: only leaves
                // are checked, nothing is cleared, and it needs a loaded tree.
                SetCheckedLogsIds(this.treeView.Nodes, value);
            }
        }

        /// <summary>
        /// Sets the skip logs to be removed from the logs tree - option for report Generation
        /// </summary>
        public List<Guid> SkipLogs
        {
            set
            {                
                // Removes matching unchecked leaves from the loaded tree. A later RefreshTree
                // rebuilds the full set, so the skip list has to be applied again.
                SetSkipLogs(this.treeView.Nodes, value);
            }
        }

        /// <summary>
        /// Gets or sets the option to show/hide treeView's context menu
        /// </summary>
        public bool ShowContextMenu
        {
            get
            {
                // Reports whether the menu is attached. Detaching it through the setter also stops
                // contextMenuStrip_Opening from running.
                return treeView.ContextMenuStrip == null ? false : true;
            }
            set
            {
                treeView.ContextMenuStrip = value ? this.contextMenuStrip : null;
            }
        }

        #region Events

        private void LogsCheckTreeView_Load(object sender, EventArgs e)
        {
            // Skips building at design time, so the designer never calls GetLogsTree.
            if (DesignMode)
                return;

            StartBuildingLogsTree();
        }

        #endregion

        #region General Purpose Functions

        /// <summary>
        /// Creates a node under parentNode, or at the root when parentNode is null. It uses one
        /// image for both normal and selected states and starts the node on state image 0.
        /// </summary>
        private TreeNode AddTreeNode(TreeNode parentNode, string text, object tag, int imageIndex)
        {
            TreeNode node;

            if (parentNode == null)
                node = this.treeView.Nodes.Add(text);
            else
                node = parentNode.Nodes.Add(text);

            node.Tag = tag;
            node.ImageIndex = imageIndex;
            node.SelectedImageIndex = imageIndex;
            node.StateImageIndex = 0; //unchecked
           
            // The new child takes its parent's Checked value, and a root node is unchecked.
            // Checked is written only when it differs, so a node that already matches is left
            // untouched.
            if (node.Checked != (parentNode != null && parentNode.Checked))
                node.Checked = parentNode != null && parentNode.Checked;

            return node;
        }

        private void BuildLogsTree(string name, TreeNode parent, renrorel.DbStructure.LogTableInfo tableInfo)
        {
            // A non-empty DisplayString replaces the dictionary key as node text. A child keyed
            // "X" with DisplayString "Y" shows "Y", and with an empty DisplayString it shows "X".
            if (!String.IsNullOrEmpty(tableInfo.DisplayString))
                name = tableInfo.DisplayString;

            TreeNode node = AddTreeNode(parent, name, tableInfo, 0);

            foreach (string childName in tableInfo.Children.Keys)
            {
                renrorel.DbStructure.LogTableInfo logTableInfo = tableInfo.Children[childName];
                BuildLogsTree(childName, node, logTableInfo);
            }
        }

        private TreeNode[] BuildLogsTree()
        {
            // Detached holder node. Children are built under it on the worker thread, and only the
            // completed handler adds them to a control.
            TreeNode treeNode = new TreeNode();
            renrorel.DbStructure.LogTableInfo logsTree = renrorel.DbStructure.DbStructureInfo.GetLogsTree();
            foreach (string childName in logsTree.Children.Keys)
            {
                renrorel.DbStructure.LogTableInfo logTableInfo = logsTree.Children[childName];
                BuildLogsTree(childName, treeNode, logTableInfo);
            }

            TreeNode virtualNode = null;
            // The virtual node is the last top-level entry and has no LogTableInfo tag, which is
            // why every walk must exclude it.
            if (showVirtualLogs)
            {
                virtualNode = new TreeNode(Properties.Resources.esmVirtualLogs);
                virtualNode.Tag = virtualLogsId;
                virtualNode.SelectedImageIndex = 0;
                virtualNode.StateImageIndex = 0;
                treeNode.Nodes.Add(virtualNode);
            }      

            // The holder's children are copied into an array so RunWorkerCompleted can add them as
            // a batch through e.Result.
            TreeNode[] nodes = new TreeNode[treeNode.Nodes.Count];
            treeNode.Nodes.CopyTo(nodes, 0);

            return nodes;
        }

        private void StartBuildingLogsTree()
        {
            // RunWorkerAsync throws while the worker is busy, so a refresh requested during a
            // build is ignored rather than queued.
            if (!this.backgroundWorkerBuildingTree.IsBusy)
            {
                DisableItems(true);
                this.backgroundWorkerBuildingTree.RunWorkerAsync();
            }
        }     

        /// <summary>
        /// Gets the checked logs 
        /// </summary>
        /// <param name="treeNodeCollection">Logs Tree's TreeNode collection</param>
        /// <param name="result">Result collection</param>
        private void GetCheckedLogs(TreeNodeCollection treeNodeCollection, ref List<string> result)
        {
            for (int i = 0; i < treeNodeCollection.Count; i++)
            {
                TreeNode node = treeNodeCollection[i];

                // Equivalent to "not the virtual node while virtual logs are shown". With
                // ShowVirtualLogs false every node passes, because no virtual node was added.
                if ((showVirtualLogs && !IsVirtualLogSelected(node)) || !showVirtualLogs)
                {
                    // A checked leaf contributes its LogName. Otherwise the walk descends only
                    // into checked nodes or nodes on state image 2, so everything under other
                    // unchecked parents is skipped.
                    if (node.Checked && node.Nodes.Count == 0)
                        result.Add((node.Tag as renrorel.DbStructure.LogTableInfo).LogName);
                    else if (node.Checked || node.StateImageIndex == 2)
                        GetCheckedLogs(node.Nodes, ref result);
                }
            }            
        }

        /// <summary>
        /// Sets  treeView nodes checked property - search on pass in collection
        /// </summary>
        /// <param name="treeNodeCollection">Log Tree's TreeNode collection</param>
        /// <param name="items">Logs to be set checked</param>
        private void SetCheckedLogs(TreeNodeCollection treeNodeCollection, List<string> items)
        {
            if(items.Count > 0)
            {
                for (int i = 0; i < treeNodeCollection.Count; i++)
                {
                    TreeNode node = treeNodeCollection[i];
                    if ((showVirtualLogs && !IsVirtualLogSelected(node)) || !showVirtualLogs)
                    {
                        // A leaf is checked when its name matches an item case-insensitively, so
                        // "application" matches LogName "Application". Any other node is recursed
                        // into, and recursing into a leaf's empty Nodes does nothing.
                        if (node.Nodes.Count == 0 && !node.Checked && FindLog((node.Tag as renrorel.DbStructure.LogTableInfo).LogName, items))
                            node.Checked = true;
                        else
                            SetCheckedLogs(node.Nodes, items);
                    }
                }
            }
        }

        private bool IsVirtualLogSelected(TreeNode treeNode)
        {
            // Returns true only for a Guid tag equal to virtualLogsId. LogTableInfo tags, null
            // tags and any exception all yield false.
            bool isVirtualLog = true;

            try
            {
                if (treeNode.Tag is Guid)
                {
                    Guid guid = (Guid)treeNode.Tag;
                    if (guid != this.virtualLogsId)
                        isVirtualLog = false;
                }
                else
                    isVirtualLog = false;
            }
            catch (Exception)
            {
                isVirtualLog = false;
            }

            return isVirtualLog;
        }

        /// <summary>
        /// Verifies if a LogName is present in received collection of Logs
        /// </summary>
        /// <param name="logName">log name</param>
        /// <param name="items">collection of logs</param>
        private bool FindLog(string logName, List<string> items)
        {
            // Linear, case-insensitive scan of the whole list for each leaf, so cost grows with
            // tree size times list size.
            for (int i = 0; i < items.Count; i++)
                if (String.Compare(logName, items[i], true) == 0)
                    return true;

            return false;
        }

        /// <summary>
        /// Get checked logs id's
        /// </summary>
        /// <param name="treeNodeCollection">Logs Tree collection</param>
        /// <param name="result">collection of checked nodes</param>
        private void GetCheckedLogsIds(TreeNodeCollection treeNodeCollection, ref List<Guid> result)
        {
            for (int i = 0; i < treeNodeCollection.Count; i++)
            {
                TreeNode node = treeNodeCollection[i];

                // Same walk as GetCheckedLogs but collects LogTableInfo.Id, so the virtual node's
                // Guid never appears in the result.
                if ((showVirtualLogs && !IsVirtualLogSelected(node)) || !showVirtualLogs)
                {
                    if (node.Checked && node.Nodes.Count == 0)
                    {
                        result.Add((node.Tag as renrorel.DbStructure.LogTableInfo).Id);
                    }
                    else if (node.Checked || node.StateImageIndex == 2)
                        GetCheckedLogsIds(node.Nodes, ref result);
                }
            }
        }

        /// <summary>
        /// Set treeView nodes checked property - search on passed in collection
        /// </summary>
        /// <param name="treeNodeCollection">Log Tree's TreeNode collection</param>
        /// <param name="items">Logs to be set checked</param>
        private void SetCheckedLogsIds(TreeNodeCollection treeNodeCollection, List<Guid> items)
        {
            if (items.Count > 0)
            {
                for (int i = 0; i < treeNodeCollection.Count; i++)
                {
                    TreeNode node = treeNodeCollection[i];
                    if ((showVirtualLogs && !IsVirtualLogSelected(node)) || !showVirtualLogs)
                    {
                        if (node.Nodes.Count == 0 && !node.Checked && FindLogId((node.Tag as renrorel.DbStructure.LogTableInfo).Id, items))
                            node.Checked = true;
                        else
                            SetCheckedLogsIds(node.Nodes, items);
                    }
                }
            }
        }

        /// <summary>
        /// Set nodes to be skipped
        /// </summary>
        /// <param name="treeNodeCollection">Log Tree's TreeNode collection</param>
        /// <param name="items">Logs to be removed</param>
        private void SetSkipLogs(TreeNodeCollection treeNodeCollection, List<Guid> items)
        {
            if (items.Count > 0)
            {
                for (int i = 0; i < treeNodeCollection.Count; i++)
                {
                    TreeNode node = treeNodeCollection[i];
                    if ((showVirtualLogs && !IsVirtualLogSelected(node)) || !showVirtualLogs)
                    {
                        // Only unchecked leaves with a listed Id are removed. A checked leaf stays
                        // even if listed, and a parent left without children stays as an empty
                        // node.
                        if (node.Nodes.Count == 0 && !node.Checked && FindLogId((node.Tag as renrorel.DbStructure.LogTableInfo).Id, items))
                        {
                            node.Remove();
                            // Remove shifts later siblings down one index. If the node at index 2
                            // is removed, the former index 3 moves to 2, and the decrement makes
                            // the loop test it.
                            i--;
                        }
                        else
                            SetSkipLogs(node.Nodes, items);
                    }
                }
            }
        }

        /// <summary>
        /// Verifies if a LogId is present in received collection of Logs
        /// </summary>
        /// <param name="guid">log id</param>
        /// <param name="items">collection of logs</param>
        private bool FindLogId(Guid guid, List<Guid> items)
        {
            for (int i = 0; i < items.Count; i++)
                if (guid == items[i])
                    return true;

            return false;
        }

        private bool GetStateVirtualLogsNode()
        {
            bool result = false;

            // Only top-level nodes are searched, matching where BuildLogsTree places the virtual
            // node.
            if (showVirtualLogs)
            {
                foreach (TreeNode node in this.treeView.Nodes)
                {
                    if (IsVirtualLogSelected(node))
                    {
                        result = node.Checked;
                        break;
                    }
                }
            }

            return result;
        }

        public void SetStateVirtualLogsNode(bool state)
        {
            if (showVirtualLogs)
            {
                // Updates both isVirtualLogChecked and the node. With ShowVirtualLogs off, or
                // before the tree is loaded, neither the field nor a node changes.
                foreach (TreeNode node in treeView.Nodes)
                {
                    if (IsVirtualLogSelected(node))
                    {
                        this.isVirtualLogChecked = state;
                        node.StateImageIndex = state ? 1 : 0;
                        node.Checked = state;
                    }
                }
            }
        }
        #endregion

        #region User Interface Changes Functions

        private void DisableItems(bool disable)
        {
            bool enable = !disable;
            // Shows either the real tree or the placeholder tree, never both. The placeholder
            // holds a single "Building logs tree..." node.
            this.treeView.Visible = enable;
            this.treeViewBuildingTree.Visible = disable;
        }

        /// <summary>
        /// Check or uncheck all
        /// </summary>
        /// <param name="check">true-check/false-uncheck</param>
        private void CheckAll(bool check)
        {
            // Only top-level nodes are written here, and a node already in the target state is
            // left alone.
            for (int i = 0; i < treeView.Nodes.Count; i++)
                if (treeView.Nodes[i].Checked != check)
                    treeView.Nodes[i].Checked = check;
        }

        /// <summary>
        /// Check or uncheck selected node
        /// </summary>
        /// <param name="check">true-check/false-uncheck</param>
        private void CheckSelected(bool check)
        {
            // Acts on SelectedNode, which a right-click sets through treeView_MouseDown before the
            // menu opens. With no selection it does nothing.
            if (this.treeView.SelectedNode != null && this.treeView.SelectedNode.Checked != check)
                this.treeView.SelectedNode.Checked = check;
        }

        #endregion

        #region Public Procedures Within Library

        public void RefreshTree()
        {
            StartBuildingLogsTree();
        }

        #endregion        

        #region Background Workers

        private void backgroundWorkerBuildingTree_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs off the UI thread. It touches no control, only the detached holder and the
            // ShowVirtualLogs field.
            e.Result = BuildLogsTree();
        }

        private void backgroundWorkerBuildingTree_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            TreeNode[] nodes = e.Error == null ? e.Result as TreeNode[] : new TreeNode[0];

            // Clearing first makes each completed build replace the previous content instead of
            // appending to it.
            this.treeView.Nodes.Clear();
            this.treeView.Nodes.AddRange(nodes);

            // The empty-list label shows when the source returned no logs and ShowVirtualLogs is
            // off.
            this.lblEmptyList.Visible = (this.treeView.Nodes.Count == 0);
            DisableItems(false);

            if (AfterLoading != null)
                AfterLoading(sender, null);
        }

        #endregion

        #region Text Nodes Events

        private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (AfterSelect != null)
                AfterSelect(sender, e);
        }

        private void treeView_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (AfterCheck != null)
                AfterCheck(sender, e);
        }

        #endregion

        #region Context Menu

        private void treeView_MouseDown(object sender, MouseEventArgs e)
        {
            // Selecting the node under a right-click makes the "selected" menu items act on the
            // node the user clicked.
            if (e.Button == MouseButtons.Right)
            {
                TreeViewHitTestInfo info = this.treeView.HitTest(e.X, e.Y);
                if (info.Node != null)
                    this.treeView.SelectedNode = info.Node;
            }
        }

        private void checkSelectedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CheckSelected(true);
        }

        private void uncheckSelectedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CheckSelected(false);
        }

        private void checkAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CheckAll(true);
        }

        private void uncheckAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CheckAll(false);
        }

        private void contextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            bool allChecked = true;
            bool allUnchecked = true;

            // Only top-level nodes are counted. With one checked and one unchecked both flags end
            // false, so both "all" items are enabled. On an empty tree both stay true, so both are
            // disabled.
            for (int i = 0; i < this.treeView.Nodes.Count; i++)
                if (this.treeView.Nodes[i].Checked)
                    allUnchecked = false;
                else
                    allChecked = false;

            this.checkAllToolStripMenuItem.Enabled = !allChecked;
            this.uncheckAllToolStripMenuItem.Enabled = !allUnchecked;

            if (this.treeView.SelectedNode != null)
            {
                this.checkSelectedToolStripMenuItem.Enabled = this.treeView.SelectedNode.Checked == false;
                this.uncheckSelectedToolStripMenuItem.Enabled = this.treeView.SelectedNode.Checked;
            }
            else
            {
                this.checkSelectedToolStripMenuItem.Enabled = false;
                this.uncheckSelectedToolStripMenuItem.Enabled = false;
            }
        }

        #endregion
    }
}
