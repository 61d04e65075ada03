using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CommonUtils;
using CommonUtils.Reporter;
using renrorel.FilteringConfig;
using renrorel.SnmpInfo;
using Xunit;

namespace Tests.CommonUtils
{
    /// <summary>
    /// The restrictions editor built up through its buttons, each line filled in the popup that its Add button opens,
    /// and the popup on each kind of events column.
    /// </summary>
    public class QueryRestrictionsTests
    {
        /// <summary>Fills the popup as the user does: the field typed in its find box, an operator picked, a value typed, OK.</summary>
        static Action<Form> Fill(string field, string op, string value)
        {
            return dialog =>
            {
                Assert.IsType<QueryRestrictionsPopup>(dialog);
                Ui.Field<ToolStripTextBox>(dialog, "toolStripFieldName").Text = field;
                Ui.Find<ComboBox>(dialog, "cbFieldOperator").SelectedItem = op;
                if (value != null)
                    Ui.Find<TextBox>(dialog, "edValue").Text = value;
                Ui.Find<Button>(dialog, "btnOk").PerformClick();
            };
        }

        static string[] Rows(QueryRestrictionsEditor editor)
        {
            return Ui.Find<ListView>(editor, "lvQuery").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
        }

        static void Select(QueryRestrictionsEditor editor, int row)
        {
            ListView list = Ui.Find<ListView>(editor, "lvQuery");
            list.SelectedIndices.Clear();
            list.Items[row].Selected = true;
        }

        [Fact]
        public void EditorBuildsBracketedConditionsThroughItsButtons()
        {
            Ui.Run(() =>
            {
                QueryRestrictionsEditor editor = Ui.Show(new QueryRestrictionsEditor());
                editor.ConditionsList = new List<FilterLine>();
                ComboBox link = Ui.Find<ComboBox>(editor, "cbOperator");
                Button add = Ui.Find<Button>(editor, "btnAdd");

                Ui.WithDialogs(() => add.PerformClick(), Fill("severity", "EQUAL", "3"));
                link.SelectedItem = "OR";
                Ui.WithDialogs(() => add.PerformClick(), Fill("severity", "EQUAL", "4"));
                link.SelectedItem = "AND";
                Ui.WithDialogs(() => add.PerformClick(), Fill("monitored machine", "LIKE", "web%"));
                Select(editor, 0);
                Ui.Find<Button>(editor, "btnAddLeft").PerformClick();
                Select(editor, 1);
                Ui.Find<Button>(editor, "btnAddRight").PerformClick();

                Assert.Equal(new[] { "(severity EQUAL \"3\" OR", "severity EQUAL \"4\") AND", "monitored machine LIKE \"web%\"" }, Rows(editor));
                FilterLine machine = editor.ConditionsList[2];
                Assert.Equal(FieldOperator.Like, machine.FieldOperator);
                Assert.Equal(FieldType.String, machine.FieldType);
                Assert.Equal("web%", machine.StringValue);
                Assert.Equal(FieldType.Int, editor.ConditionsList[1].FieldType);
                Assert.True(editor.IsChanged);
                Assert.True(editor.IsUIValid(true));
            });
        }

        [Fact]
        public void EditorMovesNegatesCopiesPastesAndDeletesLines()
        {
            Ui.Run(() =>
            {
                QueryRestrictionsEditor editor = Ui.Show(new QueryRestrictionsEditor());
                editor.ConditionsList = new List<FilterLine>
                {
                    new FilterLine(LineLinkOperator.And) { FieldName = "severity", FieldOperator = FieldOperator.Equal, StringValue = "3", OpenedBracketsCount = 1 },
                    new FilterLine(LineLinkOperator.Or) { FieldName = "source", FieldOperator = FieldOperator.Equal, StringValue = "sshd", ClosedBracketsCount = 1 },
                };
                Select(editor, 1);
                Ui.Find<Button>(editor, "btnUp").PerformClick();
                // the conditions trade places, each position keeps its brackets and link
                Assert.Equal(new[] { "(source EQUAL \"sshd\" AND", "severity EQUAL \"3\")" }, Rows(editor));
                Assert.Equal(0, Ui.Find<ListView>(editor, "lvQuery").SelectedIndices[0]);

                Ui.Find<CheckBox>(editor, "checkBoxNot").Checked = true;
                Ui.Find<ComboBox>(editor, "cbOperator").SelectedItem = "OR NOT";
                Assert.Equal("(NOT source EQUAL \"sshd\" OR NOT", Rows(editor)[0]);

                Ui.Field<ToolStripMenuItem>(editor, "copyRestrictionsToolStripMenuItem").PerformClick();
                Ui.Field<ToolStripMenuItem>(editor, "pasteRestrictionsToolStripMenuItem").PerformClick();
                Assert.Equal(3, editor.ConditionsList.Count);
                Assert.NotSame(editor.ConditionsList[0], editor.ConditionsList[2]);
                Assert.Equal("(NOT source EQUAL \"sshd\"", Rows(editor)[2]);
                // three opening brackets and one closing one
                List<string> messages = new List<string>();
                bool valid = true;
                Ui.WithDialogs(() => valid = editor.IsUIValid(true), Ui.Answer(DialogResult.OK, messages));
                Assert.False(valid);

                Select(editor, 2);
                Ui.Find<Button>(editor, "btnDelete").PerformClick();
                Assert.Equal(2, editor.ConditionsList.Count);
                Assert.True(editor.IsUIValid(true));

                Ui.Find<Button>(editor, "btnClear").PerformClick();
                Assert.Empty(editor.ConditionsList);
                Ui.WithDialogs(() => valid = editor.IsUIValid(true), Ui.Answer(DialogResult.No, messages));
                Assert.False(valid);
                Assert.Equal(2, messages.Count);
            });
        }

        /// <summary>Opens the popup on a line as the editor does, lets handle fill it, and returns the line after OK.</summary>
        static FilterLine Edit(FilterLine line, Action<QueryRestrictionsPopup> handle)
        {
            QueryRestrictionsPopup popup = new QueryRestrictionsPopup(null, line);
            DialogResult result = DialogResult.None;
            Ui.WithDialogs(() => result = popup.ShowDialog(), dialog => handle((QueryRestrictionsPopup)dialog));
            Assert.Equal(DialogResult.OK, result);
            return popup.Restriction;
        }

        [Fact]
        public void PopupEditsALineOnEachKindOfColumn()
        {
            Ui.Run(() =>
            {
                string[] operators = null;
                FilterLine line = Edit(new FilterLine { FieldName = "event id" }, popup =>
                {
                    operators = Ui.Find<ComboBox>(popup, "cbFieldOperator").Items.Cast<string>().ToArray();
                    Fill("event id", "GREATER THAN", "4624")(popup);
                });
                Assert.Equal(new[] { "EQUAL", "LESS THAN", "GREATER THAN" }, operators);
                Assert.Equal(FieldType.Int, line.FieldType);
                Assert.Equal(FieldOperator.GreaterThan, line.FieldOperator);
                Assert.Equal("4624", line.StringValue);

                // a line edited again shows its operator and value; a number that doesn't parse keeps the old value
                line = Edit(line, popup =>
                {
                    Assert.Equal("GREATER THAN", Ui.Find<ComboBox>(popup, "cbFieldOperator").SelectedItem);
                    Assert.Equal("4624", Ui.Find<TextBox>(popup, "edValue").Text);
                    Ui.Find<TextBox>(popup, "edValue").Text = "46x";
                    Ui.Find<Button>(popup, "btnOk").PerformClick();
                });
                Assert.Equal("4624", line.StringValue);

                line = Edit(new FilterLine(), popup =>
                {
                    Ui.Field<ToolStripTextBox>(popup, "toolStripFieldName").Text = "message";
                    operators = Ui.Find<ComboBox>(popup, "cbFieldOperator").Items.Cast<string>().ToArray();
                    Fill("message", "CONTAINS", "failed")(popup);
                });
                Assert.Equal(new[] { "EQUAL", "LIKE", "CONTAINS", "VALUE IN LIST" }, operators);
                Assert.Equal(FieldType.String, line.FieldType);
                Assert.Equal("failed", line.StringValue);

                line = Edit(new FilterLine(), popup =>
                {
                    Ui.Field<ToolStripTextBox>(popup, "toolStripFieldName").Text = "date";
                    Ui.Find<ComboBox>(popup, "cbFieldOperator").SelectedItem = "LESS THAN";
                    Ui.Find<DateTimePicker>(popup, "dtDate").Value = new DateTime(2024, 5, 17);
                    Ui.Find<Button>(popup, "btnOk").PerformClick();
                });
                Assert.Equal(FieldType.DateTime, line.FieldType);
                Assert.Equal(FieldOperator.LessThan, line.FieldOperator);
                Assert.Equal(new DateTime(2024, 5, 17), DateTime.Parse(line.StringValue));

                line = Edit(new FilterLine(), popup =>
                {
                    Ui.Field<ToolStripTextBox>(popup, "toolStripFieldName").Text = "time";
                    operators = Ui.Find<ComboBox>(popup, "cbFieldOperator").Items.Cast<string>().ToArray();
                    Ui.Find<ComboBox>(popup, "cbFieldOperator").SelectedItem = "GREATER THAN";
                    Ui.Find<DateTimePicker>(popup, "dtTime").Value = DateTime.Today.AddHours(14.5);
                    Ui.Find<Button>(popup, "btnOk").PerformClick();
                });
                Assert.Equal(new[] { "LESS THAN", "GREATER THAN" }, operators);
                // only the time of day counts
                Assert.Equal(new DateTime(1980, 1, 1, 14, 30, 0), DateTime.Parse(line.StringValue));

                line = Edit(new FilterLine(), popup =>
                {
                    Ui.Field<ToolStripTextBox>(popup, "toolStripFieldName").Text = "check status";
                    operators = Ui.Find<ComboBox>(popup, "cbFieldOperator").Items.Cast<string>().ToArray();
                    Fill("check status", "LIKE", "%fail%")(popup);
                });
                Assert.Equal(new[] { "EQUAL", "LIKE", "CONTAINS" }, operators);
                Assert.Equal("%fail%", line.StringValue);
            });
        }

        [Fact]
        public void PopupRefusesOkWithoutAnOperator()
        {
            Ui.Run(() =>
            {
                List<string> messages = new List<string>();
                QueryRestrictionsPopup popup = new QueryRestrictionsPopup(null, new FilterLine { FieldName = "source" });
                DialogResult result = DialogResult.None;
                Ui.WithDialogs(() => result = popup.ShowDialog(), dialog =>
                {
                    Ui.Find<Button>(dialog, "btnOk").PerformClick();
                    Assert.Single(messages);
                    Assert.True(dialog.Visible);
                    Fill("source", "EQUAL", "sshd")(dialog);
                }, Ui.Answer(DialogResult.OK, messages));
                Assert.Equal(DialogResult.OK, result);
                Assert.Equal(FieldOperator.Equal, popup.Restriction.FieldOperator);
            });
        }

        [Fact]
        public void PopupOffersEachOccurredIntervalOnce()
        {
            Ui.Run(() =>
            {
                string[] intervals = null;
                FilterLine line = Edit(new FilterLine(), popup =>
                {
                    Ui.Field<ToolStripTextBox>(popup, "toolStripFieldName").Text = "date";
                    Ui.Find<ComboBox>(popup, "cbFieldOperator").SelectedItem = "occured";
                    ComboBox values = Ui.Find<ComboBox>(popup, "cbValue");
                    intervals = values.Items.Cast<string>().ToArray();
                    values.SelectedItem = "Last 7 days";
                    Ui.Find<Button>(popup, "btnOk").PerformClick();
                });
                Assert.Equal(6, intervals.Length);
                Assert.Equal(intervals.Length, intervals.Distinct().Count());
                Assert.Equal(FieldOperator.Occured, line.FieldOperator);
                Assert.Equal(TimeInterval.LAST_7, line.IntervalValue);
            });
        }

        [Fact]
        public void PopupOffersTheValuesOfACodedColumnByNameAndStoresTheChosenCode()
        {
            Ui.Run(() =>
            {
                string[] names = null;
                FilterLine line = Edit(new FilterLine(), popup =>
                {
                    Ui.Field<ToolStripTextBox>(popup, "toolStripFieldName").Text = "type";
                    Assert.Equal(new[] { "EQUAL" }, Ui.Find<ComboBox>(popup, "cbFieldOperator").Items.Cast<string>());
                    ComboBox values = Ui.Find<ComboBox>(popup, "cbValue");
                    names = values.Items.Cast<string>().ToArray();
                    values.SelectedItem = "Error";
                    Ui.Find<Button>(popup, "btnOk").PerformClick();
                });
                Assert.Equal(new[] { "Error", "Warning", "Information", "Audit Success", "Audit Failure" }, names);
                Assert.Equal("1", line.StringValue);
                Assert.Equal("Error", line.DisplayValue);

                // the stored value is shown by its name when the line is opened again
                Edit(line, popup =>
                {
                    Assert.Equal("Error", Ui.Find<ComboBox>(popup, "cbValue").SelectedItem);
                    Ui.Find<Button>(popup, "btnOk").PerformClick();
                });
            });
        }

        /// <summary>A piece of the SNMP tree as the MIB import stores it (iso.org as 43).</summary>
        static SnmpOid OidTree()
        {
            SnmpOid root = new SnmpOid { Oid = "43", Name = "iso.org" };
            SnmpOid system = root.AddChild("6", "dod").AddChild("1", "internet").AddChild("2", "mgmt").AddChild("1", "mib-2").AddChild("1", "system");
            system.AddChild("1", "sysDescr");
            system.AddChild("3", "sysUpTime");
            system.AddChild("5", "sysName");
            root.AddChild("6", "dod").AddChild("1", "internet").AddChild("4", "private").AddChild("1", "enterprises");
            return root;
        }

        [Fact]
        public void SnmpTreeDialogShowsTheCallersOidAndFindsOthersByNameOrNumber()
        {
            Ui.Run(() =>
            {
                DialogSNMPTree dialog = new DialogSNMPTree { OidTree = OidTree(), OidName = "43.6.1.2.1.1.3" };
                List<string> messages = new List<string>();
                Ui.WithDialogs(() => dialog.ShowDialog(), form =>
                {
                    TreeView tree = Ui.Find<TreeView>(form, "treeView");
                    Ui.WaitFor(() => tree.SelectedNode != null);
                    Assert.Equal("sysUpTime-43.6.1.2.1.1.3", tree.SelectedNode.Text);
                    Assert.DoesNotContain(tree.Nodes[0].Nodes.Cast<TreeNode>(), n => n.Text == "<Dummy Tree Node>");

                    ToolStripTextBox lookFor = Ui.Field<ToolStripTextBox>(form, "toolStripTextBoxLookFor");
                    Assert.True(lookFor.Width > 100);
                    Ui.Field<ToolStripMenuItem>(form, "toolStripMenuItemObject").PerformClick();
                    Assert.Equal("sysUpTime", lookFor.Text);
                    lookFor.Text = "sysName";
                    Ui.Field<ToolStripButton>(form, "toolStripButtonFind").PerformClick();
                    Assert.Equal("43.6.1.2.1.1.5", tree.SelectedNode.Name);

                    Ui.Field<ToolStripMenuItem>(form, "toolStripMenuItemOid").PerformClick();
                    lookFor.Text = "43.6.1.4.1.9";
                    Ui.Field<ToolStripButton>(form, "toolStripButtonFind").PerformClick();
                    Assert.Single(messages);
                    lookFor.Text = "43.6.1.4.1";
                    Ui.Field<ToolStripButton>(form, "toolStripButtonFind").PerformClick();
                    Assert.Equal("enterprises", ((SnmpOid)tree.SelectedNode.Tag).Name);
                    Ui.Find<Button>(form, "btnOK").PerformClick();
                }, Ui.Answer(DialogResult.OK, messages));
                Assert.Equal("43.6.1.4.1", dialog.OidName);
                Assert.Equal("enterprises", dialog.OidDisplayName);
            });
        }

        [Fact]
        public void PopupAddsAnOidFromTheSnmpTreeToATrapColumn()
        {
            string file = renrorel.Config.DataFolder + "\\toolcfg_snmpOIDs.xml.gz";
            byte[] saved = System.IO.File.Exists(file) ? System.IO.File.ReadAllBytes(file) : null;
            SnmpInfoMgr.SaveSnmpInfo(OidTree());
            try
            {
                Ui.Run(() =>
                {
                    FilterLine line = Edit(new FilterLine { FieldName = "trap oid" }, popup =>
                    {
                        LinkLabel addOid = Ui.Find<LinkLabel>(popup, "lblAddOID");
                        Assert.True(addOid.Visible);
                        Ui.Find<ComboBox>(popup, "cbFieldOperator").SelectedItem = "LIKE";
                        Ui.WithDialogs(() => Ui.Click(addOid), tree =>
                        {
                            Ui.WaitFor(() => Ui.Find<TreeView>(tree, "treeView").SelectedNode != null);
                            Ui.Field<ToolStripTextBox>(tree, "toolStripTextBoxLookFor").Text = "43.6.1.2.1.1.1";
                            Ui.Field<ToolStripButton>(tree, "toolStripButtonFind").PerformClick();
                            Ui.Find<Button>(tree, "btnOK").PerformClick();
                        });
                        Ui.Find<Button>(popup, "btnOk").PerformClick();
                    });
                    Assert.Equal("trap oid", line.FieldName);
                    Assert.Equal(FieldOperator.Like, line.FieldOperator);
                    Assert.Equal("43.6.1.2.1.1.1", line.StringValue);
                    Assert.Equal(SubFieldType.SnmpTrapRestriction, line.SubFieldType);
                });
            }
            finally
            {
                if (saved != null)
                    System.IO.File.WriteAllBytes(file, saved);
                else
                    System.IO.File.Delete(file);
            }
        }
    }
}
