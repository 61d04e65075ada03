/*
 * Loads and saves a folder of settings objects as one tree. The constructor reads the folder's
 * settingsIni.xml and builds a child info for each entry: a DObjInfo for an <object> entry, or for
 * any other entry a nested DObjFolderInfo that reads its own index the same way. LoadObject and
 * SaveObject first handle the folder's own object through the base class. They then walk the
 * children, touching only those not yet loaded or reported modified, and register each child's
 * object in the folder object's Objs by name. IsModified and LastModTime fold the children's state
 * into the folder's, and the public members log exceptions rather than throw them.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;

namespace renrorel.ESMSettings.Data
{
    class DObjFolderInfo:DObjInfo
    {
        public const string File_SettingsIni = "settingsIni.xml";
        /// <summary>
        /// Child infos keyed by each child's ObjectName; a later index entry with the same name
        /// replaces an earlier one.
        /// </summary>
        private Dictionary<string, DObjInfo> m_objectInfos;
        private string m_folderName;
        
        
        /// <summary>
        /// The base object path is the folder followed by its own last path segment, so "cfg\Rules"
        /// gives "cfg\Rules\Rules". A missing or broken index does not fail construction; the
        /// folder just ends up with fewer children or none.
        /// </summary>
        public DObjFolderInfo(string folderName):base(folderName + "\\" + Path.GetFileName(folderName))
        {
            m_objectInfos = new Dictionary<string, DObjInfo>();
            m_folderName = folderName;
            InitObjectInfos();
        }

        /// <summary>
        /// Points each child info at the object of the same name in this folder's merged Objs, then
        /// lets every child adjust its own children; names present on only one side are left as
        /// they are.
        /// </summary>
        public override void AdjustObjectsAfterMerge()
        {
            // merge pre-object dictionary with folder inner dictionary
            List<string> objectsNames = new List<string>();
            foreach (string objName in Object.Objs.Keys)
            {
                if (m_objectInfos.ContainsKey(objName))
                {
                    objectsNames.Add(objName);
                }
            }

            foreach (string objName in objectsNames)
            {
                m_objectInfos[objName].Object = Object.Objs[objName];
            }

            foreach (DObjInfo objInfo in m_objectInfos.Values)
            {
                objInfo.AdjustObjectsAfterMerge();
            }
        }

        /// <summary>
        /// A node without &lt;name&gt; or &lt;full_access&gt; throws. Because the catch surrounds
        /// the whole loop, reading stops at that node and the children already added are kept.
        /// </summary>
        public void InitObjectInfos()
        {
            try
            {
                LANDETROLog.LogInfo("Initializing object infos.");

                string fileName = m_folderName + "\\" + File_SettingsIni;
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(fileName);
                

                foreach (XmlNode node in xmlDoc.DocumentElement.ChildNodes)
                {
                    DObjInfo objInfo;
                    if (node.Name == "object")
                    {
                        objInfo = new DObjInfo(m_folderName + "\\" + node.SelectSingleNode("name").InnerText);

                    }
                    else //folder
                    {
                        objInfo = new DObjFolderInfo(m_folderName + "\\" + node.SelectSingleNode("name").InnerText);
                    }

                    LANDETROLog.LogInfo("Details for object '{0}'.", objInfo.ObjectName);
                    LANDETROLog.LogInfo("Full access modules list is: '{0}'", node.SelectSingleNode("full_access").InnerText);

                    objInfo.FullAccessProcesses = Utils.StringToStringArray(node.SelectSingleNode("full_access").InnerText);
                    m_objectInfos[objInfo.ObjectName] = objInfo;
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }
            
        }

        /// <summary>
        /// A child is loaded when it was never loaded or reports a change; either way its modified
        /// flag is then cleared, so a later IsModified reflects only later edits.
        /// </summary>
        private void LoadIfChanged(DObjInfo objInfo)
        {
            if (objInfo.IsLoaded)
            {
                if (objInfo.IsModified)
                {
                    objInfo.LoadObject();
                }
            }
            else
            {
                objInfo.LoadObject();
            }

            objInfo.Object.ClearModifiedFlag();
        }
        public override void LoadObject()
        {
            try
            {
                LANDETROLog.LogInfo("Loading folder '{0}'", m_folderName);

                // When already loaded, Objs is emptied first, so only the children listed in the
                // index are registered again below, even when the folder's own object is not
                // reloaded.
                if (IsLoaded)
                {
                    Object.Objs.Clear();
                    if (IsModified)
                    {
                        base.LoadObject();
                    }
                }
                else
                {
                    base.LoadObject();
                }

                Object.ClearModifiedFlag();
                // load subobjects
                foreach (DObjInfo objInfo in m_objectInfos.Values)
                {
                    LoadIfChanged(objInfo);
                    // Registration is by the object's Name, so two children whose objects share a
                    // name leave only the last one in Objs.
                    Object.Objs[objInfo.Object.Name] = objInfo.Object;
                    objInfo.Object.Parent = Object;
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }
        }

        /// <summary>
        /// A loaded child is saved only when it reports a change, while a child never loaded is
        /// loaded instead of saved; in every case its modified flag is cleared afterward.
        /// </summary>
        private void SaveIfChanged(DObjInfo objInfo)
        {
            LANDETROLog.LogInfo("Checking if object '{0}' is changed.", objInfo.ObjectName);
            if (objInfo.IsLoaded)
            {
                LANDETROLog.LogInfo("Object is loaded.");
                if (objInfo.IsModified)
                {
                    LANDETROLog.LogInfo("Object is modified.");
                    objInfo.SaveObject();
                }
            }
            else
            {
                LANDETROLog.LogInfo("Loading object.");
                objInfo.LoadObject();
            }

            objInfo.Object.ClearModifiedFlag();
        }
        public override void SaveObject()
        {
            try
            {
                LANDETROLog.LogInfo("Saving folder '{0}'", m_folderName);

                if (IsLoaded)
                {
                    Object.Objs.Clear();
                    if (IsModified)
                    {
                        base.SaveObject();
                    }
                }
                else
                {
                    base.SaveObject();
                }

                // save subobjects
                foreach (DObjInfo objInfo in m_objectInfos.Values)
                {
                    LANDETROLog.LogInfo("Saving subobject '{0}'", objInfo.ObjectName);
                    SaveIfChanged(objInfo);

                    Object.Objs[objInfo.Object.Name] = objInfo.Object;
                }

                Object.ClearModifiedFlag();

            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }
        }

        /// <summary>
        /// True when the folder's own object or any child is modified, with nested folders checked
        /// recursively; the loop stops at the first modified child. Any exception, such as a null
        /// Object, yields false.
        /// </summary>
        public override bool IsModified
        {
            get
            {
                bool res = false;
                try
                {
                    res = Object.IsModified;
                    if (!res)
                    {
                        foreach (DObjInfo objInfo in m_objectInfos.Values)
                        {
                            res = res || objInfo.IsModified;
                            if (res)
                            {
                                break;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    res = false;
                    LANDETROLog.LogException(ex);
                }

                return res;
            }
        }

        /// <summary>
        /// Newest time among the folder's own object and all children, nested folders included; if
        /// reading any child throws, the result is DateTime.MinValue rather than a partial maximum.
        /// </summary>
        public override DateTime LastModTime
        {
            get
            {
                DateTime res = base.LastModTime;
                try
                {
                    foreach (DObjInfo objInfo in m_objectInfos.Values)
                    {
                        if (objInfo.LastModTime > res)
                        {
                            res = objInfo.LastModTime;
                        }
                    }
                }
                catch (Exception ex)
                {
                    res = DateTime.MinValue;
                    LANDETROLog.LogException(ex);
                }
                return res;
            }
        }

        /// <summary>
        /// Writes the folder's own object through base.SaveObject, skipping the change checks of
        /// SaveObject; children are written only when recurse is true, each with the same flag.
        /// </summary>
        public override void FlushToDisk(bool recurse)
        {
            try
            {
                base.SaveObject();
                if (recurse)
                {
                    // save subobjects
                    foreach (DObjInfo objInfo in m_objectInfos.Values)
                    {
                        objInfo.FlushToDisk(recurse);
                    }
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }
        }

        /// <summary>
        /// Returns the live dictionary, so changes made through it affect later loads, saves and
        /// merges.
        /// </summary>
        public Dictionary<string, DObjInfo> ObjectInfos
        {
            get
            {
                return m_objectInfos;
            }
        }
    }
}
