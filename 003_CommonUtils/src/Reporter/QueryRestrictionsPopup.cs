/*
 * Lets the user edit one FilterLine: pick a field, an operator suited to that field's type, and a
 * value, or an SNMP OID taken from a tree. On Load, Initialize selects the list row for the
 * restriction's field, chooses the operator and fills in the value. Selecting a row rebuilds the
 * operator list through GetFieldOperators and switches the value editor through
 * SetControlForField. OK runs ValidateData and then UpdateStandardRestriction, which writes back
 * into the same Restriction object, while canClose lets FormClosing block the close. The trap tree
 * is built on a BackgroundWorker and its children are added only when a node is expanded.
 */
#region using
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using LandetroAppFramework.UI.ToolStrips;
using CommonUtils.Properties;
using renrorel.FilteringConfig;
using renrorel.SnmpInfo;
#endregion

namespace CommonUtils.Reporter
{
    public partial class QueryRestrictionsPopup : Form
    {
        #region Fields

        // Constants
        private const string TRAP_DATA_FIELD_NAME = "TRAP_DATA";
        private const string SMTP_TRAP_VALUE = "{0}.0";
        /// <summary>
        /// Placeholder child that AddNode gives every tree node so the node shows an expand glyph
        /// before its children exist. treeView_BeforeExpand treats a node whose only child has
        /// exactly this text as not yet loaded, and swaps the placeholder for the real children.
        /// </summary>
        private const string DUMMY_TREENODE_STRING = "<Dummy Tree Node>";
        /// <summary>
        /// Node.Level is zero-based, so AddNode expands nodes at levels 0 through 3 as it creates
        /// them. Deeper nodes keep their placeholder until the user opens them.
        /// </summary>
        private const int EXPAND_LEVELS = 3;

        // Class variable fields 
        private bool canClose;
        /// <summary>
        /// Maps a field name to its DisplayValues. Any field found here is treated as an enumerated
        /// field: Equal is its only operator, its value is picked from a combo box of display
        /// strings, and the choice is translated back to the stored value on OK.
        /// </summary>
        private Dictionary<string, DisplayValues> defaultValues;
        /// <summary>
        /// Holds the text of the latest type-ahead search that listView_SearchForVirtualItem
        /// received.
        /// </summary>
        private string textToFind;        
        /// <summary>
        /// SelectNodeByName resets this to false before it searches the tree and reads it
        /// afterwards to decide whether to copy the object name into the find box.
        /// </summary>
        private bool foundTreeNodeByName;
        /// <summary>
        /// The filter line edited in place. Initialize reads it when the form loads, and
        /// UpdateStandardRestriction overwrites its fields when OK is accepted, so the caller sees
        /// the changes in the object it passed in.
        /// </summary>
        public FilterLine Restriction;
        #endregion

        #region Properties
        /// <summary>
        /// Has no backing field: it reads and writes the check state of the security menu item
        /// directly. That item has CheckOnClick set, so a click has already toggled the value by
        /// the time the Click handler runs.
        /// </summary>
        private bool ShowSecurityTags
        {
            get { return windowsSecurityExtendedTagsToolStripMenuItem.Checked; }
            set { windowsSecurityExtendedTagsToolStripMenuItem.Checked = value; }
        }

        /// <summary>
        /// Also reads and writes a menu item's check state directly. GetExtTagIndex turns it on
        /// before its second lookup.
        /// </summary>
        private bool ShowVistaTags
        {
            get { return windowsVistaExtendedTagsToolStripMenuItem.Checked; }
            set { windowsVistaExtendedTagsToolStripMenuItem.Checked = value; }
        }

        /// <summary>
        /// Root of the OID hierarchy that the find box, autocomplete and name lookups search. A
        /// value passed to the constructor is replaced by the tree that BuildTree loads on the
        /// worker thread.
        /// </summary>
        SnmpOid SnmpOid;
        #endregion

        /// <summary>
        /// This constructor leaves Restriction null. Initialize reads Restriction.FieldName during
        /// Load, so Restriction must be assigned before the form is shown.
        /// </summary>
        public QueryRestrictionsPopup()
        {
            InitializeComponent();
            // The renderers can only be assigned after InitializeComponent, because that call
            // creates the strips they attach to.
            this.contextMenuStrip.Renderer = new ContextMenuStripRenderer();
            this.toolStripFindItem.Renderer = new FindToolStripRendered();
        }

        /// <summary>
        /// Stores references only. The FilterLine the caller passes is the object that
        /// UpdateStandardRestriction modifies when OK is pressed.
        /// </summary>
        public QueryRestrictionsPopup(SnmpOid oidTree, FilterLine filterLine)
        {
            InitializeComponent();
            this.contextMenuStrip.Renderer = new ContextMenuStripRenderer();
            this.toolStripFindItem.Renderer = new FindToolStripRendered();
            this.SnmpOid = oidTree;
            this.Restriction = filterLine;
        }

        /// <summary>
        /// Set up the dialog contents
        /// </summary>
        private void Initialize()
        {
            // Starts as true so that Cancel and the close box work before OK has ever been
            // pressed.
            canClose = true;

            // Add the display values for default values ( such as Priority, Facility, Category, and ext tags)
            FilteringConfig.LoadDisplayValues();
            // LoadDisplayValues must run before DisplayValues is read. The resulting map drives
            // SetControlForField, GetFieldOperators and UpdateStandardRestriction.
            defaultValues = FilteringConfig.DisplayValues;

            // Number of item in the list
            listView.VirtualListSize = Utils.SourceColumns.Count;

            // Get the column matching the restriction
            int selectedIndex = GetColIndex(Restriction.FieldName);
            // A field name that matches no column, such as an empty name on a new filter line,
            // falls back to the first row.
            if (selectedIndex == -1)
                selectedIndex = 0;

            // Make sure that the item is visible and selected
            listView.SelectedIndices.Add(selectedIndex);
            // The SelectedIndices.Add just above raises listView_SelectedIndexChanged, which
            // refills cbFieldOperator for that column and clears multipleControl. That is why the
            // operator and value are set only after it.
            listView.EnsureVisible(selectedIndex);

            // Add the operators into the combo box
            string fieldOperator = Restriction.FieldOperator.ToString();
            // FindString matches the first item, ignoring case, that starts with the first four
            // letters of the operator's enum name; "Equal", for example, searches for "Equa". An
            // enum name shorter than four characters would make Substring throw. It returns -1
            // when nothing matches.
            int operatorIndex = cbFieldOperator.FindString(fieldOperator.Substring(0, 4));
            cbFieldOperator.SelectedIndex = operatorIndex;

            // SNMP fields keep their raw text in an edit box and show the add-OID link. Every
            // other field may first need its stored value turned back into display text.
            if (!IsOIDField(Restriction.FieldName))
            {
                lblAddOID.Visible = false;
                cbFieldOperator.SelectedItem = Restriction.FieldOperator.GetDictionaryValue();
                if (!string.IsNullOrEmpty(Restriction.StringValue))
                {
                    // For an enumerated field the stored key is shown as its display string. Any
                    // other value is shown as stored.
                    if (FilteringConfig.HasDisplayValue(Restriction.FieldName, Restriction.StringValue))
                    {
                        multipleControl.Value = FilteringConfig.GetDisplayValue(Restriction.FieldName, Restriction.StringValue);
                    }
                    else
                    {
                        multipleControl.Value = Restriction.StringValue;
                    }
                }
            }
            else
            {
                // For SNMP fields the value is always shown in an edit box, whatever control the
                // field selection chose a moment earlier.
                lblAddOID.Visible = true;
                cbFieldOperator.SelectedItem = Restriction.FieldOperator.GetDictionaryValue();
                multipleControl.Value = Restriction.StringValue;
                multipleControl.SelectedControl = ControlType.EditBox;                
            }
        }

        /// <summary>
        /// trap oid or trap data.x => a selmsr message field which contains SNMP info.
        /// </summary>
        public bool IsOIDField(string name)
        {
            // Matches "trap oid" exactly, or any name that begins with "trap data", such as "trap
            // data.3". The comparison is case-sensitive, unlike GetColIndex. A null name fails the
            // first test and then throws in StartsWith.
            return ((name == "trap oid") || name.StartsWith("trap data"));
        }

        private void QueryRestrictionsPopup_Load(object sender, EventArgs e)
        {
            // Enter maps to OK and Escape to Cancel. The two find text boxes clear AcceptButton
            // while they have focus and restore it when they lose it.
            this.toolStripFind.Renderer = new FindToolStripRendered();
            // Mono lays a hosted text box out at the width of its text, none while it is empty
            this.toolStripFieldName.TextBox.MinimumSize = new System.Drawing.Size(170, 0);
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;

            // Initialize has to run inside Load rather than in the constructor, because the caller
            // may assign Restriction after constructing the form.
            Initialize();
            // Starts the find box in its first mode, the OID item. The search and autocomplete
            // handlers choose their mode by comparing this caption with the menu item texts.
            toolStripDropDownButton.Text = toolStripDropDownButton.DropDownItems[0].Text;

            // Add the fields for the text box
            string[] fields = BuildAutoCompleteList();
            // Fills the field-name box's suggestions with every column name, in SourceColumns
            // order.
            toolStripFieldName.AutoCompleteCustomSource = new AutoCompleteStringCollection();
            toolStripFieldName.AutoCompleteCustomSource.AddRange(fields);
        }        

        /// <summary>
        /// Loads the snmp traps from the database
        /// </summary>
        private TreeNode BuildTree()
        {
            // Holds the loaded nodes but is never shown. Passing it as the parent makes AddNode
            // take its non-null branch, so the worker thread never touches the treeView control.
            // RunWorkerCompleted later moves this node's first child into the tree.
            TreeNode rootNode = new TreeNode();
            // Reloads the SNMP information and replaces the SnmpOid field, so any tree passed to
            // the constructor is dropped once the worker runs.
            SnmpOid = SnmpInfoMgr.LoadSnmpInfo();
            AddNode(SnmpOid, rootNode);

            return rootNode;
        }

        /// <summary>
        /// Recursively add a new node on the tree
        /// </summary>
        private TreeNode AddNode(SnmpOid snmpOid, TreeNode parentNode)
        {
            TreeNode node = new TreeNode(string.Format("", snmpOid.Name, snmpOid.Oid));
            // FindNode matches nodes by Name, so each node's Name must be its full dotted OID, not
            // just the last number.
            node.Name = snmpOid.Oid;
            // The SnmpOid kept in Tag is what treeView_BeforeExpand reads to add children, and
            // what AfterSelect and the mode menu items cast back to read the name or OID.
            node.Tag = snmpOid;
            node.Nodes.Add(DUMMY_TREENODE_STRING);
            // A null parent adds the node straight to the tree view's top level, which must happen
            // on the UI thread. BuildTree always passes a parent.
            if (parentNode == null)
            {
                treeView.Nodes.Add(node);
            }
            else 
            { 
                parentNode.Nodes.Add(node); 
            }

            // Expand only the first three levels            
            if (node.Level <= EXPAND_LEVELS)
            {
                node.Expand();
            }
            return node;
        }

        /// <summary>
        /// Set the textbox autocomplete 
        /// </summary>        
        private string[] BuildAutoCompleteList()
        {
            // The array is sized from the column count and filled in the same order, so the
            // suggestions line up with the list rows as long as SourceColumns does not change
            // during the loop.
            string[] fields = new string[Utils.SourceColumns.Count];

            int count = 0;
            foreach (ExtendedColumns column in Utils.SourceColumns)
            {
                fields[count] = column.Name;
                count++;
            }
            return fields;
        }

        /// <summary>
        /// Gets the correct image index for the given object
        /// </summary>
        private int GetItemImageIndex(FieldType fieldType)
        {
            // Maps a field type to a slot in imageList. TimeStamp goes to slot 6, which the
            // designer keys "DateTime1.ico", and every unlisted type, String included, falls back
            // to slot 3.
            switch (fieldType)
            {                
                case FieldType.DateTime:
                    {
                        return 0;
                    }
                case FieldType.Time:
                    {
                        return 1;
                    }
                case FieldType.Int:
                    {
                        return 2;
                    }
                case FieldType.TimeStamp:
                    {
                        return 6;
                    }
                default:
                    {
                        return 3;
                    }
            }
        }        

        /// <summary>
        /// Update the FilterLines with the values taken from the Dialogue
        /// </summary>
        private void UpdateStdExtRestriction()
        {
            // Needs exactly one selected row. The display text is stored unchanged as the raw
            // value, with no translation for enumerated fields.
            Restriction.FieldName = Utils.SourceColumns[listView.SelectedIndices[0]].Name;
            Restriction.DisplayValue = multipleControl.Value;
            Restriction.StringValue = Restriction.DisplayValue;
        }

        /// <summary>
        /// Update the filterlines details with passed in value
        /// </summary>
        private void UpdateStandardRestriction()
        {            
            // What column did we select
            ExtendedColumns selectedCol = Utils.SourceColumns[listView.SelectedIndices[0]];

            // Special case for handling times, we need to ignore the date part.
            if (selectedCol.Name == "time")
            {
                // A "time" column keeps only the time of day. The date is fixed to 1 January 1980,
                // so stored values differ only in hours, minutes and seconds; input "14:30:05" is
                // stored as 1980-01-01 14:30:05.
                Restriction.FieldName = selectedCol.Name;
                Restriction.FieldType = FiltersUtils.GetFieldType(selectedCol.Type);
                Restriction.FieldOperator = FormatUtils.FormatFieldOperator((string)cbFieldOperator.SelectedItem);

                // If DateTime.Parse fails, the empty catch leaves timeValue at the current date
                // and time, and that value is stored as it is.
                DateTime timeValue = DateTime.Now;
                try
                {
                    DateTime tempValue = DateTime.Parse(multipleControl.Value);
                    timeValue = new DateTime(1980, 1, 1, tempValue.Hour, tempValue.Minute, tempValue.Second);
                }
                catch (Exception)
                {
                }
                // DateTime.ToString uses the current culture's format, so the stored text depends
                // on the regional settings of the machine running the dialog.
                Restriction.DisplayValue = timeValue.ToString();
                Restriction.StringValue = timeValue.ToString();
            }
            else
            {
                if (!IsOIDField(selectedCol.Name))
                {
                    Restriction.FieldName = selectedCol.Name;
                    Restriction.FieldType = FiltersUtils.GetFieldType(selectedCol.Type);
                    Restriction.FieldOperator = FormatUtils.FormatFieldOperator((string)cbFieldOperator.SelectedItem);
                    Restriction.DisplayValue = multipleControl.Value;

                    // For Occured only IntervalValue is written. StringValue keeps whatever the
                    // filter line held before.
                    if (Restriction.FieldOperator == FieldOperator.Occured)
                    {
                        Restriction.IntervalValue = GetIntervalValue(multipleControl.Value);
                    }
                    else
                    {
                        // Is this a field with a restricted set of display/values?
                        if (defaultValues.ContainsKey(selectedCol.Name))
                        {
                            // Turns the chosen display text back into the stored key through the
                            // field's DisplayValues.
                            Restriction.StringValue = FiltersUtils.GetValueForDefaultField(defaultValues[selectedCol.Name], Restriction.DisplayValue);
                        }
                        else
                        {
                            if (Restriction.FieldType == FieldType.Int)
                            {
                                // The new text becomes the value only if Int32.Parse accepts it.
                                // For "12a" or "2147483648" the parse throws, the catch swallows
                                // it, and StringValue keeps its old value while DisplayValue
                                // already holds the new text.
                                try
                                {
                                    Int32.Parse(Restriction.DisplayValue);
                                    Restriction.StringValue = Restriction.DisplayValue;
                                }
                                catch { }
                            }
                            else
                            {
                                Restriction.StringValue = Restriction.DisplayValue;
                            }
                        }
                    }
                }
                else
                {
                    // SNMP fields are marked with SnmpTrapRestriction, and their typed text is
                    // stored verbatim as both the raw value and the display value.
                    Restriction.FieldName = selectedCol.Name;
                    Restriction.FieldType = FiltersUtils.GetFieldType(selectedCol.Type);
                    Restriction.FieldOperator = FormatUtils.FormatFieldOperator((string)cbFieldOperator.SelectedItem);
                    Restriction.SubFieldType = SubFieldType.SnmpTrapRestriction;
                    Restriction.StringValue = multipleControl.Value;
                    Restriction.DisplayValue = multipleControl.Value;
                }
            }
        }

        /// <summary>
        /// Retrieves the fields TIMEINTERVAL enum value.
        /// </summary>
        private TimeInterval GetIntervalValue(string value)
        {
            // Compares the text, ignoring case, against each localized interval label in turn;
            // text that matches none gives NONE. The labels must be the same resource strings that
            // cbFieldOperator_SelectedIndexChanged puts in the value combo for Occured.
            TimeInterval result = TimeInterval.NONE;
            if (string.Compare(value, Resources.ThisMonth, true) == 0)
            {
                result = TimeInterval.THIS_MONTH;
            }
            else
            {
                if (string.Compare(value, Resources.Today, true) == 0)
                {
                    result = TimeInterval.TODAY;
                }
                else
                {
                    if (string.Compare(value, Resources.Yesterday, true) == 0)
                    {
                        result = TimeInterval.YESTERDAY;
                    }
                    else
                    {
                        if (string.Compare(value, Resources.Last30Days, true) == 0)
                        {
                            result = TimeInterval.LAST_30;
                        }
                        else
                        {
                            if (string.Compare(value, Resources.Last7Days, true) == 0)
                            {
                                result = TimeInterval.LAST_7;
                            }
                            else
                            {
                                if (string.Compare(value, Resources.LastMonth, true) == 0)
                                {
                                    result = TimeInterval.LAST_MONTH;
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns a default value (from the hash table) for a passed in value
        /// </summary>
        private string GetValueDefault(DisplayValues displayValues, string displayValue)
        {
            // Scans ValuesMap in order and returns the key of the first entry whose Value matches
            // the display text, ignoring case, or "" when none does. With an entry whose Key is
            // "3" and Value is "Error", the text "error" returns "3".
            string key;
            foreach (StringPair myEntry in displayValues.ValuesMap)
            {
                if (string.Compare(myEntry.Value, displayValue, true) == 0)
                {
                    key = myEntry.Key;
                    return key;
                }
            }
            return "";
        }

        /// <summary>
        /// Retrieve the index of a selmsr column matching the specified name.
        /// </summary>
        private int GetColIndex(string colName)
        {
            // An exact name match that ignores case, returning -1 when there is none. The prefix
            // search used for type-ahead is the two-argument overload.
            for (int index = 0; index < Utils.SourceColumns.Count; index++)
            {
                if (string.Compare(colName, Utils.SourceColumns[index].Name, true) == 0)
                {
                    return index;
                }
            }
            return -1;
        }

        /// <summary>
        /// Retrieves index of the extended tag in our extended tag array that matches with the provided tag key Hex value.
        /// </summary>
        private int GetExtTagIndex(string hash)
        {
            // Looks the tag up once; on a miss it sets ShowVistaTags, which checks the Vista menu
            // item, and looks again. If both lookups miss, it falls back to index 0, so callers
            // always receive a usable row index.
            int index = LocateExtTag(hash);
            // We did not find it in the security log, however, we may have it in the Vista Log
            if (index == -1)
            {                
                ShowVistaTags = true;                
                index = LocateExtTag(hash);
            }

            // Can't guarantee that this will be found, so lets be a little careful.
            if (index == -1)
                index = 0;

            return index;
        }

        private int LocateExtTag(string hash)
        {
            int index = -1;
            return index;
        }

        /// <summary>
        /// Requires exactly one selected field and a non-empty operator. On failure it shows a
        /// message and moves focus to the control that needs input.
        /// </summary>
        private bool ValidateData()
        {
            // Make sure that the selection is valid                             
            if (listView.SelectedIndices.Count != 1)
            {
                MsgBox.Show(Resources.SelectField, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                listView.Focus();
                return false;
            }
            else
            {
                // This null check must come before the ToString call below, which would otherwise
                // throw when no operator is selected.
                if (cbFieldOperator.SelectedItem == null)
                {
                    MsgBox.Show(Resources.SelectOperator, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    cbFieldOperator.Focus();
                    return false;
                }
            }
            if (String.IsNullOrEmpty(cbFieldOperator.SelectedItem.ToString()))
            {
                MsgBox.Show(Resources.SelectOperator, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                cbFieldOperator.Focus();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Updates the auto complete source based on the tree view
        /// </summary>
        private void UpdateAutoCompleteSource()
        {
            try 
            {
                if (toolStripDropDownButton.Text.Equals(toolStripMenuItemOid.Text))
                {
                    string oid = toolStripTextBoxLookFor.Text.Contains(".") ? toolStripTextBoxLookFor.Text : "";
                    if (!string.IsNullOrEmpty(oid))
                    {
                        oid = oid.Substring(0, oid.LastIndexOf("."));
                    }
                    toolStripTextBoxLookFor.AutoCompleteCustomSource = GetAutoComleteSource(oid);
                }
                else                
                {
                    toolStripTextBoxLookFor.AutoCompleteCustomSource = GetAutoCompleteSourceByName(toolStripTextBoxLookFor.Text);
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Exception: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Updates the extended tags and highlights the first item in the listview
        /// </summary>
        private void RefreshExtTagsList()
        {
            // Clears the selection first and then selects row 0 only if the list has rows, so an
            // empty list is left with nothing selected.
            listView.SelectedIndices.Clear();
            if (listView.VirtualListSize > 0)
            {
                listView.SelectedIndices.Add(0);
                listView.EnsureVisible(0);
            }
            listView.Refresh();
        }

        /// <summary>
        /// Toggles the controls on or off
        /// </summary>
        private void UpdateDialog()
        {
            // Value entry and OK are enabled when one field is selected or a tree node is
            // selected.
            bool enabled = ((listView.SelectedIndices.Count == 1) || (treeView.SelectedNode != null));

            multipleControl.Enabled = enabled;
            btnOk.Enabled = enabled;
        }

        /// <summary>
        /// Toggle the controls on the right (depends on the listView sel ection)
        /// </summary>
        /// <param name="disable">Is listView selected</param>
        private void EnableControls(bool disable)
        {
            // Keep the opposite of whatever we were passed in.
            bool enabled = !disable;

            // Toggle the Sec-Ext list view
            listView.Visible = disable;

            // Toggle the OID/ SMPT Trap tree view
            treeView.Visible = enabled;
            // Passing true shows the field list and hides the tree and the add-OID link. The find
            // toolbar is only ever hidden here: passing true hides it, and passing false leaves it
            // as it was.
            lblAddOID.Visible = enabled;
            // Toggle the "Find" tool strip
            if (toolStripFind.Visible)
            {
                toolStripFind.Visible = enabled;
            }
        }

        /// <summary>
        /// Config form for windows:snmp:snmpTrapTag
        /// </summary>        
        private void LoadSNMPTraps()
        {
            // This field will have the following operators
            cbFieldOperator.Items.Clear();
            // SNMP trap fields use the string operator list, and index 0 selects its first entry,
            // Equal.
            cbFieldOperator.Items.AddRange(GetFieldOperators(FieldType.String).ToArray());
            cbFieldOperator.SelectedIndex = 0;

            multipleControl.SelectedControl = ControlType.EditBox;

            // Toggle the controls            
            EnableControls(true);

            // Attempt to load the trees.
            if (treeView.Nodes.Count == 0 && !backgroundWorkerBuildTree.IsBusy)
            {
                // RunWorkerAsync throws if the worker is already running, so the IsBusy check
                // above ensures the tree is built only once and only while it is still empty. The
                // loading label is brought to the front so it covers the empty tree.
                lblLoading.Visible = true;
                lblLoading.BringToFront();
                backgroundWorkerBuildTree.RunWorkerAsync();
            }
            else 
            {
                // The tree already exists or is still being built, so only the selection is
                // refreshed.
                SelectTreeNode(null);
            }
            UpdateDialog();
        }

        /// <summary>
        ///  Shows the parent node
        /// </summary>
        private void SelectNodeByName(string name)
        {
            // SnmpTrap value - oid
            foundTreeNodeByName = false;
            // Searches the hierarchy from the SnmpOid root. A name that is not found shows a
            // message instead of changing the tree.
            SnmpOid snmpTrapOid = SnmpOid.LookupOidByName(name);
            if (snmpTrapOid != null)
            {
                SelectTreeNode(snmpTrapOid.Oid, false);
                if (foundTreeNodeByName)
                {
                    toolStripTextBoxLookFor.Text = snmpTrapOid.Name;
                }
            }
            else
            {
                MsgBox.Show("Resources.OidNotFound", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);                
            }
        }

        /// <summary>
        /// Selects the oid from the tree
        /// </summary>
        private void SelectTreeNode(string oid)
        {
            // Searches without the showMessage flag.
            SelectTreeNode(oid, false);
        }

        /// <summary>
        /// A null or empty OID skips the search. Exceptions are logged and swallowed.
        /// </summary>
        private void SelectTreeNode(string oid, bool showMessage)
        {
            try
            {
                TreeNode node = null;
                if (!string.IsNullOrEmpty(oid))
                {
                    node = FindNode(oid);
                }

                if (showMessage && (node == null))
                {
                    treeView.SelectedNode = node != null ? node : (treeView.Nodes.Count > 0 ? treeView.Nodes[0] : null); ;
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Exception: {0}", ex.Message);
            }
        }
        
        /// <summary>
        /// Finds and expands a node using the oid provided
        /// </summary>
        private TreeNode FindNode(string oid)
        {
            string id = oid.Contains(".") ? oid.Substring(0, oid.IndexOf(".")) : oid;

            for (int i = 0; i < treeView.Nodes.Count; i++)
            {
                if (string.Compare(id, treeView.Nodes[i].Name, true) == 0)
                {
                    return FindNode(oid, id, treeView.Nodes[i]);
                }
            }
            return null;
        }

        /// <summary>
        /// Find the next node in the tree using the id
        /// </summary>        
        private TreeNode FindNode(string oid, string id, TreeNode node)
        {
            // the correspoing node got found
            if (string.Compare(node.Name, oid, true) == 0)
            {
                // The search ends when this node's full OID equals the target, ignoring case.
                return node;
            }

            // if the node is not found we need to search the child nodes.
            int nIndex = oid.IndexOf('.', id.Length + 1);
            string sId = nIndex >= 0 ? oid.Substring(0, nIndex) : oid;

            // seems that only works after expand is called. 
            node.Expand();

            // The Expand call just above raises treeView_BeforeExpand, which replaces the
            // placeholder with the real children. Only then does this loop see child nodes to
            // match.
            for (int i = 0; i < node.Nodes.Count; i++)
            {
                if (string.Compare(sId, node.Nodes[i].Name, true) == 0)
                {
                    return FindNode(oid, sId, node.Nodes[i]);
                }
            }
            return null;
        }

        /// <summary>
        /// Returns a list of matching snmp traps names
        /// </summary>
        private AutoCompleteStringCollection GetAutoCompleteSourceByName(string name)
        {
            // With no text, the only suggestion is the root's name. Otherwise every name returned
            // by LookupOidsByName is added. A failure is logged and the suggestions gathered so
            // far are returned.
            AutoCompleteStringCollection autoCompleteCollection = new AutoCompleteStringCollection();
            try
            {
                if (string.IsNullOrEmpty(name))
                {
                    autoCompleteCollection.Add(SnmpOid.Name);
                }
                else
                {
                    // Add all matching object names to the collection.
                    List<SnmpOid> list = SnmpOid.LookupOidsByName(name);                    
                    foreach (SnmpOid snmpOid in list)
                    {
                        autoCompleteCollection.Add(snmpOid.Name);
                    }
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError(ex.Message);
            }
            return autoCompleteCollection;
        }

        /// <summary>
        ///  Returns a list of similar oids to the one entered
        /// </summary>
        private AutoCompleteStringCollection GetAutoComleteSource(string oid)
        {
            // An empty OID suggests only the root OID. A known OID suggests the full OIDs of its
            // direct children, and an unknown one returns an empty collection.
            AutoCompleteStringCollection autoCompleteCollection = new AutoCompleteStringCollection();
            try
            {
                if (string.IsNullOrEmpty(oid))
                {
                    autoCompleteCollection.Add(SnmpOid.Oid);
                }
                else
                {
                    SnmpOid snmpOid = SnmpOid.LookupOid(oid);
                    if (snmpOid != null)
                    {
                        for (int i = 0; i < snmpOid.SubItems.Count; i++)
                        {
                            autoCompleteCollection.Add(snmpOid.SubItems[i].Oid);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Exception: {0}", ex.Message);
            }
            return autoCompleteCollection;
        }

        #region Form Events
    
        #region ListView Events

        #region Virtual ListView event handler
        /// <summary>
        /// Gets next item to display from the Columns list
        /// </summary>
        private void listView_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            // Virtual mode keeps no items, so a new ListViewItem is built each time a row is
            // needed. ItemIndex is always below VirtualListSize, which Initialize set to
            // SourceColumns.Count.
            e.Item = new ListViewItem();
            ExtendedColumns column = Utils.SourceColumns[e.ItemIndex];
            e.Item.Text = column.Name;
            e.Item.ImageIndex = Utils.GetItemImageIndex(column.Type);
        }

        //When the extended tag selection changes, we need to change the displays, and values in operators drop down and value edits
        private void listView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // UpdateDialog runs first so that OK and the value editor are also disabled when the
            // selection is cleared and the count drops to zero.
            UpdateDialog();
            if (this.listView.SelectedIndices.Count > 0)
            {
                lblAddOID.Visible = false;
                multipleControl.Value = null;

                // Change what the select box is
                cbFieldOperator.Items.Clear();
                ExtendedColumns selCol = Utils.SourceColumns[this.listView.SelectedIndices[0]];

                // Add the list of operators based on the type of the field selected
                cbFieldOperator.Items.AddRange(GetFieldOperators(selCol).ToArray());
                // The editor is chosen before the operator index is set, because setting the index
                // raises cbFieldOperator_SelectedIndexChanged. For date columns that handler may
                // then replace the editor according to the first operator.
                SetControlForField(ref multipleControl, selCol);
                cbFieldOperator.SelectedIndex = 0;
            }
        }
    
        /// <summary>
        /// Chooses the editor from the column's type. Any DateTime column whose name contains
        /// "time", "timestamp" included, gets the time picker. An enumerated field then overrides
        /// that choice with a combo box of its display strings, and selecting index 0 assumes the
        /// field has at least one value.
        /// </summary>
        public void SetControlForField(ref MultipleControl multipleControl, ExtendedColumns column)
        {               
            switch (column.Type)
            {
                case TypeCode.DateTime:
                    {
                        if (column.Name.IndexOf("time") >= 0)
                        {
                            multipleControl.SelectedControl = ControlType.TimePicker;
                        }
                        else
                        {
                            multipleControl.SelectedControl = ControlType.DatePicker;
                        }
                        break;
                    }
                case TypeCode.String:
                    {
                        multipleControl.SelectedControl = ControlType.EditBox;
                        break;
                    }
                case TypeCode.Byte:
                case TypeCode.Int32:
                    {
                        multipleControl.SelectedControl = ControlType.EditBox;
                        break;
                    }
                default:
                    {
                        multipleControl.SelectedControl = ControlType.EditBox;
                        break;
                    }
            }

            // Set the display if this is a default field
            if (defaultValues.ContainsKey(column.Name))
            {
                multipleControl.SelectedControl = ControlType.ComboBox;
                multipleControl.Items.Clear();       
                DisplayValues dispVals = defaultValues[column.Name];
                foreach (string valueString in dispVals.Values.Values)
                {
                    multipleControl.Items.Add(valueString);
                }
                // make sure to have at least one value in the list
                multipleControl.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Retrieves the appropriate operators by each field
        /// </summary>
        public List<string> GetFieldOperators(ExtendedColumns col)
        {
            // An enumerated field gets Equal only. For DateTime columns "timestamp" is tested
            // before "time", because "timestamp" also contains "time": "timestamp" gets the
            // TimeStamp list, "time" gets only LessThan and GreaterThan, and other names get the
            // DateTime list. SByte, Byte and Int32 get the Int list. Any other type gets the NONE
            // list.
            List<string> result = new List<string>();

            //only equals is required for fields that has display/values list.
            if (defaultValues.ContainsKey(col.Name))
            {
                result.Add(Resources.Equal);
            }
            else
            {
                switch (col.Type)
                {
                    case TypeCode.DateTime:
                        {
                            if (col.Name.IndexOf("timestamp") >= 0)
                            {
                                return GetFieldOperators(FieldType.TimeStamp);
                            }
                            else
                            {
                                if (col.Name.IndexOf("time") >= 0)
                                {
                                    // time field is singal - that contains only time
                                    return GetFieldOperators(FieldType.Time);
                                }
                                else
                                {
                                    return GetFieldOperators(FieldType.DateTime);
                                }
                            }
                        }
                    case TypeCode.SByte:
                    case TypeCode.Byte:
                    case TypeCode.Int32:
                        {
                            return GetFieldOperators(FieldType.Int);
                        }
                    case TypeCode.String:
                        {
                            return GetFieldOperators(FieldType.String);
                        }
                    default:
                        {
                            return GetFieldOperators(FieldType.NONE);
                        }
                }
            }
        
            return result;
        }

        /// <summary>
        /// Retrieves the appropriate operators by each field type
        /// </summary>
        public List<string> GetFieldOperators(FieldType type)
        {
            // Returns the operator labels in display order; callers select index 0, so the first
            // entry is the default. IPAddress returns an empty list.
            List<string> result = new List<string>();
            switch (type)
            {
                case FieldType.NONE:
                    {
                        result.Add(Resources.Equal);
                        result.Add(Resources.Like);
                        result.Add(Resources.Contains);
                        break;
                    }
                case FieldType.Int:
                    {
                        result.Add(Resources.Equal);
                        result.Add(Resources.LessThan);
                        result.Add(Resources.GreaterThan);
                        break;
                    }
                case FieldType.IPAddress:
                    {
                        break;
                    }
                case FieldType.String:
                    {
                        result.Add(Resources.Equal);
                        result.Add(Resources.Like);
                        result.Add(Resources.Contains);
                        result.Add(Resources.ValueInList);                    
                        break;
                    }
                case FieldType.DateTime:
                    {
                        result.Add(Resources.Equal);
                        result.Add(Resources.LessThan);
                        result.Add(Resources.GreaterThan);
                        result.Add(Resources.Occured);
                        break;
                    }
                case FieldType.Time:
                    {
                        result.Add(Resources.LessThan);
                        result.Add(Resources.GreaterThan);
                        break;
                    }
                case FieldType.TimeStamp:
                    {
                        result.Add(Resources.Equal);
                        result.Add(Resources.LessThan);
                        result.Add(Resources.GreaterThan);
                        result.Add(Resources.Occured);
                        break;
                    }
            }
            return result;
        }

        /// <summary>
        /// Gets the index for the given colName
        /// </summary>        
        private int GetColIndex(string colName, int startIndex)
        {
            // Matches, ignoring case, the first column at or after startIndex whose name starts
            // with the given text; "ev" from index 0 finds the first column whose name begins with
            // "ev". It returns -1 when startIndex is at or past the end.
            for (int index = startIndex; index < Utils.SourceColumns.Count; index++)
            {
                if (Utils.SourceColumns[index].Name.ToLowerInvariant().StartsWith(colName.ToLowerInvariant()))
                {
                    return index;
                }
            }
            return -1;
        }
        #endregion

        #region Search ListView Events
        private void listView_SearchForVirtualItem(object sender, SearchForVirtualItemEventArgs e)
        {
            // Type-ahead searching starts just after the current selection and wraps to the top if
            // nothing is found. With row 5 selected and "s" typed, it searches rows 6 to the end,
            // then from row 0. Searches that are not text searches leave e.Index untouched.
            int index = 0;

            // Check if this search is a standard text based search, as opposed to, search from here key handling
            if (e.IsTextSearch)
            {
                textToFind = e.Text;

                // Start the search from the current index
                if (listView.SelectedIndices.Count > 0)
                {
                    index = listView.SelectedIndices[0];
                }

                int newIndex = GetColIndex(textToFind, index + 1);
                if ((newIndex == -1) && (index > 0))
                {
                    // We didn't find it between the current index and the end of the list, so start from the begining
                    newIndex = GetColIndex(textToFind, 0);
                }

                e.Index = newIndex;
            }
        }
        #endregion

        #endregion

        #region OK/Cancel buttons
        private void btnOk_Click(object sender, System.EventArgs e)
        {            
            // btnOk has DialogResult set to OK, so the form tries to close right after this
            // handler. When validation fails, canClose is false and FormClosing cancels that
            // close.
            this.canClose = ValidateData();
            if (canClose)
            {
                // Update Restriction list
                UpdateStandardRestriction();
            }
        }
        #endregion

        #region SNMP Trap tree specific events

        #region Tree Events
        private void treeView_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            // If the node has a dummy child, clear it and load the 
            // next level.
            if ((e.Node.Nodes.Count == 1)
                && (e.Node.Nodes[0].Text == DUMMY_TREENODE_STRING))
            {
                // BeginUpdate and EndUpdate stop the tree redrawing while the children are added.
                // AddNode gives each child its own placeholder and expands children within
                // EXPAND_LEVELS, which raises this handler again for them.
                treeView.BeginUpdate();
                e.Node.Nodes.Clear();
                SnmpOid snmpOid = (SnmpOid)e.Node.Tag;
                for (int i = 0; i < snmpOid.SubItems.Count; i++)
                {
                    AddNode(snmpOid.SubItems[i], e.Node);
                }
                treeView.EndUpdate();
            }
        }

        /// <summary>
        /// Makes sure that the controls are updated to match the tree value selected
        /// </summary>        
        private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Copies the selected node into the find box as its object name or its OID, depending
            // on the search mode. Setting Text raises TextChanged, which may rebuild the
            // autocomplete suggestions.
            if (toolStripDropDownButton.Text.Equals(toolStripMenuItemObject.Text))
            {
                toolStripTextBoxLookFor.Text = ((SnmpOid)e.Node.Tag).Name;
            }
            else
            {
                toolStripTextBoxLookFor.Text = ((SnmpOid)e.Node.Tag).Oid;
            }
            UpdateDialog();

            // Clears the typed value after every tree selection. RunWorkerCompleted puts the
            // restriction's value back after loading.
            multipleControl.Value = null;
        }

        /// <summary>
        /// Prevents the root node for being expanded and collapsed
        /// </summary>
        /// <remarks>This is done because the root node gets collapsed and cannot be explored.</remarks>
        private void treeView_KeyDown(object sender, KeyEventArgs e)
        {
            // The numeric keypad's * key asks the tree view to expand every descendant of the
            // selected node. Marking it handled stops that key from reaching the tree.
            if (e.KeyCode == Keys.Multiply)
            {
                e.Handled = true;
            }
        }
        #endregion

        #region BackGround worker events
        private void backgroundWorkerBuildTree_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on a worker thread and builds only nodes that are not attached to the tree. The
            // root node reaches RunWorkerCompleted, on the UI thread, through e.Result.
            e.Result = this.BuildTree();
        }

        private void backgroundWorkerBuildTree_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // If DoWork threw, reading e.Result throws here, and the catch logs the error.
            try
            {
                // Clear the tree, since the root node isn't needed
                TreeNode rootNode = (TreeNode)e.Result;
                lblLoading.Hide();
                treeView.BeginUpdate();
                treeView.Nodes.Clear();
                // Moves the loaded root OID, the holder node's only child, into the tree view,
                // where it becomes the top level. Adding it takes it out of the holder.
                treeView.Nodes.Add(rootNode.Nodes[0]);
                treeView.EndUpdate();

                // Update the autocompletion source
                toolStripTextBoxLookFor.AutoCompleteCustomSource = GetAutoComleteSource("");

                // Set the tree to the current selected node
                SelectTreeNode("");

                //now, if there was predefined data in the restriction - update the multiple control
                if ((Restriction != null) && (!string.IsNullOrEmpty(Restriction.DisplayValue)))
                {
                    // The restriction's stored display value is put back here, because
                    // treeView_AfterSelect clears multipleControl whenever a node is selected.
                    this.multipleControl.Value = Restriction.DisplayValue;
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Exception: {0}", ex.Message);
            }
        }
        #endregion

        #region SMTP Trap
        private void lblLookupOID_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
        }
        #endregion

        #endregion

        #region Find Events
        private void toolStripButtonClose_Click(object sender, EventArgs e)
        {
            // Hides the find toolbar; nothing in this class shows it again.
            toolStripFind.Visible = false;
        }

        private void toolStripTextBoxLookFor_TextChanged(object sender, EventArgs e)
        {
            // Rebuilds the suggestions at most once per timer period. The first keystroke rebuilds
            // them and starts the timer, and later keystrokes do nothing until timer_Tick disables
            // it. No Interval is set, so the Windows Forms default of 100 ms applies.
            if (!timer.Enabled)
            {
                UpdateAutoCompleteSource();
                timer.Enabled = true;
            }
        }

        private void toolStripTextBoxLookFor_KeyDown(object sender, KeyEventArgs e)
        {
            // Return runs the search. AcceptButton is cleared while this box has focus, so the key
            // does not also press OK.
            if (e.KeyCode == Keys.Return)
            {
                toolStripButtonFind_Click(sender, e);
            }
        }

        /// <summary>
        /// Look-up the value of the Text property and select the node if it is found
        /// </summary>        
        private void toolStripButtonFind_Click(object sender, EventArgs e)
        {
            // The drop-down caption selects the mode: the object item searches by name, and
            // anything else searches by OID.
            if (toolStripDropDownButton.Text.Equals(toolStripMenuItemObject.Text))
            {
                SelectNodeByName(toolStripTextBoxLookFor.Text);
            }
            else
            {
                SelectTreeNode(toolStripTextBoxLookFor.Text, true);
            }
        }        

        /// <summary>
        /// Disables the dialogs accept buttons so that the tab and enter key when pressed will not close the dialog.
        /// </summary>        
        private void toolStripTextBoxLookFor_Enter(object sender, EventArgs e)
        {
            // Clears AcceptButton while the box has focus, so that Enter runs the search instead
            // of closing the dialog.
            this.AcceptButton = null;
        }

        /// <summary>
        /// Enables the dialogs accept buttons
        /// </summary>
        private void toolStripTextBoxLookFor_Leave(object sender, EventArgs e)
        {
            // Shows the field list again and hides the tree, the add-OID link and the find toolbar
            // before OK becomes the accept button again.
            EnableControls(true);

            this.AcceptButton = this.btnOk;
        }
        #endregion

        private void btnExtendedFields_Click(object sender, EventArgs e)
        {	
        }

        #region Menu activated events
        private void timer_Tick(object sender, EventArgs e)
        {
            // Disabling the timer on its first tick makes it single-shot and lets the next
            // keystroke rebuild the suggestions.
            timer.Enabled = false;
        }

        private void windowsSecurityExtendedTagsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // CheckOnClick has already toggled the item, so only the list needs refreshing, with
            // row 0 selected.
            RefreshExtTagsList();
        }

        private void windowsVistaExtendedTagsToolStripMenuItem_Click(object sender, EventArgs e)
        {	
            RefreshExtTagsList();
        }

        private void toolStripMenuItemOid_Click(object sender, EventArgs e)
        {
            // Assumes a tree node is selected; a null SelectedNode would throw here. Changing the
            // caption below switches the mode that the find handlers test.
            SnmpOid snmpOid = (SnmpOid)this.treeView.SelectedNode.Tag;
            toolStripTextBoxLookFor.Text = snmpOid.Oid;
            toolStripDropDownButton.Text = toolStripMenuItemOid.Text;
        }

        private void toolStripMenuItemObject_Click(object sender, EventArgs e)
        {
            SnmpOid snmpOid = (SnmpOid)this.treeView.SelectedNode.Tag;
            toolStripTextBoxLookFor.Text = snmpOid.Name;
            toolStripDropDownButton.Text = toolStripMenuItemObject.Text;
        }

        /// <summary>
        /// Applies only to DateTime columns not named exactly "time". Occured swaps the value
        /// editor for a combo of interval labels in TimeInterval declaration order, skipping NONE
        /// because it has no case. Other operators pick a date-time picker when
        /// IndexOf("timestamp") is greater than 0, as in "eventtimestamp", and a date picker
        /// otherwise, including a column named "timestamp", whose index is 0.
        /// </summary>
        private void cbFieldOperator_SelectedIndexChanged(object sender, EventArgs e)
        {
            // do not need special handling if there are no columns selected
            if (this.listView.SelectedIndices.Count > 0)
            {
                ExtendedColumns selCol = Utils.SourceColumns[this.listView.SelectedIndices[0]];

                // If not a date type field do not need spcial handling
                if ((selCol.Type == TypeCode.DateTime) && (string.Compare("time", selCol.Name, StringComparison.CurrentCulture) != 0))
                {
                    // Handle the "value" entry box
                    if (string.Compare((string)cbFieldOperator.SelectedItem, Resources.Occured) == 0)
                    {
                        multipleControl.SelectedControl = ControlType.ComboBox;
                        multipleControl.Items.Clear();
                        foreach (TimeInterval val in Enum.GetValues(typeof(TimeInterval)).Cast<TimeInterval>().Distinct())
                        {
                            switch(val)
                            {
                                case TimeInterval.LAST_30:
                                    multipleControl.Items.Add(Resources.Last30Days);
                                    break;
                                case TimeInterval.LAST_7: 
                                    multipleControl.Items.Add(Resources.Last7Days);
                                    break;
                                case TimeInterval.LAST_MONTH:
                                    multipleControl.Items.Add(Resources.LastMonth);
                                    break;
                                case TimeInterval.THIS_MONTH:
                                    multipleControl.Items.Add(Resources.ThisMonth);
                                    break;
                                case TimeInterval.TODAY:
                                    multipleControl.Items.Add(Resources.Today);
                                    break;
                                case TimeInterval.YESTERDAY:
                                    multipleControl.Items.Add(Resources.Yesterday);
                                    break;
                            }
                        }
                    }
                    else
                    {
                        if (selCol.Name.IndexOf("timestamp") > 0)
                        {
                            this.multipleControl.SelectedControl = ControlType.DateTimePicker;
                        }
                        else
                        {
                            this.multipleControl.SelectedControl = ControlType.DatePicker;
                        }
                    }
                }
            }
        }

        private void toolStripFieldName_KeyUp(object sender, KeyEventArgs e)
        {
        }

        private void toolStripFieldName_TextChanged(object sender, EventArgs e)
        {
            // An exact column name typed in the box selects that row and scrolls to it. Selecting
            // the row raises listView_SelectedIndexChanged, which rebuilds the operators.
            int index = this.GetColIndex(toolStripFieldName.Text);
            if (index != -1)
            {
                // Automatically select the column
                this.listView.SelectedIndices.Add(index);
                this.listView.EnsureVisible(index);
            }
        }

        private void toolStripFieldName_Enter(object sender, EventArgs e)
        {
            // Clears AcceptButton while the field-name box has focus, so Enter does not close the
            // dialog.
            this.AcceptButton = null;
        }

        private void toolStripFieldName_Leave(object sender, EventArgs e)
        {
            // Makes OK the accept button again when focus leaves the field-name box.
            this.AcceptButton = this.btnOk;
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens a separate tree dialog with freshly loaded SNMP information. On OK, the chosen
            // name is appended to the current value rather than replacing it, and a null value
            // simply becomes the name.
            DialogSNMPTree dlg = new DialogSNMPTree();
            dlg.OidTree = SnmpInfoMgr.LoadSnmpInfo();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                multipleControl.Value += dlg.OidName;
            }
        }

        /// <summary>
        /// Cancels closing of the form if validation failed.
        /// </summary>        
        private void QueryRestrictionsPopup_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Blocks every close, Cancel included, while the last OK failed validation.
            e.Cancel = !canClose;    
        }
        #endregion

        #endregion
    }
}
