/*
 * Shows a tree of Guid-tagged nodes with a three-state check image on each node, and lets the user
 * or caller check, uncheck, expand and collapse them. Each node's StateImageIndex is its check
 * state: leaves hold the real choice, and a parent's state is derived from its children as
 * checked, unchecked or mixed. AddTreeData builds the tree, SelectedIds reads or applies the
 * checked set, and mouse clicks and the context menu change it. CanCheck is consulted before a
 * node is checked, and Dirty is raised after user changes. AddTreeData does not recompute
 * ancestors, so RefreshAll or the SelectedIds setter must run after nodes are added.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using LandetroAppFramework.UI.ToolStrips;

namespace CommonUtils
{
    public partial class CheckFoldersTreeView : TreeView
    {
        /// <summary>
        /// These values are positions in imageListStates, so StateImageIndex doubles as the node's
        /// check state; the order must match the images drawn into that list.
        /// </summary>
        const int INDEX_UNCHECKED = 0;
        const int INDEX_CHECKED = 1;
        const int INDEX_MIDDLE = 2;

        public event EventHandler Dirty;

        /// <summary>
        /// Raised after every user-driven change (check all, uncheck all, state-image click), but
        /// not by AddTreeData or the SelectedIds setter.
        /// </summary>
        void OnDirty()
        {
            if (Dirty == null)
                return;

            Dirty(this, EventArgs.Empty);
        }

        public CheckFoldersTreeView()
        {
            InitializeComponent();
            // Replaces the designer images in imageListStates with drawn ones, one per state index
            // in the same order as the constants.
            CheckStateImages.Draw(imageListStates, ButtonState.Normal, ButtonState.Checked, ButtonState.Checked | ButtonState.Inactive);

            ShowNodeToolTips = true;

            contextMenuStrip.Opening += new CancelEventHandler(contextMenuStrip_Opening);
            contextMenuStrip.Renderer = new ContextMenuStripRenderer();

            SetContextStrip(contextMenuStrip);

            menuCollapseAll.Click += new EventHandler(menuCollapseAll_Click);
            menuExpandAll.Click += new EventHandler(menuExpandAll_Click);
            menuCheckAll.Click += new EventHandler(menuCheckAll_Click);
            menuUncheckAll.Click += new EventHandler(menuUncheckAll_Click);

            NodeMouseClick += new TreeNodeMouseClickEventHandler(CheckFoldersTreeView_NodeMouseClick);
            
        }

        public void SetContextStrip(ContextMenuStrip cms)
        {
            ContextMenuStrip = cms;
        }

        void menuExpandAll_Click(object sender, EventArgs e)
        {
            ExpandAll();
        }

        void menuCollapseAll_Click(object sender, EventArgs e)
        {
            CollapseAll();
        }

        /// <summary>
        /// Only leaves are offered to CanCheck and checked directly; parents are then derived by
        /// UpdateNodesStateImageIndex from the collected ids.
        /// </summary>
        void menuCheckAll_Click(object sender, EventArgs e)
        {
            Action<TreeNodeCollection> doIt = null;
            // After the first refusal, later CanCheck calls get ShowMessage false, so a handler
            // can report a refusal once rather than once per leaf.
            bool ask = true;
            Dictionary<Guid, object> selectedHash = new Dictionary<Guid, object>();

            doIt = (nodes) =>
                   {
                       foreach (TreeNode node in nodes)
                       {
                           // Children are visited before the test below, so recursion reaches
                           // every leaf at any depth.
                           doIt(node.Nodes);

                           if (node.Nodes.Count != 0)
                               continue;

                           CanCheckEventArgs args = new CanCheckEventArgs() { Node = node, ShowMessage = ask };
                           OnCanCheck(args);

                           // A refused leaf is not added to selectedHash, so the recompute below
                           // leaves it unchecked even if it was checked before.
                           if (args.Cancel == true)
                           {
                               ask = false;
                               continue;
                           }
                           
                           node.StateImageIndex = INDEX_CHECKED;

                           CheckFoldersTreeData nodeTag = node.Tag as CheckFoldersTreeData;
                           selectedHash[nodeTag.Id] = null;
                       }
                   };

            doIt(Nodes);
            UpdateNodesStateImageIndex(Nodes, selectedHash);
            OnDirty();
        }

        /// <summary>
        /// Clears every node at every depth, parents included, without asking CanCheck.
        /// </summary>
        void menuUncheckAll_Click(object sender, EventArgs e)
        {
            Action<TreeNodeCollection> doIt = null;

            doIt = (nodes) =>
                   {
                       foreach (TreeNode node in nodes)
                       {
                           doIt(node.Nodes);

                           node.StateImageIndex = INDEX_UNCHECKED;
                       }
                   };

            doIt(Nodes);
            OnDirty();
        }

        void contextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            // All four items are disabled when the tree has no root nodes.
            menuCheckAll.Enabled = Nodes.Count > 0;
            menuUncheckAll.Enabled = Nodes.Count > 0;
            menuExpandAll.Enabled = Nodes.Count > 0;
            menuCollapseAll.Enabled = Nodes.Count > 0;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Guid[] SelectedIds
        {
            // Walks the tree parent-first and returns every node in the checked state, so a parent
            // whose children are all checked contributes its own id along with theirs; mixed
            // parents are left out.
            get
            {
                List<Guid> ids = new List<Guid>();

                Action<TreeNodeCollection> readNodes = null;

                readNodes = (nodes) =>
                            {
                                foreach (TreeNode node in nodes)
                                {
                                    if (node.StateImageIndex == INDEX_CHECKED)
                                    {
                                        CheckFoldersTreeData tag = node.Tag as CheckFoldersTreeData;
                                        ids.Add(tag.Id);
                                    }
                                    
                                    readNodes(node.Nodes);
                                }
                            };

                readNodes(Nodes);

                return ids.ToArray();
            }
            // Only leaves consult the given ids; a parent's id in the array has no effect, since
            // its state is derived from its children. A null array unchecks every node.
            set
            {
                Dictionary<Guid, object> selectedHash = new Dictionary<Guid, object>();
                if (value != null)
                    foreach (Guid id in value)
                        selectedHash[id] = null;

                UpdateNodesStateImageIndex(Nodes, selectedHash);
            }
        }

        /// <summary>
        /// Works bottom-up: children are set before their parent is derived from them. Example: a
        /// parent whose two leaves are checked and unchecked gets INDEX_MIDDLE; with both checked
        /// it gets INDEX_CHECKED.
        /// </summary>
        void UpdateNodesStateImageIndex(TreeNodeCollection nodes, Dictionary<Guid, object> selectedHash)
        {
            foreach (TreeNode node in nodes)
            {
                UpdateNodesStateImageIndex(node.Nodes, selectedHash);

                CheckFoldersTreeData nodeTag = node.Tag as CheckFoldersTreeData;
                Guid nodeId = Guid.Empty;

                // A node without tag data is looked up under Guid.Empty.
                if (nodeTag != null)
                    nodeId = nodeTag.Id;

                if (node.Nodes.Count == 0)
                {
                    if (selectedHash.ContainsKey(nodeId))
                        node.StateImageIndex = INDEX_CHECKED;
                    else
                        node.StateImageIndex = INDEX_UNCHECKED;
                }
                else
                {
                    bool allChecked = true;
                    bool allUnchecked = true;

                    foreach (TreeNode child in node.Nodes)
                    {
                        allChecked &= (child.StateImageIndex == INDEX_CHECKED);
                        allUnchecked &= (child.StateImageIndex == INDEX_UNCHECKED);
                    }

                    if (allChecked)
                        node.StateImageIndex = INDEX_CHECKED;

                    if (allUnchecked)
                        node.StateImageIndex = INDEX_UNCHECKED;

                    if (!allChecked && !allUnchecked)
                        node.StateImageIndex = INDEX_MIDDLE;
                }
            }
        }

        /// <summary>
        /// A root node is added when parentId is Guid.Empty; otherwise the parent must already be
        /// in the tree. An existing node with the same id is updated in place and stays under its
        /// current parent.
        /// </summary>
        public TreeNode AddTreeData(Guid parentId, Guid id, string name, string description = null)
        {
            Func<Guid, TreeNodeCollection, TreeNode> findParentNode = null;

            // Depth-first search returning the first node whose tag id matches; nodes without tag
            // data are skipped along with their whole subtree.
            findParentNode = (pId, col) =>
            {
                foreach (TreeNode node in col)
                {
                    CheckFoldersTreeData tag = node.Tag as CheckFoldersTreeData;

                    if (tag != null)
                    {
                        if (tag.Id == pId)
                        {
                            return node;
                        }
                        else
                        {
                            TreeNode childNode = findParentNode(pId, node.Nodes);
                            if (childNode != null)
                                return childNode;
                        }
                    }
                }
                return null;
            };

            try
            {
                // The click handler is detached while the tree changes and reattached in the
                // finally block, which runs on every return and on exceptions.
                NodeMouseClick -= CheckFoldersTreeView_NodeMouseClick;

                TreeNode parentNode = null;

                if (parentId == Guid.Empty)
                {
                    // Root additions do not search for an existing id, so adding the same root id
                    // twice yields two nodes.
                    TreeNode newNode = CreateTreeNode(new CheckFoldersTreeData { ParentId = Guid.Empty, Name = name, Id = id, Description = description });
                    Nodes.Add(newNode);
                    newNode.StateImageIndex = INDEX_UNCHECKED;
                    return newNode;
                }

                CheckFoldersTreeData data = new CheckFoldersTreeData { ParentId = parentId, Name = name, Id = id, Description = description };

                parentNode = findParentNode(parentId, Nodes);

                TreeNode node = findParentNode(id, Nodes);

                if (node != null)
                {
                    node.Text = name;
                    node.ToolTipText = description;
                    node.Tag = data;
                }
                else
                {
                    node = CreateTreeNode(data);

                    parentNode.Nodes.Add(node);
                }

                // Any added or updated node starts unchecked, and its ancestors keep their
                // previous state until recomputed.
                node.StateImageIndex = INDEX_UNCHECKED;

                return node;
            }
            finally
            {
                NodeMouseClick += CheckFoldersTreeView_NodeMouseClick;
            }
        }

        static TreeNode CreateTreeNode(CheckFoldersTreeData data)
        {
            return new TreeNode { Tag = data, Text = data.Name, ToolTipText = data.Description };
        }

        public class CheckFoldersTreeData
        {
            public CheckFoldersTreeData()
            {
                Children = new List<CheckFoldersTreeData>();
            }

            public Guid Id
            {
                get;
                set;
            }

            public string Name
            {
                get;
                set;
            }

            public string Description
            {
                get;
                set;
            }

            /// <summary>
            /// Never null after construction, because the constructor creates the list and the
            /// setter is private.
            /// </summary>
            public List<CheckFoldersTreeData> Children
            {
                get;
                private set;
            }

            public Guid ParentId
            {
                get;
                set;
            }
        }

        public event EventHandler<CanCheckEventArgs> CanCheck;
        /// <summary>
        /// Handlers veto a check by setting Cancel; ShowMessage tells them whether to inform the
        /// user.
        /// </summary>
        public void OnCanCheck(CanCheckEventArgs e)
        {
            if (CanCheck == null)
                return;

            CanCheck(this, e);
        }

        void CheckFoldersTreeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;

            TreeViewHitTestInfo rez = HitTest(e.X, e.Y);
            // Only left clicks on the check image change state; clicks on the text or icon are
            // ignored.
            if (rez.Location != TreeViewHitTestLocations.StateImage)
                return;

            try
            {
                // Unchecking is never vetoed, while both unchecked and mixed nodes go to checked
                // after CanCheck agrees. Only the clicked node is offered to CanCheck, not its
                // descendants.
                if (e.Node.StateImageIndex == INDEX_CHECKED)
                {
                    e.Node.StateImageIndex = INDEX_UNCHECKED;
                }
                else
                {
                    CanCheckEventArgs args = new CanCheckEventArgs() { Node = e.Node, ShowMessage = true };
                    OnCanCheck(args);

                    if (args.Cancel == true)
                        return;

                    e.Node.StateImageIndex = INDEX_CHECKED;
                }

                // Ancestors are recomputed from the clicked node's new state, then the same state
                // is copied to every descendant.
                if (e.Node.Parent != null)
                    RefreshCheckState(e.Node.Parent);

                if (e.Node.StateImageIndex == INDEX_CHECKED)
                    CheckSubNodes(e.Node, true);
                else
                    CheckSubNodes(e.Node, false);
            }
            finally
            {
                // Runs even when CanCheck cancels and the method returns early, so Dirty fires for
                // every state-image click.
                OnDirty();
            }
        }

        /// <summary>
        /// Recomputes the node from its direct children and then repeats for each ancestor up to
        /// the root. A node with no children ends unchecked, because both flags stay true and the
        /// unchecked assignment comes last.
        /// </summary>
        public void RefreshCheckState(TreeNode node)
        {
            bool allChecked = true;
            bool allUncheckeded = true;
            foreach (TreeNode child in node.Nodes)
            {
                allChecked &= child.StateImageIndex == INDEX_CHECKED;
                allUncheckeded &= child.StateImageIndex == INDEX_UNCHECKED;
            }

            if (allChecked)
                node.StateImageIndex = INDEX_CHECKED;

            if (allUncheckeded)
                node.StateImageIndex = INDEX_UNCHECKED;

            if (!allChecked && !allUncheckeded)
                node.StateImageIndex = INDEX_MIDDLE;

            if (node.Parent != null)
                RefreshCheckState(node.Parent);
        }

        /// <summary>
        /// Sets every descendant at any depth but not the given node itself.
        /// </summary>
        public void CheckSubNodes(TreeNode node, bool newValue)
        {
            foreach (TreeNode child in node.Nodes)
            {
                child.StateImageIndex = newValue ? INDEX_CHECKED : INDEX_UNCHECKED;
                CheckSubNodes(child, newValue);
            }
        }

        public void RefreshAll()
        {
            foreach (TreeNode node in Nodes)
                RefreshAll(node);
        }

        /// <summary>
        /// Top-down, but each RefreshCheckState call also walks up to the root, so ancestors are
        /// recomputed again after their deeper nodes and end consistent. Leaves keep their stored
        /// state.
        /// </summary>
        void RefreshAll(TreeNode node)
        {
            if (node.Nodes.Count != 0)
                RefreshCheckState(node);

            foreach (TreeNode child in node.Nodes)
                RefreshAll(child);
        }

        public Guid GetId(TreeNode node)
        {
            CheckFoldersTreeData tag = node.Tag as CheckFoldersTreeData;
            return tag.Id;
        }
    }

    /// <summary>
    /// Node and ShowMessage have internal setters, so handlers outside this assembly can read them
    /// but only change Cancel.
    /// </summary>
    public class CanCheckEventArgs : CancelEventArgs
    {
        public TreeNode Node
        {
            get;
            internal set;
        }

        public bool ShowMessage
        {
            get;
            internal set;
        }
    }
}
