using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CommonUtils;
using CommonUtils.VirtualListDoubleBuffered;
using Xunit;

namespace Tests.CommonUtils
{
    /// <summary>003's controls on a form, used through the mouse and keys, read back as their hosts read them.</summary>
    public class ControlsTests
    {
        static TreeNode Node(TreeNodeCollection nodes, string text)
        {
            return nodes.Cast<TreeNode>().Single(n => n.Text == text);
        }

        [Fact]
        public void LogsTreeListsTheCataloguedLogsAndReturnsThoseTheUserChecks()
        {
            Ui.Run(() =>
            {
                bool loaded = false;
                LogsCheckTreeView logs = new LogsCheckTreeView { ShowVirtualLogs = true };
                logs.AfterLoading += (s, e) => loaded = true;
                Ui.Show(logs);
                Ui.WaitFor(() => loaded);
                TreeView tree = Ui.Find<TreeView>(logs, "treeView");
                TreeNode windows = Node(tree.Nodes, "Windows Logs");
                Assert.Contains("Security", windows.Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Contains("Hardware Events", Node(tree.Nodes, "Applications and Services Logs").Nodes.Cast<TreeNode>().Select(n => n.Text));

                Ui.ClickCheck(tree, Node(windows.Nodes, "Security"));
                Assert.Equal(new[] { "Security" }, logs.CheckedLogs);
                Assert.Equal(2, windows.StateImageIndex);
                Ui.ClickCheck(tree, windows);
                Assert.Equal(windows.Nodes.Cast<TreeNode>().Select(n => ((renrorel.DbStructure.LogTableInfo)n.Tag).LogName), logs.CheckedLogs);
                Assert.Equal(windows.Nodes.Count, logs.CheckedLogsIds.Distinct().Count());
                Ui.ClickCheck(tree, Node(windows.Nodes, "Application"));
                Assert.DoesNotContain("Application", logs.CheckedLogs);
                Assert.False(logs.VirtualNodeState);
                Ui.ClickCheck(tree, Node(tree.Nodes, "Virtual logs"));
                Assert.True(logs.VirtualNodeState);
                Assert.DoesNotContain(Guid.Empty, logs.CheckedLogsIds);

                // a host that keeps the checked logs by name sets them back; logs it skips are left out
                logs.CheckedLogs = new List<string> { "system", "dns server" };
                Assert.Contains("DNS Server", logs.CheckedLogs);
                logs.SkipLogs = new List<Guid> { ((renrorel.DbStructure.LogTableInfo)Node(windows.Nodes, "Application").Tag).Id };
                Assert.DoesNotContain("Application", windows.Nodes.Cast<TreeNode>().Select(n => n.Text));
            });
        }

        [Fact]
        public void FoldersTreeChecksAFolderWithItsSubfoldersAndAsksBeforeChecking()
        {
            Ui.Run(() =>
            {
                CheckFoldersTreeView tree = Ui.Show(new CheckFoldersTreeView());
                Guid reports = Guid.NewGuid(), security = Guid.NewGuid(), logons = Guid.NewGuid(), policy = Guid.NewGuid(), health = Guid.NewGuid();
                tree.AddTreeData(Guid.Empty, reports, "Reports");
                tree.AddTreeData(reports, security, "Security");
                tree.AddTreeData(security, logons, "Logons");
                tree.AddTreeData(security, policy, "Policy changes");
                tree.AddTreeData(reports, health, "System health");
                tree.ExpandAll();
                int dirty = 0;
                tree.Dirty += (s, e) => dirty++;
                tree.SelectedIds = new[] { logons };
                TreeNode securityNode = tree.Nodes[0].Nodes[0];
                Assert.Equal(2, securityNode.StateImageIndex);

                Ui.ClickCheck(tree, securityNode.Nodes[1]);
                Assert.Equal(new[] { security, logons, policy }, tree.SelectedIds);
                Ui.ClickCheck(tree, tree.Nodes[0]);
                Assert.Equal(new[] { reports, security, logons, policy, health }, tree.SelectedIds);
                Ui.ClickCheck(tree, securityNode);
                Assert.Equal(new[] { health }, tree.SelectedIds);

                // the host refuses the check (e.g. no rights on the folder)
                tree.CanCheck += (s, e) => e.Cancel = e.Node.Text == "Logons";
                Ui.ClickCheck(tree, securityNode.Nodes[0]);
                Assert.Equal(new[] { health }, tree.SelectedIds);
                Ui.Field<ToolStripMenuItem>(tree, "menuCheckAll").PerformClick();
                Assert.Equal(new[] { policy, health }, tree.SelectedIds);
                Ui.Field<ToolStripMenuItem>(tree, "menuUncheckAll").PerformClick();
                Assert.Empty(tree.SelectedIds);
                Assert.Equal(6, dirty);
            });
        }

        [Fact]
        public void FoldersTreeKeepsTheCheckedFoldersWhenRefreshed()
        {
            Ui.Run(() =>
            {
                CheckFoldersTreeView tree = Ui.Show(new CheckFoldersTreeView());
                Guid reports = Guid.NewGuid(), security = Guid.NewGuid(), health = Guid.NewGuid();
                tree.AddTreeData(Guid.Empty, reports, "Reports");
                tree.AddTreeData(reports, security, "Security");
                tree.AddTreeData(reports, health, "System health");
                tree.SelectedIds = new[] { security };

                tree.RefreshAll();
                Assert.Equal(new[] { security }, tree.SelectedIds);
                Assert.Equal(2, tree.Nodes[0].StateImageIndex);
                // a folder added again under its id shows its new name
                tree.AddTreeData(reports, health, "Health");
                Assert.Equal("Health", tree.Nodes[0].Nodes[1].Text);
            });
        }

        [Fact]
        public void MultiCheckListTogglesEachColumnOfARow()
        {
            Ui.Run(() =>
            {
                MultiCheckListBox list = new MultiCheckListBox { ColumnsCount = 3 };
                list.Add("Errors");
                list.Add("Warnings");
                Ui.Show(list);
                int changes = 0;
                list.OnChange += () => changes++;
                list.Items[1][true, 2] = CheckState.Indeterminate;

                list.SelectedIndex = 0;
                Ui.Press(list, Keys.Space);
                Ui.Press(list, Keys.Right);
                Ui.Press(list, Keys.Right);
                Ui.Press(list, Keys.Space);
                Rectangle warnings = list.GetItemRectangle(1);
                // the last column's box lies at the right of the row
                Ui.ClickAt(list, warnings.Width - 51 + 35 / 3 + 8, warnings.Top + 8);

                Assert.True(list.Items[0][0]);
                Assert.False(list.Items[0][1]);
                Assert.True(list.Items[0][2]);
                Assert.Equal(CheckState.Unchecked, list.Items[1][true, 2]);
                Assert.Equal(3, changes);

                // a column added after the rows: the new last box toggles and the others keep their checks
                list.ColumnsCount = 4;
                list.Refresh();
                Ui.ClickAt(list, warnings.Width - 51 + 35 / 3 + 8, list.GetItemRectangle(0).Top + 8);
                Assert.True(list.Items[0][3]);
                Assert.True(list.Items[0][2]);
                Assert.Equal(4, changes);
            });
        }

        [Fact]
        public void ActionsComboShowsEachProfileAndGivesTheChosenOnesId()
        {
            Ui.Run(() =>
            {
                ActionsCombo combo = new ActionsCombo { Dock = DockStyle.Top };
                Ui.Show(combo);
                Guid archive = Guid.NewGuid();
                combo.Items.Add(new ActionsCombo.Item("Mail the administrators") { ID = Guid.NewGuid(), SendEmail = true, SendSMS = true });
                combo.Items.Add(new ActionsCombo.Item("Archive the events and run a script with a rather long name") { ID = archive, Archive = true, RunFile = true });
                combo.SelectedIndex = 1;
                combo.DroppedDown = true;
                Application.DoEvents();
                combo.DroppedDown = false;
                combo.Refresh();

                Assert.Equal(2, combo.Items.Count);
                Assert.Equal(archive, combo.Items[combo.SelectedIndex].ID);
                Assert.True(combo.Items[combo.SelectedIndex].RunFile);
            });
        }

        [Fact]
        public void MultipleControlGivesTheValueOfTheEditorItShows()
        {
            Ui.Run(() =>
            {
                MultipleControl value = Ui.Show(new MultipleControl());
                value.SelectedControl = ControlType.EditBox;
                Ui.Find<TextBox>(value, "edValue").Text = "4624";
                Assert.Equal("4624", value.Value);

                value.SelectedControl = ControlType.ComboBox;
                value.Items.Add("Error");
                value.Items.Add("Warning");
                Ui.Find<ComboBox>(value, "cbValue").SelectedIndex = 1;
                Assert.Equal("Warning", value.Value);
                Assert.Equal(1, value.SelectedIndex);

                value.SelectedControl = ControlType.EditComboBox;
                Ui.Find<ComboBox>(value, "cbEditValue").Text = "web%";
                Assert.Equal("web%", value.Value);

                value.SelectedControl = ControlType.DatePicker;
                Ui.Find<DateTimePicker>(value, "dtDate").Value = new DateTime(2024, 2, 29);
                Assert.Equal(new DateTime(2024, 2, 29), DateTime.Parse(value.Value));

                value.SelectedControl = ControlType.DateTimePicker;
                value.Value = new DateTime(2024, 3, 1, 13, 45, 10).ToString();
                Assert.Equal(new DateTime(2024, 3, 1, 13, 45, 10), DateTime.Parse(value.Value));
                Ui.Find<DateTimePicker>(value, "dtDateTimeTime").Value = new DateTime(2024, 3, 1, 8, 0, 0);
                Assert.Equal(new DateTime(2024, 3, 1, 8, 0, 0), DateTime.Parse(value.Value));
            });
        }

        [Fact]
        public void OverlappedControlShowsThePanelChosen()
        {
            Ui.Run(() =>
            {
                OverlappedControl pages = Ui.Show(new OverlappedControl());
                Panel[] panels = { new Panel(), new Panel(), new Panel() };
                foreach (Panel panel in panels)
                    pages.AddNewPanel(panel);
                Assert.Equal(2, pages.PanelIndex);

                pages.PanelIndex = 0;
                Assert.Equal(0, pages.PanelIndex);
                Assert.True(panels[0].Visible);
                Assert.False(panels[2].Visible);
                Assert.Same(panels[0], pages.Controls[0]);
                Assert.Equal(pages.ClientSize, panels[0].Size);
            });
        }

        [Fact]
        public void AutoLabelGrowsWithItsCaptionUpToItsMaximumHeight()
        {
            Ui.Run(() =>
            {
                AutoLabel label = new AutoLabel { Width = 120, MaxHeight = 200 };
                Form form = new Form();
                form.Controls.Add(label);
                form.Show();
                label.Caption = "One line";
                int oneLine = label.Height;
                label.Caption = "A caption long enough to wrap over several lines of a narrow label in a dialog";
                Assert.True(label.Height > 2 * oneLine);
                label.MaxHeight = 2 * oneLine;
                label.Width = 121;
                Assert.Equal(2 * oneLine, label.Height);
            });
        }

        [Fact]
        public void VirtualListShowsTheRowsItsOwnerHandsIt()
        {
            Ui.Run(() =>
            {
                VirtualListDoubleBuffered list = new VirtualListDoubleBuffered { View = View.Details, VirtualMode = true };
                list.Columns.Add("Event", 200);
                list.RetrieveVirtualItem += (s, e) => e.Item = new ListViewItem("event " + e.ItemIndex);
                list.VirtualListSize = 10000;
                Ui.Show(list);
                list.EnsureVisible(9000);
                Assert.Equal("event 9000", list.Items[9000].Text);
                Assert.InRange(list.TopItem.Index, 8900, 9000);
            });
        }

        [Fact]
        public void MessageBoxesCarryTheProductNameOfTheBranding()
        {
            Ui.Run(() =>
            {
                List<string> shown = new List<string>();
                DialogResult answer = DialogResult.None;
                Ui.WithDialogs(() => answer = MsgBox.Show("Delete the report?", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2),
                    Ui.Answer(DialogResult.Yes, shown));
                Assert.Equal(DialogResult.Yes, answer);
                Assert.Equal(new[] { "LANDETRO ESM: Delete the report?" }, shown);
            });
        }
    }
}
