/*
 * Loads the database settings XML file from Config.DataFolder and lets callers read and write
 * child elements of the DatabaseSettings section. SaveUpdates writes the document back. Changes
 * made by SetProperty stay in memory until SaveUpdates is called. Errors are logged rather than
 * thrown, so a failed load shows up later as empty reads and ignored writes.
 */
using System;
using System.Xml;

namespace renrorel
{
    public class DatabaseSettings
    {
        private XmlNode _SettingsRoot;
        private XmlDocument _XmlDoc;
        private string _DatabaseSettingsFile = "\\toolcfg_dbSettings.xml";

        public DatabaseSettings()
        {
            try
            {
                _DatabaseSettingsFile = Config.DataFolder + _DatabaseSettingsFile;
                _XmlDoc = new XmlDocument();
                // With no resolver, external DTDs and entities referenced by the file are not
                // fetched.
                _XmlDoc.XmlResolver = null;
                _XmlDoc.Load(_DatabaseSettingsFile);
                // Stays null if loading fails. GetProperty and SetProperty then raise a
                // NullReferenceException, which their own catch blocks log.
                _SettingsRoot = _XmlDoc.SelectSingleNode("SELMConfiguration/Configuration[@Section=\"DatabaseSettings\"]");
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Exception caught: " + ex.Message);
            }
        }

        /// <summary>
        /// name is an XPath relative to the section node; a missing node gives an empty string.
        /// </summary>
        public string GetProperty(string name)
        {
            try
            {
                XmlNode nd = _SettingsRoot.SelectSingleNode(name);
                if (nd == null) return "";
                return nd.InnerText;
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("property name=" + name + "Exception caught: " + ex.Message);
            }
            return "";
        }

        /// <summary>
        /// A new node gets an empty CDATA section, and so does an existing node with no children,
        /// so a first child always exists before its Value is set.
        /// </summary>
        public void SetProperty(string name, string val)
        {
            try
            {
                LANDETROLog.LogInfo("Select node...");
                XmlNode nd = _SettingsRoot.SelectSingleNode(name);

                if (nd == null)
                {
                    LANDETROLog.LogInfo("The node is missing. Creating a new node...");
                    nd = _XmlDoc.CreateElement(name);
                    XmlCDataSection cdata = _XmlDoc.CreateCDataSection("");
                    nd.AppendChild(cdata);
                    _SettingsRoot.AppendChild(nd);

                    LANDETROLog.LogInfo("Node created.");
                }
                else
                {
                    if (nd.ChildNodes.Count == 0)
                    {
                        XmlCDataSection cdata = _XmlDoc.CreateCDataSection("");
                        nd.AppendChild(cdata);
                    }
                }
                LANDETROLog.LogInfo("Setting new value...");
                nd.ChildNodes[0].Value = val;
                LANDETROLog.LogInfo("Done.");
            }
            catch (Exception ex)
            {
                LANDETROLog.LogError("Property name="+name+"; Exception caught: " + ex.Message);
            }

        }

        /// <summary>
        /// Returns 0 on success and -1 after logging a failure.
        /// </summary>
        public int SaveUpdates()
        {
            try
            {
                _XmlDoc.Save(_DatabaseSettingsFile);
                return 0;
            }
            catch (Exception exc)
            {
                LANDETROLog.LogError("Exception caught: " + exc.Message);
            }
            return -1;
        }
    }
}
