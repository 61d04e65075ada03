/*
 * Loads a color-filter XML file from the data folder and gives cursor-style access to its Color
 * entries and to the Condition entries under each color. Callers first pick a current color with
 * MoveFirstColor/MoveNextColor, MoveToColorById or AddColor. They then read or write that color's
 * child elements with GetProperty/SetProperty and reach its conditions through the Conditions
 * property. Because each color move sets a reset flag, that property builds a new ColorConditions
 * cursor for the newly selected color. New color and condition ids come from nextId counters kept
 * as attributes on the Colors and Conditions elements. Edits stay in the in-memory document until
 * SaveUpdates writes it back to the same file.
 */
using System;
using System.Xml;


namespace renrorel
{
    public class EvtViewerColors
    {
        /// <summary>
        /// Relative name: the constructor prefixes Config.DataFolder, and SaveUpdates later writes
        /// to that combined path.
        /// </summary>
        protected string _XmlFile = "\\toolcfg_colorFilters.xml";
        protected XmlNodeList _Nodes;
        protected XmlNode _CurNode;
        protected XmlNode _MainNode;
        protected XmlNode _ColorsMainNode;
        protected XmlDocument _XmlDoc;
        /// <summary>
        /// Position of _CurNode within the _Nodes snapshot; it only has meaning after
        /// MoveFirstColor has filled _Nodes.
        /// </summary>
        protected int _Index;
        protected long _NextId;

        protected ColorConditions _Conditions;
        /// <summary>
        /// Set by every color move so the Conditions getter wraps the new current color's
        /// Conditions element instead of returning the wrapper for the previous color.
        /// </summary>
        protected bool _ResetConditions;
 
        public EvtViewerColors()
        {
            // A load or lookup failure is only logged, so an instance can still be created with
            // _MainNode or _ColorsMainNode left null.
            try
            {
                _XmlFile = Config.DataFolder + _XmlFile;

                _XmlDoc = new XmlDocument();
                _XmlDoc.Load(_XmlFile);
                
                string xpath = "SELMConfiguration/Configuration[@Section=\"EvtViewerColors\"]";
                _MainNode = _XmlDoc.SelectSingleNode(xpath);

                _ColorsMainNode = _MainNode.SelectSingleNode("Colors");

                _CurNode = null;
                _Index = 0;
            }
            catch (Exception ex)
            {
                LANDETROLog.LogEntry(LANDETROLogType.Error, "Exception caught: " + ex.Message);
            }
        }

        /// <summary>
        /// Reads a direct child element of the EvtViewerColors section itself, not of a color, and
        /// returns "" when the section or the child is missing.
        /// </summary>
        public string GetGeneralProperty(string name)
        {
            if (_MainNode == null) return "";

            XmlNode node = _MainNode.SelectSingleNode(name);
            if (node == null) return "";

            return node.InnerText;
        }

        public int MoveFirstColor()
        {
            int id;

            try
            {
                string xpath = string.Format("Colors/Color");
                // Snapshot of the Color elements that MoveNextColor walks; colors added afterwards
                // are not in it until MoveFirstColor runs again.
                _Nodes = _MainNode.SelectNodes(xpath);

                if (_Nodes != null && _Nodes.Count > 0)
                {
                    _CurNode = _Nodes[0];
                    _Index = 0;
                }
                else
                {
                    _CurNode = null;
                }

                _ResetConditions = true;
                // With no colors, _CurNode is null here, so the id read throws, gets logged and 0
                // is returned; callers can treat 0 as "no color" because generated ids start at 1.
                id = Convert.ToInt32(_CurNode.Attributes["id"].InnerText);

                return id;
            }
            catch (Exception ex)
            {
                LANDETROLog.LogEntry(LANDETROLogType.Error, "Exception caught: " + ex.Message);
            }
            return 0;
        }

        public int MoveNextColor()
        {
            int id;

            try
            {
                _ResetConditions = true;

                // The pre-increment advances _Index even past the end, so once the list is
                // exhausted every later call returns 0 while _CurNode stays on the last color.
                if (_Nodes != null && ++_Index < _Nodes.Count)
                {
                    _CurNode = _Nodes[_Index];

                    id = Convert.ToInt32(_CurNode.Attributes["id"].InnerText);
                    return id;
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogEntry(LANDETROLogType.Error, "Exception caught: " + ex.Message);
            }

            return 0;
        }

        public bool MoveToColorById(int id)
        {
            try
            {
                // Matches the id attribute directly under Colors; _Nodes and _Index are left
                // alone, so a later MoveNextColor continues from the old list position.
                string xpath = string.Format("Color[@id=\"{0}\"]", id);
                _CurNode = _ColorsMainNode.SelectSingleNode(xpath);

                _ResetConditions = true;

                if (_CurNode == null) return false;

                return true;
            }
            catch (Exception ex)
            {
                LANDETROLog.LogEntry(LANDETROLogType.Information, "id=" + Convert.ToString(id) + "; Exception caught: " + ex.Message);
            }

            return false;
        }

        public string GetProperty(string name)
        {
            if (_CurNode == null) return "";

            // The name is evaluated as an XPath relative to the current color, so a plain element
            // name such as "Name" selects a direct child.
            XmlNode node = _CurNode.SelectSingleNode(name);
            if (node == null ) return "";

            return node.InnerText;
        }

        public void SetProperty(string name, string val)
        {
            try
            {
                if (_CurNode == null) return;

                XmlNode node = _CurNode.SelectSingleNode(name);

                if (node == null)
                {
                    // Example: SetProperty("Name", "Red") on a color without a Name child yields
                    // <Name><![CDATA[Red]]></Name> under that color.
                    node = _XmlDoc.CreateElement(name);
                    
                    XmlCDataSection cdata = _XmlDoc.CreateCDataSection("");
                    node.AppendChild(cdata);

                    _CurNode.AppendChild(node);
                }

                if (node.ChildNodes.Count == 0) node.AppendChild(_XmlDoc.CreateCDataSection(""));

                // The value is written into the first child node, normally the CDATA section
                // created above or already present.
                node.ChildNodes[0].InnerText = val;
            }
            catch (Exception ex)
            {
                LANDETROLog.LogEntry(LANDETROLogType.Error, "name=" + name + "val=" + val + "; Exception caught: " + ex.Message);
            }
        }

        /// <summary>
        /// Returns 0 on success and -1 after logging a failure.
        /// </summary>
        public long SaveUpdates()
        {
            try
            {
                _XmlDoc.Save(_XmlFile);
                return 0;
            }
            catch (Exception ex)
            {
                LANDETROLog.LogEntry(LANDETROLogType.Error, "Exception caught: " + ex.Message);
            }
            return -1;
        }

        /// <summary>
        /// Cursor over the Condition elements inside one Conditions element; it shares the outer
        /// XmlDocument so new nodes belong to the same document that SaveUpdates writes.
        /// </summary>
        public class ColorConditions
        {
            protected XmlDocument _XmlDoc;
            protected XmlNodeList _ConditionsNode;
            protected XmlNode _ConditionsMainNode;
            protected int _Index;
            protected XmlNode _CurNode;

            internal ColorConditions(XmlDocument xmlDoc, XmlNode node)
            {
                _XmlDoc = xmlDoc;
                _ConditionsMainNode = node;
                // Taken once here, so conditions later appended by AddCondition are in the
                // document but not in this list; iteration only sees them after the outer class
                // rebuilds the wrapper.
                _ConditionsNode = node.SelectNodes("Condition");
                _Index = 0;
                _CurNode = null;
            }

            public int MoveFirstCondition()
            {
                try
                {
                    _Index = 0;
                    // On an empty list _CurNode becomes null, the id read throws, gets logged and
                    // 0 is returned.
                    _CurNode = _ConditionsNode[_Index];

                    int id = Convert.ToInt32(_CurNode.Attributes["id"].InnerText);

                    return id;
                }
                catch (Exception ex)
                {
                    LANDETROLog.LogEntry(LANDETROLogType.Information, "Exception caught: " + ex.Message);
                }

                return 0;
            }

            public int MoveNextCondition()
            {
                try
                {
                    // The index is pre-incremented, so the first call after MoveFirstCondition
                    // yields the second condition, and 0 marks the end.
                    if (_ConditionsNode == null || ++_Index >= _ConditionsNode.Count) return 0;

                    _CurNode = _ConditionsNode[_Index];

                    int id = Convert.ToInt32(_CurNode.Attributes["id"].InnerText);

                    return id;
                }
                catch (Exception ex)
                {
                    LANDETROLog.LogEntry(LANDETROLogType.Information, "Exception caught: " + ex.Message);
                }

                return 0;
            }

            public string GetProperty(string name)
            {
                if (_CurNode == null) return "";

                XmlNode node = _CurNode.SelectSingleNode(name);
                if (node == null) return "";

                return node.InnerText;
            }

            public void SetProperty(string name, string val)
            {
                try
                {
                    if (_CurNode == null) return;

                    XmlNode node = _CurNode.SelectSingleNode(name);

                    if (node == null)
                    {
                        node = _XmlDoc.CreateElement(name);

                        XmlCDataSection cdata = _XmlDoc.CreateCDataSection("");
                        node.AppendChild(cdata);

                        _CurNode.AppendChild(node);
                    }

                    if (node.ChildNodes.Count == 0) node.AppendChild(_XmlDoc.CreateCDataSection(""));

                    node.ChildNodes[0].InnerText = val;
                }
                catch (Exception ex)
                {
                    LANDETROLog.LogEntry(LANDETROLogType.Information, "name=" + name + "val=" + val + "; Exception caught: " + ex.Message);
                }
            }

            public int AddCondition()
            {
                try
                {
                    // The new condition becomes current, so SetProperty calls that follow fill in
                    // its fields; the method returns 0 if anything fails.
                    XmlNode newNode = _XmlDoc.CreateElement("Condition");
                    _ConditionsMainNode.AppendChild(newNode);

                    _CurNode = newNode;

                    XmlAttribute attribute = _XmlDoc.CreateAttribute("id");
                    newNode.Attributes.Append(attribute);
                    attribute.InnerText = GetNextConditionId();

                    int id = Convert.ToInt32(_CurNode.Attributes["id"].InnerText);

                    return id;
                }
                catch (Exception ex)
                {
                    LANDETROLog.LogEntry(LANDETROLogType.Information, "Exception caught: " + ex.Message);
                }

                return 0;
            }

            private string GetNextConditionId()
            {
                // Same counter scheme as GetNextColorId, but stored on this Conditions element, so
                // each color numbers its conditions independently.
                int id = 1;

                if (_ConditionsMainNode.Attributes["nextId"] != null)
                {
                    id = Convert.ToInt32(_ConditionsMainNode.Attributes["nextId"].InnerText);
                    _ConditionsMainNode.Attributes["nextId"].InnerText = (id + 1).ToString();
                }
                else
                {
                    XmlAttribute attribute = _XmlDoc.CreateAttribute("nextId");
                    _ConditionsMainNode.Attributes.Append(attribute);
                    attribute.InnerText = (id + 1).ToString();
                }
                return id.ToString();
            }

            public bool ClearConditions()
            {
                try
                {
                    // RemoveAll also removes this element's attributes, including nextId, so the
                    // next AddCondition starts again at id 1.
                    _ConditionsMainNode.RemoveAll();
                    return true;
                }
                catch (Exception ex)
                {
                    LANDETROLog.LogEntry(LANDETROLogType.Error, "Exception: " + ex.Message);
                }

                return false;
            }
        }

        public ColorConditions Conditions
        {
            get
            {
                // Rebuilds when no wrapper exists yet or the color cursor has moved since the last
                // call.
                if (_Conditions == null || _ResetConditions)
                {
                    _ResetConditions = false;

                    // Creates an empty Conditions element under the current color when none
                    // exists, so just reading this property can change the document.
                    XmlNode conditionsNode = _CurNode.SelectSingleNode("Conditions");
                    if (conditionsNode == null)
                    {
                        conditionsNode = _XmlDoc.CreateElement("Conditions");
                        _CurNode.AppendChild(conditionsNode);
                    }

                    _Conditions = new ColorConditions(_XmlDoc, conditionsNode);
                }

                return _Conditions;
            }
        }

        public int AddColor(string name)
        {
            try
            {
                // The element is appended at the end of Colors, so the nextId counter, not
                // document position, is what keeps ids unique.
                XmlNode newNode = _XmlDoc.CreateElement("Color");
                _ColorsMainNode.AppendChild(newNode);

                // SetProperty below acts on _CurNode, which is why the new node has to be made
                // current first.
                _CurNode = newNode;

                XmlAttribute attribute = _XmlDoc.CreateAttribute("id");
                newNode.Attributes.Append(attribute);
                attribute.InnerText = GetNextColorId();

                SetProperty("Name", name);
                
                int id = Convert.ToInt32(_CurNode.Attributes["id"].InnerText);

                return id;
            }
            catch (Exception ex)
            {
                LANDETROLog.LogEntry(LANDETROLogType.Information, "Exception caught: " + ex.Message);
            }

            return 0;
        }

        private string GetNextColorId()
        {
            // Example: with nextId="5" the method returns "5" and stores 6; with no nextId it
            // returns "1" and creates nextId="2".
            int id = 1;

            if (_ColorsMainNode.Attributes["nextId"] != null)
            {
                id = Convert.ToInt32(_ColorsMainNode.Attributes["nextId"].InnerText);
                _ColorsMainNode.Attributes["nextId"].InnerText = (id + 1).ToString();
            }
            else
            {
                XmlAttribute attribute = _XmlDoc.CreateAttribute("nextId");
                _ColorsMainNode.Attributes.Append(attribute);
                attribute.InnerText = (id + 1).ToString();
            }
            return id.ToString();
        }

        /// <summary>
        /// Removes the Color with the given id from Colors and returns false when no element
        /// matches; it does not change _CurNode or _Nodes.
        /// </summary>
        public bool DeleteColor(int id)
        {
            try
            {
                string xpath = string.Format("Color[@id=\"{0}\"]", id);
                XmlNode node = _ColorsMainNode.SelectSingleNode(xpath);

                if (node != null)
                {
                    node.ParentNode.RemoveChild(node);
                    return true;
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogEntry(LANDETROLogType.Error, "Exception: " + ex.Message);
            }

            return false;
        }
    }
}
