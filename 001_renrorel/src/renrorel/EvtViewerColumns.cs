/*
 * Walks and edits the column definitions held in an XML settings file in the data folder. The
 * constructor loads the document once. MoveFirstColumn selects all Column nodes of one Columns
 * group, MoveNextColumn steps through them, and MoveToColumnById jumps straight to one column.
 * GetProperty and SetProperty read and write child elements of whichever column is current, and
 * SaveUpdates writes the whole document back to the same file. Failures are logged and turned into
 * empty strings, false or -1 instead of being thrown.
 */
using System;
using System.Xml;

namespace renrorel
{
    public class EvtViewerColumns
    {
        /// <summary>
        /// Relative name, prefixed with Config.DataFolder in the constructor to form the full path.
        /// </summary>
        private string _XmlFile = @"\toolcfg_columnsConfig.xml";
        /// <summary>
        /// Columns matched by the last MoveFirstColumn; MoveToColumnById does not change it.
        /// </summary>
        private XmlNodeList _Nodes;
        private XmlNode _CurNode;
        private XmlDocument _XmlDoc;
        /// <summary>
        /// Position of _CurNode within _Nodes.
        /// </summary>
        private Int32 _Index;

        public EvtViewerColumns()
        {
            try
            {
                _XmlFile = Config.DataFolder + _XmlFile;
                _XmlDoc = new XmlDocument();
                _XmlDoc.Load(_XmlFile);
                _CurNode = null;
                _Index = 0;
            }
            catch (Exception fe)
            {
                LANDETROLog.LogError("Exception caught: " + fe.Message);
            }
        }

        public string MoveFirstColumn(Int32 idColumns)
        {
            try
            {
                // Selects every Column under the Columns element whose id attribute equals
                // idColumns, e.g. 3 gives Columns[@id="3"].
                string path = string.Format(@"SELMConfiguration/Configuration[@Section=""EvtViewerColumns""]/Columns[@id=""{0}""]/Column", idColumns);
                _Nodes = _XmlDoc.SelectNodes(path);

                if (_Nodes != null && _Nodes.Count > 0)
                {
                    _CurNode = _Nodes[0];
                    _Index = 0;
                }
                else
                {
                    _CurNode = null;
                }

                // When no Column matches, _CurNode is null, the attribute read throws, and the
                // catch below turns that into an empty string.
                return _CurNode.Attributes["id"].InnerText;
            }
            catch (Exception e)
            {
                LANDETROLog.LogError("Exception caught: " + e.Message);
            }

            return "";
        }

        public string MoveNextColumn()
        {
            try
            {
                // The index advances before the bounds check, so after the last column every
                // further call returns an empty string and _CurNode stays on the last column.
                if ((_Nodes == null) || (++_Index >= _Nodes.Count))
                {
                    return "";
                }

                _CurNode = _Nodes[_Index];
                return _CurNode.Attributes["id"].InnerText;
            }
            catch (Exception e) 
            {
                LANDETROLog.LogError("Exception caught: " + e.Message);
            }

            return "";
        }

        public bool MoveToColumnById(Int32 columnsId, string id)
        {
            try
            {
                // Finds one column by both group id and column id without touching _Nodes or
                // _Index.
                string path = string.Format(@"SELMConfiguration/Configuration[@Section=""EvtViewerColumns""]/Columns[@id=""{0}""]/Column[@id=""{1}""]", columnsId, id);
                _CurNode = _XmlDoc.SelectSingleNode(path);
                if (_CurNode == null)
                {
                    return false;
                }

                return true;
            }
            catch (Exception e)
            {
                LANDETROLog.LogError("id=" + Convert.ToString(id) + "; Exception caught: " + e.Message);
            }

            return false;
        }

        public string GetProperty(string name)
        {
            if (_CurNode == null)
            {
                return "";
            }

            // name is evaluated as an XPath relative to the current column, typically a child
            // element name.
            XmlNode node = _CurNode.SelectSingleNode(name);
            if (node == null)
            {
                return "";
            }
   
            return node.InnerText;
        }

        public void SetProperty(string name, string val)
        {
            try
            {
                if (_CurNode == null)
                {
                    return;
                }

                XmlNode node = _CurNode.SelectSingleNode(name);
                if (node == null)
                {
                    // A missing property is created as a child element holding an empty CDATA
                    // section.
                    node = _XmlDoc.CreateElement(name);
                    XmlCDataSection cdata = _XmlDoc.CreateCDataSection("");
                    node.AppendChild(cdata);
                    _CurNode.AppendChild(node);
                }

                // An existing but empty element also gets a CDATA child so the value has a node to
                // go into.
                if (node.ChildNodes.Count == 0)
                {
                    node.AppendChild(_XmlDoc.CreateCDataSection(""));
                }
                // Only the first child's text is replaced, which is the CDATA section for elements
                // created here.
                node.ChildNodes[0].InnerText = val;
            }
            catch (Exception e)
            {
                LANDETROLog.LogError("name=" + name + "val=" + val + "; Exception caught: " + e.Message);
            }
        }

        /// <summary>
        /// Returns 0 on success and -1 after logging a failure; edits stay in memory until this is
        /// called.
        /// </summary>
        public Int64 SaveUpdates()
        {
            try
            {
                _XmlDoc.Save(_XmlFile);
                return 0;
            }
            catch (Exception e)
            {
                LANDETROLog.LogError("Exception caught: " + e.Message);
            }

            return -1;
        }
    }
}
