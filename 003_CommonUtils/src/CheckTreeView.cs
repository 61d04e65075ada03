/*
 * A tree whose nodes carry a three-state check shown through the state image list: 0 unchecked,
 * 1 checked, 2 some of the children checked. A click on a node's state image, or Space on the
 * selected node, toggles its Checked. Every change of Checked, from the user or from code, is
 * passed down to all the children and up to the parents, which become checked when all their
 * children are, unchecked when none is, and state 2 (with Checked false) otherwise.
 */
using System.Windows.Forms;

namespace CommonUtils
{
    public class CheckTreeView : TreeView
    {
        const int INDEX_UNCHECKED = 0;
        const int INDEX_CHECKED = 1;
        const int INDEX_MIDDLE = 2;

        /// <summary>
        /// Set while a change is being passed on, so the AfterCheck raised for each child or
        /// parent reaches the handlers without being passed on again.
        /// </summary>
        private bool updating = false;

        protected override void OnAfterCheck(TreeViewEventArgs e)
        {
            if (!updating)
            {
                updating = true;
                try
                {
                    e.Node.StateImageIndex = e.Node.Checked ? INDEX_CHECKED : INDEX_UNCHECKED;
                    CheckChildren(e.Node, e.Node.Checked);
                    UpdateParents(e.Node.Parent);
                }
                finally
                {
                    updating = false;
                }
            }

            base.OnAfterCheck(e);
        }

        protected override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
        {
            if (e.Button == MouseButtons.Left && HitTest(e.X, e.Y).Location == TreeViewHitTestLocations.StateImage)
                e.Node.Checked = !e.Node.Checked;

            base.OnNodeMouseClick(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space && SelectedNode != null)
            {
                SelectedNode.Checked = !SelectedNode.Checked;
                e.Handled = true;
            }

            base.OnKeyDown(e);
        }

        private void CheckChildren(TreeNode node, bool check)
        {
            foreach (TreeNode child in node.Nodes)
            {
                child.StateImageIndex = check ? INDEX_CHECKED : INDEX_UNCHECKED;
                if (child.Checked != check)
                    child.Checked = check;
                CheckChildren(child, check);
            }
        }

        private void UpdateParents(TreeNode node)
        {
            for (; node != null; node = node.Parent)
            {
                bool allChecked = true;
                bool allUnchecked = true;
                foreach (TreeNode child in node.Nodes)
                {
                    allChecked &= child.StateImageIndex == INDEX_CHECKED;
                    allUnchecked &= child.StateImageIndex == INDEX_UNCHECKED;
                }

                if (node.Checked != allChecked)
                    node.Checked = allChecked;
                node.StateImageIndex = allChecked ? INDEX_CHECKED : (allUnchecked ? INDEX_UNCHECKED : INDEX_MIDDLE);
            }
        }
    }
}
