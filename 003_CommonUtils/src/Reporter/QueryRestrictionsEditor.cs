/*
 * Keeps a list of filter conditions in step with a one-column list view and lets the user change
 * it through buttons, a context menu, keys and a popup dialog. Every edit follows the same path:
 * change the FilterLine in ConditionsList, rebuild the list view from that list with
 * RefreshConditions, select the touched row again, let UpdateUI re-enable controls and reload the
 * operator and Not controls, then raise DataChanged through DoOnChange. Row i of the list view
 * always stands for ConditionsList[i], and the handlers rely on this when they read
 * SelectedIndices[0]. The UpdatingState flag stops the change events fired while UpdateUI syncs
 * controls from flowing back into the data. IsUIValid checks the result before it is used: it runs
 * a bracket-balance scan and asks the user to confirm when the list is empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using renrorel.FilteringConfig;
using renrorel.SnmpInfo;

namespace CommonUtils.Reporter {
    public class QueryRestrictionsEditor : UserControl {
        /// <summary>
        /// The model being edited. The list view is rebuilt from it, and it is never read back from
        /// the list view.
        /// </summary>
        private List<FilterLine> conditionsList;
        /// <summary>
        /// Passed to every QueryRestrictionsPopup this editor opens.
        /// </summary>
        private SnmpOid oidTree;

        /// <summary>
        /// Setting the property rebuilds the list view at once. Assigning null ends up as an empty
        /// list, because RefreshConditions replaces a null list through this setter.
        /// </summary>
        public List<FilterLine> ConditionsList {
            get { return conditionsList; }
            set {
                conditionsList = value;
                RefreshConditions();
            }
        }

        /// <summary>
        /// Raised after every change to the conditions, before IsChanged is set.
        /// </summary>
        public event EventHandler DataChanged;

        private void DoOnChange() {
            if (DataChanged != null) {
                DataChanged(this, new EventArgs());
            }
            IsChanged = true;
        }

        /// <summary>
        /// The operator handler is detached while the first entry is selected, so setting the
        /// initial value cannot write into a condition or raise DataChanged. UpdateUI then disables
        /// every control that needs a selection.
        /// </summary>
        public QueryRestrictionsEditor() {
            InitializeComponent();
            cbOperator.SelectedIndexChanged -= cbOperator_SelectedIndexChanged;
            cbOperator.SelectedIndex = 0;
            cbOperator.SelectedIndexChanged += cbOperator_SelectedIndexChanged;
            UpdateUI();
        }

        /// <summary>
        /// Keeps a running sum of opened minus closed brackets, line by line, and fails as soon as
        /// it drops below zero or ends non-zero. Within one line the two counts are netted before
        /// the check. Example: "(A" gives 1, then "B)" gives 0, which is valid; "A)" on the first
        /// line gives -1, which fails at once.
        /// </summary>
        private bool IsRestrictionValid() {
            int brackets = 0;
            for (int i = 0; i < ConditionsList.Count; i++) {
                FilterLine line = ConditionsList[i];
                brackets += line.OpenedBracketsCount - line.ClosedBracketsCount;
                if (brackets < 0) {
                    return false;
                }
            }
            if (brackets != 0) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// With no conditions and showEmptyWarning set, the user decides: Yes accepts the empty
        /// filter and No rejects it, and the bracket check is skipped. In every other case only
        /// bracket balance decides, and an error box is shown when it fails.
        /// </summary>
        public bool IsUIValid(bool showEmptyWarning) {
            bool ret = true;
            // Filters aren't obligatory;
            if ((lvQuery.Items.Count <= 0) && (showEmptyWarning != false)) {
                if (MsgBox.Show(this, Properties.Resources.FilterEmpty, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No) {
                    ret = false;
                }
                else {
                    ret = true;
                }
            }
            else if (!IsRestrictionValid()) {
                MsgBox.Show(this, Properties.Resources.BracketsNumber, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// Set to true by DoOnChange and never cleared in this class.
        /// </summary>
        public bool IsChanged { get; set; }

        #region controls logic

        /// <summary>
        /// The new condition starts with the link operator currently shown in cbOperator, converted
        /// from its display text. After OK it is appended and the last row is selected. Any
        /// failure, including a cancelled or faulty popup, is only logged.
        /// </summary>
        private void AddQueryRestriction() {
            try {
                using (QueryRestrictionsPopup popup = new QueryRestrictionsPopup(oidTree, new FilterLine(cbOperator.SelectedItem.ToString().GetLineLinkOperatorFromName()))) {
                    if (popup.ShowDialog() == DialogResult.OK) {
                        ConditionsList.Add(popup.Restriction);
                        RefreshConditions();
                        lvQuery.Items[lvQuery.Items.Count - 1].Selected = true;
                        UpdateUI();
                        DoOnChange();
                    }
                }
            }
            catch (Exception ex) {
                LANDETROLog.LogError(ex.Message);
            }
        }

        /// <summary>
        /// The popup works on a clone, so Cancel leaves the stored line untouched. OK replaces the
        /// whole entry at the same index. If no row is selected, SelectedIndices[0] throws and the
        /// catch logs it.
        /// </summary>
        private void EditQueryRestriction() {
            try {
                int index = lvQuery.SelectedIndices[0];
                using (QueryRestrictionsPopup popup = new QueryRestrictionsPopup(oidTree, ConditionsList[index].Clone())) {
                    if (popup.ShowDialog() == DialogResult.OK) {
                        ConditionsList[index] = popup.Restriction;
                        RefreshConditions();
                        lvQuery.Items[index].Selected = true;
                        UpdateUI();
                        DoOnChange();
                    }
                }
            }
            catch (Exception ex) {
                LANDETROLog.LogError(ex.Message);
            }
        }

        /// <summary>
        /// After removal the row now at the same index is selected, or the new last row if the
        /// deleted one was last. Example: with three rows, deleting index 2 leaves a count of 2, so
        /// index 1 is selected. With no rows left, nothing is selected.
        /// </summary>
        private void DeleteQueryRestriction() {
            int index = lvQuery.SelectedIndices[0];
            ConditionsList.RemoveAt(index);
            this.lvQuery.SelectedItems[0].Remove();
            RefreshConditions();
            if (index < lvQuery.Items.Count) {
                lvQuery.Items[index].Selected = true;
            }
            else {
                if (lvQuery.Items.Count > 0) {
                    lvQuery.Items[lvQuery.Items.Count - 1].Selected = true;
                }
            }
            DoOnChange();
        }

        private void DeleteAllQueryRestrictions() {
            ConditionsList.Clear();
            lvQuery.Items.Clear();
            DoOnChange();
        }

        /// <summary>
        /// True only while UpdateUI runs, so the operator and Not handlers ignore the change events
        /// that UpdateUI causes.
        /// </summary>
        private bool UpdatingState { get; set; }

        /// <summary>
        /// Most controls are enabled by whether any row is selected at all. Up and Down also depend
        /// on position: Up is off for the first row and Down is off for the last. Copy and paste
        /// switch on whether the shared Utils.CopiedRestrictions buffer is empty, so each copy must
        /// be pasted before another copy is possible.
        /// </summary>
        private void UpdateUI() {
            UpdatingState = true;
            bool buttonsEnabled = lvQuery.SelectedIndices.Count > 0;
            btnDelete.Enabled = buttonsEnabled;
            deleteToolStripMenuItem.Enabled = btnDelete.Enabled;

            cbOperator.Enabled = buttonsEnabled;
            checkBoxNot.Enabled = buttonsEnabled;
            btnEdit.Enabled = buttonsEnabled;
            propertiesToolStripMenuItem.Enabled = btnEdit.Enabled;

            btnAddLeft.Enabled = buttonsEnabled;
            btnAddRight.Enabled = buttonsEnabled;
            btnRemoveLeft.Enabled = buttonsEnabled;
            btnRemoveRight.Enabled = buttonsEnabled;

            copyRestrictionsToolStripMenuItem.Enabled = Utils.CopiedRestrictions == null;
            pasteRestrictionsToolStripMenuItem.Enabled = Utils.CopiedRestrictions != null;

            if (lvQuery.SelectedItems.Count > 0) {
                btnUp.Enabled = (lvQuery.Items.IndexOf(lvQuery.SelectedItems[0]) > 0);
                btnDown.Enabled = (lvQuery.Items.IndexOf(lvQuery.SelectedItems[0]) < (lvQuery.Items.Count - 1));
            }
            else {
                btnUp.Enabled = btnDown.Enabled = false;
            }

            if (buttonsEnabled) {
                // Loads the first selected line's operator and negation into the controls. The
                // UpdatingState guard stops this from counting as an edit.
                FilterLine currentLine = ConditionsList[lvQuery.SelectedIndices[0]];
                if (cbOperator.Enabled) {
                    cbOperator.SelectedItem = currentLine.LineLinkOperator.GetDictionaryValue();
                }
                checkBoxNot.Checked = currentLine.NegateResult;
            }
            UpdatingState = false;
        }

        /// <summary>
        /// Swaps the link operator, bracket counts and negation between the two lines before it
        /// swaps their positions. The net effect is that each position keeps its operator, brackets
        /// and Not, and only the condition content moves. Example: moving "B)" up over "(A" gives
        /// "(B" then "A)", so the bracket structure stays the same. The selection follows the moved
        /// line to secondIndex.
        /// </summary>
        private void InterchangeRestrictions(int firstIndex, int secondIndex) {
            try {
                FilterLine line1 = ConditionsList[firstIndex];
                FilterLine line2 = ConditionsList[secondIndex];

                LineLinkOperator llo = line1.LineLinkOperator;
                int ob = line1.OpenedBracketsCount;
                int cb = line1.ClosedBracketsCount;
                bool bn = line1.NegateResult;

                line1.LineLinkOperator = line2.LineLinkOperator;
                line2.LineLinkOperator = llo;
                line1.OpenedBracketsCount = line2.OpenedBracketsCount;
                line2.OpenedBracketsCount = ob;
                line1.ClosedBracketsCount = line2.ClosedBracketsCount;
                line2.ClosedBracketsCount = cb;
                line1.NegateResult = line2.NegateResult;
                line2.NegateResult = bn;

                ConditionsList[firstIndex] = line2;
                ConditionsList[secondIndex] = line1;

                RefreshConditions();
                lvQuery.SelectedIndices.Clear();
                lvQuery.SelectedIndices.Add(secondIndex);
                UpdateUI();
                DoOnChange();
            }
            catch (Exception ex) {
                LANDETROLog.LogError(ex.Message);
            }
        }

        /// <summary>
        /// Clears the list view and adds one item per condition, with the FilterLine in Tag. Only
        /// the last condition gets true passed to GetDisplayValue. Clearing the items drops the
        /// selection, which is why each caller selects its row again afterwards.
        /// </summary>
        public void RefreshConditions() {
            try {
                SuspendLayout();
                if (ConditionsList == null) {
                    ConditionsList = new List<FilterLine>();
                }
                lvQuery.Items.Clear();
                for (int i = 0; i < ConditionsList.Count; ++i) {
                    ListViewItem newItem = new ListViewItem(ConditionsList[i].GetDisplayValue(i == ConditionsList.Count - 1));
                    newItem.Tag = ConditionsList[i];
                    this.lvQuery.Items.Add(newItem);
                }
                ResumeLayout();
            }
            catch (Exception ex) {
                LANDETROLog.LogError(ex.Message);
            }
        }

        /// <summary>
        /// Writes the chosen operator into the selected line only when the user made the change,
        /// not when UpdateUI synced the combo, and only when a row is selected.
        /// </summary>
        private void cbOperator_SelectedIndexChanged(object sender, EventArgs e) {
            if (UpdatingState)
                return;
            if (lvQuery.SelectedIndices.Count <= 0)
                return;
            int selectedIndex = lvQuery.SelectedIndices[0];
            FilterLine line = ConditionsList[selectedIndex];
            line.LineLinkOperator = cbOperator.SelectedItem.ToString().GetLineLinkOperatorFromName();
            RefreshConditions();
            lvQuery.Items[selectedIndex].Selected = true;
            lvQuery.Items[selectedIndex].EnsureVisible();
            UpdateUI();
            DoOnChange();
        }

        /// <summary>
        /// Copies the Not checkbox into the selected line's NegateResult, then rebuilds and
        /// reselects like the other edit handlers.
        /// </summary>
        private void checkBoxNot_CheckedChanged(object sender, EventArgs e) {
            if (UpdatingState)
                return;
            int selectedIndex = lvQuery.SelectedIndices[0];
            FilterLine line = ConditionsList[selectedIndex];
            line.NegateResult = checkBoxNot.Checked;
            RefreshConditions();
            lvQuery.Items[selectedIndex].Selected = true;
            lvQuery.Items[selectedIndex].EnsureVisible();
            UpdateUI();
            DoOnChange();
        }

        /// <summary>
        /// Opening brackets have no upper limit here; balance is checked only by IsUIValid.
        /// </summary>
        private void btnAddLeft_Click(object sender, EventArgs e) {
            int selectedIndex = lvQuery.SelectedIndices[0];
            FilterLine line = ConditionsList[selectedIndex];
            line.OpenedBracketsCount += 1;
            RefreshConditions();
            lvQuery.Items[selectedIndex].Selected = true;
            lvQuery.Items[selectedIndex].EnsureVisible();
            UpdateUI();
            DoOnChange();
        }

        private void btnAddRight_Click(object sender, EventArgs e) {
            int selectedIndex = lvQuery.SelectedIndices[0];
            FilterLine line = ConditionsList[lvQuery.SelectedIndices[0]];
            line.ClosedBracketsCount += 1;
            RefreshConditions();
            lvQuery.Items[selectedIndex].Selected = true;
            lvQuery.Items[selectedIndex].EnsureVisible();
            UpdateUI();
            DoOnChange();
        }

        /// <summary>
        /// The remove-bracket handlers stop at zero, so a count never goes negative.
        /// </summary>
        private void btnRemoveLeft_Click(object sender, EventArgs e) {
            int selectedIndex = lvQuery.SelectedIndices[0];
            FilterLine line = ConditionsList[lvQuery.SelectedIndices[0]];
            if (line.OpenedBracketsCount > 0) {
                line.OpenedBracketsCount -= 1;
            }
            RefreshConditions();
            lvQuery.Items[selectedIndex].Selected = true;
            lvQuery.Items[selectedIndex].EnsureVisible();
            UpdateUI();
            DoOnChange();
        }

        private void btnRemoveRight_Click(object sender, EventArgs e) {
            int selectedIndex = lvQuery.SelectedIndices[0];
            FilterLine line = ConditionsList[lvQuery.SelectedIndices[0]];
            if (line.ClosedBracketsCount > 0) {
                line.ClosedBracketsCount -= 1;
            }
            RefreshConditions();
            lvQuery.Items[selectedIndex].Selected = true;
            lvQuery.Items[selectedIndex].EnsureVisible();
            UpdateUI();
            DoOnChange();
        }

        /// <summary>
        /// Add and Edit catch and log their own errors, so these wrapper catches mostly catch index
        /// errors from Delete, Clear and the moves.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e) {
            try {
                AddQueryRestriction();

            }
            catch (Exception ex) {
                LANDETROLog.LogException(ex);
            }
        }

        private void btnEdit_Click(object sender, EventArgs e) {
            try {
                EditQueryRestriction();
            }
            catch (Exception ex) {
                LANDETROLog.LogException(ex);
            }
        }

        private void btnDelete_Click(object sender, EventArgs e) {
            try {
                DeleteQueryRestriction();
            }
            catch (Exception ex) {
                LANDETROLog.LogException(ex);
            }
        }

        private void btnClear_Click(object sender, EventArgs e) {
            try {
                DeleteAllQueryRestrictions();
            }
            catch (Exception ex) {
                LANDETROLog.LogException(ex);
            }
        }

        /// <summary>
        /// Moves the selected condition one place up by swapping it with its neighbour. The button
        /// is enabled only when a row above exists.
        /// </summary>
        private void btnUp_Click(object sender, EventArgs e) {
            try {
                int selectedIndex = lvQuery.SelectedIndices[0];
                InterchangeRestrictions(selectedIndex, selectedIndex - 1);
                DoOnChange();
            }
            catch (Exception ex) {
                LANDETROLog.LogException(ex);
            }
        }

        private void btnDown_Click(object sender, EventArgs e) {
            try {
                int selectedIndex = lvQuery.SelectedIndices[0];
                InterchangeRestrictions(selectedIndex, selectedIndex + 1);
                DoOnChange();
            }
            catch (Exception ex) {
                LANDETROLog.LogException(ex);
            }
        }

        private void lvQuery_DoubleClick(object sender, EventArgs e) {
            try {
                if (lvQuery.SelectedIndices.Count > 0) {
                    EditQueryRestriction();
                }
            }
            catch (Exception ex) {
                LANDETROLog.LogException(ex);
            }
        }

        /// <summary>
        /// Each shortcut runs only while the matching button or menu item is enabled, so the rules
        /// in UpdateUI also apply to the keyboard.
        /// </summary>
        private void lvQuery_KeyDown(object sender, KeyEventArgs e) {
            try {
                if (e.KeyCode == Keys.Delete && btnDelete.Enabled) {
                    btnDelete_Click(null, null);
                }
                else if (e.Control && (e.KeyCode == Keys.C) && copyRestrictionsToolStripMenuItem.Enabled) {
                    copyRestrictionsToolStripMenuItem_Click(null, null);
                }
                else if (e.Control && (e.KeyCode == Keys.V) && pasteRestrictionsToolStripMenuItem.Enabled) {
                    pasteRestrictionsToolStripMenuItem_Click(null, null);
                }
                else if (e.KeyCode == Keys.Insert && btnAdd.Enabled) {
                    btnAdd_Click(null, null);
                }
            }
            catch (Exception ex) {
                LANDETROLog.LogException(ex);
            }
        }

        #endregion

        private void lvQuery_SelectedIndexChanged(object sender, EventArgs e) {
            try {
                UpdateUI();
            }
            catch (Exception ex) {
                LANDETROLog.LogException(ex);
            }
        }

        /// <summary>
        /// Stores clones of every selected condition, in selection order, in
        /// Utils.CopiedRestrictions, which lives outside this instance. Later edits to the
        /// originals therefore do not change what gets pasted.
        /// </summary>
        private void copyRestrictionsToolStripMenuItem_Click(object sender, EventArgs e) {
            try {
                Utils.CopiedRestrictions = new List<FilterLine>();
                for (int index = 0; index < lvQuery.SelectedIndices.Count; index++) {
                    Utils.CopiedRestrictions.Add(ConditionsList[lvQuery.SelectedIndices[index]].Clone());
                }
                UpdateUI();
            }
            catch (Exception ex) {
                LANDETROLog.LogException(ex);
            }
        }

        /// <summary>
        /// Appends the copied lines to the end, then empties the buffer. This means the same
        /// instances cannot be added twice, and it re-enables Copy.
        /// </summary>
        private void pasteRestrictionsToolStripMenuItem_Click(object sender, EventArgs e) {
            try {
                if (ConditionsList == null) {
                    ConditionsList = new List<FilterLine>();
                }
                ConditionsList.AddRange(Utils.CopiedRestrictions);
                Utils.CopiedRestrictions = null;
                RefreshConditions();
                UpdateUI();
                DoOnChange();
            }
            catch (Exception ex) {
                LANDETROLog.LogException(ex);
            }
        }

        private void addNewToolStripMenuItem_Click(object sender, EventArgs e) {
            btnAdd_Click(null, null);
        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e) {
            btnDelete_Click(null, null);
        }

        private void propertiesToolStripMenuItem_Click(object sender, EventArgs e) {
            btnEdit_Click(null, null);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox groupBox2;
        /// <summary>
        /// Shows one row per condition in a single headerless column. HideSelection is off so the
        /// selected row stays highlighted while the buttons have focus.
        /// </summary>
        private System.Windows.Forms.ListView lvQuery;
        private System.Windows.Forms.Button btnDown;
        private System.Windows.Forms.Button btnUp;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.Button btnEdit;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnDelete;
        private ColumnHeader columnHeader;
        private Button btnAddLeft;
        private Button btnRemoveRight;
        private Button btnRemoveLeft;
        private Button btnAddRight;
        private CheckBox checkBoxNot;
        /// <summary>
        /// Its fixed entries are the display names that GetLineLinkOperatorFromName converts back
        /// to a LineLinkOperator.
        /// </summary>
        private ComboBox cbOperator;
        private ContextMenuStrip cmRestrictions;
        private ToolStripMenuItem copyRestrictionsToolStripMenuItem;
        private ToolStripMenuItem pasteRestrictionsToolStripMenuItem;
        private ToolStripMenuItem addNewToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem deleteToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem propertiesToolStripMenuItem;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Builds the layout. The buttons, checkbox and combo that act on a selected row start
        /// disabled, and the context menu is attached to lvQuery.
        /// </summary>
        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
            groupBox2 = new GroupBox();
            lvQuery = new ListView();
            columnHeader = new ColumnHeader();
            cmRestrictions = new ContextMenuStrip(components);
            addNewToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator3 = new ToolStripSeparator();
            copyRestrictionsToolStripMenuItem = new ToolStripMenuItem();
            pasteRestrictionsToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator1 = new ToolStripSeparator();
            deleteToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator2 = new ToolStripSeparator();
            propertiesToolStripMenuItem = new ToolStripMenuItem();
            btnDown = new Button();
            btnUp = new Button();
            btnClear = new Button();
            btnEdit = new Button();
            btnAdd = new Button();
            btnDelete = new Button();
            btnAddLeft = new Button();
            btnRemoveRight = new Button();
            btnRemoveLeft = new Button();
            btnAddRight = new Button();
            checkBoxNot = new CheckBox();
            cbOperator = new ComboBox();
            groupBox2.SuspendLayout();
            cmRestrictions.SuspendLayout();
            SuspendLayout();
            // 
            // groupBox2
            // 
            groupBox2.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            groupBox2.Controls.Add(lvQuery);
            groupBox2.Controls.Add(btnDown);
            groupBox2.Controls.Add(btnUp);
            groupBox2.Controls.Add(btnClear);
            groupBox2.Controls.Add(btnEdit);
            groupBox2.Controls.Add(btnAdd);
            groupBox2.Controls.Add(btnDelete);
            groupBox2.Controls.Add(btnAddLeft);
            groupBox2.Controls.Add(btnRemoveRight);
            groupBox2.Controls.Add(btnRemoveLeft);
            groupBox2.Controls.Add(btnAddRight);
            groupBox2.Controls.Add(checkBoxNot);
            groupBox2.Controls.Add(cbOperator);
            groupBox2.Location = new Point(0, 0);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new Size(352, 169);
            groupBox2.TabIndex = 0;
            groupBox2.TabStop = false;
            // 
            // lvQuery
            // 
            lvQuery.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            lvQuery.Columns.AddRange(new ColumnHeader[] { columnHeader });
            lvQuery.ContextMenuStrip = cmRestrictions;
            lvQuery.HeaderStyle = ColumnHeaderStyle.None;
            lvQuery.HideSelection = false;
            lvQuery.Location = new Point(13, 45);
            lvQuery.Name = "lvQuery";
            lvQuery.ShowItemToolTips = true;
            lvQuery.Size = new Size(327, 86);
            lvQuery.TabIndex = 6;
            lvQuery.UseCompatibleStateImageBehavior = false;
            lvQuery.View = View.Details;
            lvQuery.SelectedIndexChanged += lvQuery_SelectedIndexChanged;
            lvQuery.DoubleClick += lvQuery_DoubleClick;
            lvQuery.KeyDown += lvQuery_KeyDown;
            // 
            // columnHeader
            // 
            columnHeader.Width = 300;
            // 
            // cmRestrictions
            // 
            cmRestrictions.Items.AddRange(new ToolStripItem[] { addNewToolStripMenuItem, toolStripSeparator3, copyRestrictionsToolStripMenuItem, pasteRestrictionsToolStripMenuItem, toolStripSeparator1, deleteToolStripMenuItem, toolStripSeparator2, propertiesToolStripMenuItem });
            cmRestrictions.Name = "cmRestrictions";
            cmRestrictions.Size = new Size(209, 132);
            // 
            // addNewToolStripMenuItem
            // 
            addNewToolStripMenuItem.Name = "addNewToolStripMenuItem";
            addNewToolStripMenuItem.ShortcutKeys = Keys.Insert;
            addNewToolStripMenuItem.Size = new Size(208, 22);
            addNewToolStripMenuItem.Text = "Add";
            addNewToolStripMenuItem.Click += addNewToolStripMenuItem_Click;
            // 
            // toolStripSeparator3
            // 
            toolStripSeparator3.Name = "toolStripSeparator3";
            toolStripSeparator3.Size = new Size(205, 6);
            // 
            // copyRestrictionsToolStripMenuItem
            // 
            copyRestrictionsToolStripMenuItem.Image = Properties.Resources.copy_icon;
            copyRestrictionsToolStripMenuItem.Name = "copyRestrictionsToolStripMenuItem";
            copyRestrictionsToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.C;
            copyRestrictionsToolStripMenuItem.Size = new Size(208, 22);
            copyRestrictionsToolStripMenuItem.Text = "Copy Restrictions";
            copyRestrictionsToolStripMenuItem.Click += copyRestrictionsToolStripMenuItem_Click;
            // 
            // pasteRestrictionsToolStripMenuItem
            // 
            pasteRestrictionsToolStripMenuItem.Image = Properties.Resources.clipboard_paste;
            pasteRestrictionsToolStripMenuItem.Name = "pasteRestrictionsToolStripMenuItem";
            pasteRestrictionsToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.V;
            pasteRestrictionsToolStripMenuItem.Size = new Size(208, 22);
            pasteRestrictionsToolStripMenuItem.Text = "Paste Restrictions";
            pasteRestrictionsToolStripMenuItem.Click += pasteRestrictionsToolStripMenuItem_Click;
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new Size(205, 6);
            // 
            // deleteToolStripMenuItem
            // 
            deleteToolStripMenuItem.Image = Properties.Resources.deleteMS;
            deleteToolStripMenuItem.ImageTransparentColor = Color.Transparent;
            deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            deleteToolStripMenuItem.ShortcutKeys = Keys.Delete;
            deleteToolStripMenuItem.Size = new Size(208, 22);
            deleteToolStripMenuItem.Text = "Delete";
            deleteToolStripMenuItem.Click += deleteToolStripMenuItem_Click;
            // 
            // toolStripSeparator2
            // 
            toolStripSeparator2.Name = "toolStripSeparator2";
            toolStripSeparator2.Size = new Size(205, 6);
            // 
            // propertiesToolStripMenuItem
            // 
            propertiesToolStripMenuItem.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            propertiesToolStripMenuItem.Image = Properties.Resources.propertiesMS;
            propertiesToolStripMenuItem.ImageTransparentColor = Color.Transparent;
            propertiesToolStripMenuItem.Name = "propertiesToolStripMenuItem";
            propertiesToolStripMenuItem.Size = new Size(208, 22);
            propertiesToolStripMenuItem.Text = "Properties";
            propertiesToolStripMenuItem.Click += propertiesToolStripMenuItem_Click;
            // 
            // btnDown
            // 
            btnDown.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            btnDown.Enabled = false;
            btnDown.Image = Properties.Resources.Icon_Down;
            btnDown.ImeMode = ImeMode.NoControl;
            btnDown.Location = new Point(315, 130);
            btnDown.Name = "btnDown";
            btnDown.Size = new Size(25, 23);
            btnDown.TabIndex = 12;
            btnDown.Click += btnDown_Click;
            // 
            // btnUp
            // 
            btnUp.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            btnUp.BackColor = Color.Transparent;
            btnUp.Enabled = false;
            btnUp.ForeColor = SystemColors.ControlText;
            btnUp.Image = Properties.Resources.Icon_Up;
            btnUp.ImeMode = ImeMode.NoControl;
            btnUp.Location = new Point(291, 130);
            btnUp.Name = "btnUp";
            btnUp.Size = new Size(25, 23);
            btnUp.TabIndex = 11;
            btnUp.UseVisualStyleBackColor = false;
            btnUp.Click += btnUp_Click;
            // 
            // btnClear
            // 
            btnClear.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            btnClear.ImeMode = ImeMode.NoControl;
            btnClear.Location = new Point(167, 137);
            btnClear.Name = "btnClear";
            btnClear.Size = new Size(45, 23);
            btnClear.TabIndex = 10;
            btnClear.Text = "&Clear";
            btnClear.Click += btnClear_Click;
            // 
            // btnEdit
            // 
            btnEdit.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            btnEdit.Enabled = false;
            btnEdit.ImeMode = ImeMode.NoControl;
            btnEdit.Location = new Point(64, 137);
            btnEdit.Name = "btnEdit";
            btnEdit.Size = new Size(45, 23);
            btnEdit.TabIndex = 8;
            btnEdit.Text = "&Edit";
            btnEdit.Click += btnEdit_Click;
            // 
            // btnAdd
            // 
            btnAdd.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            btnAdd.ImeMode = ImeMode.NoControl;
            btnAdd.Location = new Point(13, 137);
            btnAdd.Name = "btnAdd";
            btnAdd.Size = new Size(45, 23);
            btnAdd.TabIndex = 7;
            btnAdd.Text = "A&dd";
            btnAdd.Click += btnAdd_Click;
            // 
            // btnDelete
            // 
            btnDelete.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            btnDelete.Enabled = false;
            btnDelete.ImeMode = ImeMode.NoControl;
            btnDelete.Location = new Point(115, 137);
            btnDelete.Name = "btnDelete";
            btnDelete.Size = new Size(46, 23);
            btnDelete.TabIndex = 9;
            btnDelete.Text = "De&lete";
            btnDelete.Click += btnDelete_Click;
            // 
            // btnAddLeft
            // 
            btnAddLeft.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            btnAddLeft.Enabled = false;
            btnAddLeft.ImeMode = ImeMode.NoControl;
            btnAddLeft.Location = new Point(219, 17);
            btnAddLeft.Name = "btnAddLeft";
            btnAddLeft.Size = new Size(31, 27);
            btnAddLeft.TabIndex = 2;
            btnAddLeft.Text = "+ (";
            btnAddLeft.Click += btnAddLeft_Click;
            // 
            // btnRemoveRight
            // 
            btnRemoveRight.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            btnRemoveRight.Enabled = false;
            btnRemoveRight.ImeMode = ImeMode.NoControl;
            btnRemoveRight.Location = new Point(309, 17);
            btnRemoveRight.Name = "btnRemoveRight";
            btnRemoveRight.Size = new Size(31, 27);
            btnRemoveRight.TabIndex = 5;
            btnRemoveRight.Text = "- )";
            btnRemoveRight.Click += btnRemoveRight_Click;
            // 
            // btnRemoveLeft
            // 
            btnRemoveLeft.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            btnRemoveLeft.Enabled = false;
            btnRemoveLeft.ImeMode = ImeMode.NoControl;
            btnRemoveLeft.Location = new Point(279, 17);
            btnRemoveLeft.Name = "btnRemoveLeft";
            btnRemoveLeft.Size = new Size(31, 27);
            btnRemoveLeft.TabIndex = 4;
            btnRemoveLeft.Text = "- (";
            btnRemoveLeft.Click += btnRemoveLeft_Click;
            // 
            // btnAddRight
            // 
            btnAddRight.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            btnAddRight.Enabled = false;
            btnAddRight.ImeMode = ImeMode.NoControl;
            btnAddRight.Location = new Point(249, 17);
            btnAddRight.Name = "btnAddRight";
            btnAddRight.Size = new Size(31, 27);
            btnAddRight.TabIndex = 3;
            btnAddRight.Text = "+ )";
            btnAddRight.Click += btnAddRight_Click;
            // 
            // checkBoxNot
            // 
            checkBoxNot.Enabled = false;
            checkBoxNot.ImeMode = ImeMode.NoControl;
            checkBoxNot.Location = new Point(91, 17);
            checkBoxNot.Name = "checkBoxNot";
            checkBoxNot.Size = new Size(48, 17);
            checkBoxNot.TabIndex = 1;
            checkBoxNot.Text = "N&ot";
            checkBoxNot.CheckedChanged += checkBoxNot_CheckedChanged;
            // 
            // cbOperator
            // 
            cbOperator.DropDownStyle = ComboBoxStyle.DropDownList;
            cbOperator.Enabled = false;
            cbOperator.ItemHeight = 13;
            cbOperator.Items.AddRange(new object[] { "AND", "OR", "AND NOT", "OR NOT" });
            cbOperator.Location = new Point(13, 15);
            cbOperator.Name = "cbOperator";
            cbOperator.Size = new Size(72, 21);
            cbOperator.TabIndex = 0;
            cbOperator.SelectedIndexChanged += cbOperator_SelectedIndexChanged;
            // 
            // QueryRestrictionsEditor
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(groupBox2);
            Name = "QueryRestrictionsEditor";
            Size = new Size(352, 191);
            groupBox2.ResumeLayout(false);
            cmRestrictions.ResumeLayout(false);
            ResumeLayout(false);
        }
        #endregion

    }
}
