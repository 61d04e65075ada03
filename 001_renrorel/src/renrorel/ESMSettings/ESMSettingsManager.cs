/*
 * Migrates and converts ESM settings data. It reads version and license values from XML files in a
 * data folder, loads settings objects either from a gzip-compressed XML list or from a
 * settings-storage folder, and saves them back as that list. Settings take two shapes: trees of
 * DObj nodes, and flat dictionaries keyed by dotted full names; DictionaryFromTree and
 * TreeFromDictionary convert between them. On success both load paths end by running FixPasswords
 * over every object, which re-encrypts credential values. Other members adjust computer IsServer
 * flags through ComputersManager or consult a static confirmation callback, and most of them log
 * and swallow exceptions, while SaveObjectsList rethrows.
 */
using System;
using System.Collections.Generic;
using renrorel.ESMSettings.Data;
using System.Xml;
using System.IO;
using System.Collections;
using renrorel.SnmpInfo;
using System.Xml.Serialization;
using System.IO.Compression;
using renrorel.ComputersSettings;
using EncryptionModule;
using renrorel.SQLServerAudit;

namespace renrorel.ESMSettings
{
    public static class ESMSettingsManager
    {
        public const string ESM_2010_VERSION = "09.0.0";
        /// <summary>
        /// Shared by all callers: set by SetConfimationCallback and read by
        /// InvokeConfirmationCallback. Null means no callback, and Merge is returned instead.
        /// </summary>
        private static ConfirmationCallback m_confirmCallback;

        //////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Loads the ESM version from the branding.xml file in the specified folder 
        /// </summary>
        /// <param name="dataFolder"></param>
        /// <returns>String containing the ESM version in the format: MM.mm</returns>
        public static string GetVersionFromDataFolder(string dataFolder)
        {
            string fileName = dataFolder + @"\General\branding.xml";

            // Stays empty if the file or the major node is missing. If only the minor node is
            // missing, the exception comes after the major part was stored, so a value such as
            // "09" is returned.
            string version = "";
            try
            {
                // Load branding file as XML document
                XmlDocument brandingDoc = new XmlDocument();
                // With no resolver, loading cannot fetch external DTDs or entities.
                brandingDoc.XmlResolver = null;
                brandingDoc.LoadXml(File.ReadAllText(fileName));

                // Find Product major version node
                XmlNode node = brandingDoc.SelectSingleNode("SELMConfiguration/Configuration/ProductMajorVer");

                // Pad major version to two digits
                version = node.InnerText.Trim();
                // Only a single character is padded: "9" becomes "09" and "10" stays as it is.
                // With minor "0" the result is "09.0"; the minor text is neither padded nor
                // trimmed.
                if (version.Length == 1)
                {
                    version = "0" + version;
                }

                // Find Product minor version node
                node = brandingDoc.SelectSingleNode("SELMConfiguration/Configuration/ProductMinorVer");

                // Append minor version
                version = version + "." + node.InnerText;
            }
            catch (Exception exc)
            {
                LANDETROLog.LogException(exc);
            }

            // Logged even after a failure, so an empty version in the log marks a load error.
            LANDETROLog.LogInfo("Version is: {0}", version);

            return version;
        }

        //////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Loads the ESM major version from the branding.xml file in the specified folder 
        /// </summary>
        /// <param name="dataFolder"></param>
        /// <returns>String containing the ESM major version in the format: MM</returns>
        public static string GetMajorVersionFromDataFolder(string dataFolder)
        {
            // Same lookup as GetVersionFromDataFolder, stopping after the padded major part; any
            // failure, such as a missing file or node, leaves "".
            string fileName = dataFolder + @"\General\branding.xml";

            string version = "";
            try
            {
                // Load branding file as XML document
                XmlDocument brandingDoc = new XmlDocument();
                brandingDoc.XmlResolver = null;
                brandingDoc.LoadXml(File.ReadAllText(fileName));

                // Find Product major version node
                XmlNode node = brandingDoc.SelectSingleNode("SELMConfiguration/Configuration/ProductMajorVer");

                // Pad major version to two digits
                version = node.InnerText.Trim();
                if (version.Length == 1)
                {
                    version = "0" + version;
                }
            }
            catch (Exception exc)
            {
                LANDETROLog.LogException(exc);
            }
            
            LANDETROLog.LogInfo("Major version is: {0}", version);

            return version;
        }

        /// <summary>
        /// Calls LookupOrCreateObjectByName for every name from
        /// SettingsConstants.GetDefaultObjectsNames and discards the results.
        /// </summary>
        private static void InitESMDefaultObjects(SettingsStorage settingsStg)
        {
            List<string> objNames = SettingsConstants.GetDefaultObjectsNames();
            foreach (string name in objNames)
            {
                settingsStg.LookupOrCreateObjectByName(name);
            }
        }

        /// <summary>
        /// Marks computers as servers, group by group, until ComputerTypes.WorkstationsCount is at
        /// or below targetWorkstationsCount or every computer has been visited. Any exception is
        /// logged and ends the pass, and updates already written stay.
        /// </summary>
        public static void WorkstationsToServers(int targetWorkstationsCount)
        {
            try
            {
                ComputersManager compsMgr = new ComputersManager();
                List<ComputerGroupInfo> groups = ComputersManager.GetGroups();

                bool targetReached = false;
                foreach (ComputerGroupInfo group in groups)
                {
                    List<ComputerInfo> comps = compsMgr.GetComputers(group.Id);
                    foreach (ComputerInfo comp in comps)
                    {
                        // Only update the computer object if either:
                        // - the computer is not a server
                        // - the computer is a server, but it inherits credentials and its group is not a server
                        bool updateComputer = (!comp.IsServer || (comp.InheritCredentials && !group.IsServer));
                        if (updateComputer)
                        {
                            // A computer in a server group keeps its own IsServer value and is
                            // switched to inherit. One in a non-server group is set to server
                            // explicitly, so its flag no longer comes from the group.
                            if (group.IsServer)
                            {
                                // If the computer belongs to a server group, then inherit its status
                                comp.InheritIsServer = true;
                            }
                            else
                            {
                                // Set current computer as server
                                comp.IsServer = true;
                                comp.InheritIsServer = false;
                            }
                            // Update computer
                            compsMgr.UpdateComputer(comp);
                        }

                        // Checked after every computer, updated or not, reading the static count
                        // afresh each time. Once it is at or below the target, both loops break
                        // and later groups are left untouched.
                        if (targetWorkstationsCount <= ComputerTypes.WorkstationsCount)
                        {
                            targetReached = true;
                            break;
                        }
                    }

                    if (targetReached)
                    {
                        break;
                    }
                }
            }
            catch (Exception exc)
            {
                LANDETROLog.LogException(exc);
            }
        }

        /// <summary>
        /// Resets the groups named exactly "Workstations" or "Laptops" (case-sensitive) to
        /// non-server, then decides each member's flag. With has82key true, only computers that
        /// have non-event logs, or for which LookupServerStartingWith returns an entry, become
        /// servers, and the rest keep their flags. With has82key false, every member becomes a
        /// server. Every member is written back either way.
        /// </summary>
        public static void AdjustServerFlagsAfterImport(bool has82key)
        {
            try
            {
                Console.WriteLine("Adjusting IsServer flags");

                ComputersManager compsMgr = new ComputersManager();
                List<ComputerGroupInfo> groups = ComputersManager.GetGroups();
                List<ComputerInfo> comps;
                // Loaded once before the loop and reused for every computer check.
                SQLServerAuditSettings sqlSettings = SQLServerAudit.SQLServerAuditSettingsMgr.LoadSettings();

                foreach (ComputerGroupInfo group in groups)
                {
                    if (group.Name == "Workstations" ||
                        group.Name == "Laptops")
                    {
                        group.IsServer = false;

                        comps = compsMgr.GetComputers(group.Id);
                        foreach (ComputerInfo comp in comps)
                        {
                            if (has82key)
                            {
                                // If the computer does not hold non-evt logs or sql monitoring enabled, 
                                // then it is considered a workstation
                                if (comp.HasNonEvtLogs() || sqlSettings.LookupServerStartingWith(comp.Name) != null)
                                {
                                    comp.IsServer = true;
                                    comp.InheritIsServer = false;
                                }
                            }
                            else
                            {
                                comp.IsServer = true;
                                comp.InheritIsServer = false;
                            }

                            // Update computer
                            compsMgr.UpdateComputer(comp);
                        }

                        // The group is saved only after all its computers. A failure midway
                        // therefore leaves some computers updated while the group's stored
                        // IsServer is still unchanged.
                        compsMgr.UpdateGroup(group);
                    }
                }
            }
            catch (Exception exc)
            {
                LANDETROLog.LogException(exc);
            }
        }

        /// <summary>
        /// Applies the per-object overload to every top-level value. Each call catches its own
        /// errors, so one bad object does not stop the others.
        /// </summary>
        public static void FixPasswords(Dictionary<string, DObj> esmSettings)
        {
            try
            {
                foreach (DObj obj in esmSettings.Values)
                {
                    FixPasswords(obj);
                }
            }
            catch (Exception exc)
            {
                LANDETROLog.LogException(exc);
            }
        }

        /// <summary>
        /// Re-encrypts credential values, handling all sub-objects first and then this object. Each
        /// value is decrypted with Encrypter.Decrypt and the result encrypted with
        /// Encrypter.Encrypt. Which keys are rewritten depends on which key sets the object holds:
        /// the internal user name and password, the four SQL destination values, the SMTP password,
        /// or the collector job password. An exception is logged and ends work on this object only,
        /// and values already rewritten keep their new form.
        /// </summary>
        public static void FixPasswords(DObj obj)
        {
            try
            {
                foreach (DObj subObject in obj.Objs.Values)
                {
                    FixPasswords(subObject);
                }

                if (obj.Vals.ContainsKey("InternalPassword"))
                {
                    obj.Vals["InternalPassword"] = (DVal)EncryptionModule.Encrypter.Encrypt(EncryptionModule.Encrypter.Decrypt((string)obj.Vals["InternalPassword"]));
                }

                if (obj.Vals.ContainsKey("InternalUserName"))
                {
                    obj.Vals["InternalUserName"] = (DVal)EncryptionModule.Encrypter.Encrypt(EncryptionModule.Encrypter.Decrypt((string)obj.Vals["InternalUserName"]));
                }

                // All four keys must be present; an object holding only some of them is not
                // treated as a SQL destination here.
                if (obj.Vals.ContainsKey("Server") &&
                    obj.Vals.ContainsKey("Database") &&
                    obj.Vals.ContainsKey("Username") &&
                    obj.Vals.ContainsKey("Password"))
                {
                    // SQL DB destination
                    obj.Vals["Server"] = (DVal)EncryptionModule.Encrypter.Encrypt(EncryptionModule.Encrypter.Decrypt((string)obj.Vals["Server"]));
                    obj.Vals["Database"] = (DVal)EncryptionModule.Encrypter.Encrypt(EncryptionModule.Encrypter.Decrypt((string)obj.Vals["Database"]));
                    obj.Vals["Username"] = (DVal)EncryptionModule.Encrypter.Encrypt(EncryptionModule.Encrypter.Decrypt((string)obj.Vals["Username"]));
                    obj.Vals["Password"] = (DVal)EncryptionModule.Encrypter.Encrypt(EncryptionModule.Encrypter.Decrypt((string)obj.Vals["Password"]));
                }

                if (obj.Vals.ContainsKey("SenderEmail") &&
                    obj.Vals.ContainsKey("SenderDisplayName") &&
                    obj.Vals.ContainsKey("Username") &&
                    obj.Vals.ContainsKey("Password"))
                {
                    // DecryptSMTPPass is tried first, and only an empty result falls back to
                    // Decrypt. A stored password that decrypts to empty therefore also goes
                    // through the fallback.
                    string smtpPass = EncryptionModule.Encrypter.DecryptSMTPPass((string)obj.Vals["Password"]);
                    if (smtpPass.Length == 0)
                    {
                        smtpPass = EncryptionModule.Encrypter.Decrypt((string)obj.Vals["Password"]);
                    }

                    // SMTP notification destination
                    obj.Vals["Password"] = (DVal)EncryptionModule.Encrypter.Encrypt(smtpPass);
                }

                // Recognized by the four job keys; only Password is rewritten for such objects.
                if (obj.Vals.ContainsKey("JobType") &&
                    obj.Vals.ContainsKey("LogTypes") &&
                    obj.Vals.ContainsKey("DestinationLocType") &&
                    obj.Vals.ContainsKey("SourceLocType"))
                {
                    // Collector's file collection job
                    obj.Vals["Password"] = (DVal)EncryptionModule.Encrypter.Encrypt(EncryptionModule.Encrypter.Decrypt((string)obj.Vals["Password"]));
                }
            }
            catch (Exception exc)
            {
                LANDETROLog.LogException(exc);
            }
        }

        /// <summary>
        /// Replaces any earlier callback; passing null removes it, so later invocations return
        /// Merge.
        /// </summary>
        public static void SetConfimationCallback(ConfirmationCallback confirmCallback)
        {
            m_confirmCallback = confirmCallback;
        }

        /// <summary>
        /// Asks the registered callback what to do for the named object. A callback with a non-null
        /// Target is treated as belonging to a Windows Forms Form and run through Control.Invoke,
        /// which marshals the call onto that form's UI thread. A static callback (null Target) runs
        /// directly on the caller's thread. A Target that is not a Form throws
        /// InvalidCastException, which, like any other failure, is logged and becomes Merge.
        /// </summary>
        internal static ActionType InvokeConfirmationCallback(string name)
        {
            if (m_confirmCallback != null)
            {
                try
                {
                    if (m_confirmCallback.Target != null)
                    {
                        // Invoke returns object, so the boxed ActionType is unboxed by the cast.
                        return (ActionType)((System.Windows.Forms.Form)m_confirmCallback.Target).Invoke(m_confirmCallback, name);
                    }
                    else
                    {
                        return m_confirmCallback(name);
                    }

                }
                catch (Exception exc)
                {
                    LANDETROLog.LogException(exc);
                    return ActionType.Merge;
                }
            }
            else
            {
                return ActionType.Merge;
            }
        }

        /// <summary>
        /// Writes the dictionary as gzip-compressed XML. XmlSerializer cannot handle a Dictionary,
        /// so the entries are copied into a list of DictionaryEntry, and DObj is passed as an extra
        /// known type because Value is typed object. Data goes to fileName + ".temp" first, and the
        /// old file is replaced only after serialization succeeds; between the delete and the move,
        /// no file exists under fileName.
        /// </summary>
        public static void SaveObjectsList(Dictionary<string, DObj> objects, string fileName)
        {
            try
            {
                List<DictionaryEntry> list = new List<DictionaryEntry>();

                DictionaryEntry entry;
                foreach (string key in objects.Keys)
                {
                    entry = new DictionaryEntry();

                    entry.Key = key;
                    entry.Value = objects[key];

                    list.Add(entry);
                }

                LANDETROLog.LogInfo("Saving objects list to file ...");

                // Now, save the file
                XmlSerializer dSerializer = new XmlSerializer(typeof(List<DictionaryEntry>), new Type[] { typeof(DObj) });

                // FileMode.Create truncates any temp file left behind by an earlier failed save.
                using (FileStream fswrite = new FileStream(fileName + ".temp", FileMode.Create))
                {
                    // Disposing the inner GZipStream first writes the compressed tail before the
                    // file stream closes.
                    using (GZipStream tWriter = new GZipStream(fswrite, CompressionMode.Compress))
                    {
                        dSerializer.Serialize(tWriter, list);
                    }
                }

                // File.Move throws if the target exists, so the old file has to be deleted first.
                if (File.Exists(fileName))
                {
                    LANDETROLog.LogInfo("File exists, deleting !");

                    File.Delete(fileName);

                    LANDETROLog.LogInfo("File deleted !");
                }

                LANDETROLog.LogInfo("Moving object file!");

                File.Move(fileName + ".temp", fileName);

                LANDETROLog.LogInfo("Saving objects completed.");
            }
            catch (Exception exc)
            {
                LANDETROLog.LogException(exc);
                throw;
            }
        }

        /// <summary>
        /// Reverses SaveObjectsList, then re-encrypts credentials via FixPasswords. A missing,
        /// unreadable or corrupt file is only logged and yields an empty dictionary. Null is
        /// returned only if a later step throws, so callers must handle both outcomes.
        /// </summary>
        public static Dictionary<string, DObj> LoadObjectsList(string fileName)
        {
            Dictionary<string, DObj> objects = new Dictionary<string, DObj>();

            try
            {
                LANDETROLog.LogInfo("Loading objects.");

                List<DictionaryEntry> list = null;

                if (File.Exists(fileName))
                {
                    try
                    {
                        LANDETROLog.LogInfo("Objects file exist, loading!");

                        XmlSerializer dSerializer = new XmlSerializer(typeof(List<DictionaryEntry>), new Type[] { typeof(DObj)});

                        using (FileStream fsRead = new FileStream(fileName, FileMode.Open))
                        {
                            using (GZipStream tReader = new GZipStream(fsRead, CompressionMode.Decompress))
                            {
                                list = (List<DictionaryEntry>)dSerializer.Deserialize(tReader);
                            }
                        }
                    }
                    catch (Exception exc)
                    {
                        LANDETROLog.LogException(exc);
                    }
                }
                else
                {
                    LANDETROLog.LogWarning("Object file does not exist!");
                }

                if (list != null)
                {
                    foreach (DictionaryEntry entry in list)
                    {
                        // A key repeated in the file overwrites the earlier entry, so the last one
                        // wins.
                        objects[(string)entry.Key] = (DObj)entry.Value;
                    }
                }

                FixPasswords(objects);
            }
            catch (Exception exc)
            {
                objects = null;
                LANDETROLog.LogException(exc);
            }

            return objects;
        }

        public static Dictionary<string, DObj> LoadObjectsListFromFolder(string folderName)
        {
            Dictionary<string, DObj> objects = new Dictionary<string, DObj>();

            try
            {
                // The returned version is discarded; the call only writes the version to the log.
                GetVersionFromDataFolder(folderName);

                SettingsStorage settingsStg = new SettingsStorage(folderName + @"\Settings");

                // Object infos must be loaded before top-level names are listed or objects looked
                // up.
                settingsStg.LoadObjectInfos();
                List<string> topLevelObjs = settingsStg.GetTopLevelObjectNames();
                foreach (string objName in topLevelObjs)
                {
                    DObj obj = settingsStg.LookupObjectByName(objName);
                    objects[objName] = obj;
                }

                // Flattens the top-level trees into full-name keys, which the "ESM
                // Settings.Monitor" prefix filter below depends on.
                objects = DictionaryFromTree(objects);

                // Remove Monitor objects from the dictionary
                List<string> toDelete = new List<string>();
                // Keys are collected first and removed in a second loop, because removing from a
                // Dictionary while enumerating its Keys throws. Nested keys such as "ESM
                // Settings.Monitor.A" are dropped too.
                foreach (string objName in objects.Keys)
                {
                    if (objName.StartsWith("ESM Settings.Monitor"))
                    {
                        toDelete.Add(objName);
                    }
                }
                foreach (string objName in toDelete)
                {
                    objects.Remove(objName);
                }

                FixPasswords(objects);
            }
            catch (Exception ex)
            {
                // On failure the dictionary is returned in whatever state it reached: it may be
                // empty or still keyed by top-level names only.
                LANDETROLog.LogException(ex);
            }

            return objects;
        }

        /// <summary>
        /// Rebuilds trees from a flat dictionary keyed by dotted full names. For key "A.B.C", root
        /// "A" is taken or created, the node at "B.C" under it is obtained via
        /// LookupOrCreateObjectByName, and that node is replaced in its parent's Objs by a clone of
        /// the entry, renamed "C". PopulateParents runs on every root at the end, and any failure
        /// returns an empty dictionary.
        /// </summary>
        public static Dictionary<string, DObj> TreeFromDictionary(Dictionary<string, DObj> objects)
        {
            Dictionary<string, DObj> newObjects = new Dictionary<string, DObj>();

            try
            {
                foreach (string key in objects.Keys)
                {
                    string[] parts = key.Split('.');
                    // Strips the root name and its dot, so "A.B.C" gives "B.C". A key without a
                    // dot only makes sure its root exists.
                    string subKey = parts.Length > 1 ? key.Substring(parts[0].Length + 1) : key;

                    DObj rootObj = null;
                    if (!newObjects.ContainsKey(parts[0]))
                    {
                        rootObj = new DObj();
                        rootObj.Name = parts[0];

                        newObjects[parts[0]] = rootObj;
                    }
                    else
                    {
                        rootObj = newObjects[parts[0]];
                    }

                    if (parts.Length > 1)
                    {
                        DObj lastObj = rootObj.LookupOrCreateObjectByName(subKey);
                        string lastName = lastObj.Name;
                        lastObj = lastObj.Parent;

                        DObj newObj = objects[key].CloneObject();
                        newObj.Name = lastName;

                        // Removing first lets Add succeed, since Add throws on an existing key.
                        lastObj.Objs.Remove(lastName);

                        lastObj.Objs.Add(lastName, newObj);
                        newObj.Parent = lastObj;
                    }
                }

                foreach (DObj rootObj in newObjects.Values)
                {
                    rootObj.PopulateParents();
                }
            }
            catch (Exception exc)
            {
                newObjects.Clear();

                LANDETROLog.LogException(exc);
            }

            return newObjects;
        }

        /// <summary>
        /// Flattens trees: every node that GetAllObjects returns for each root is keyed by
        /// GetFullName, and when full names collide the last node wins. Afterwards every collected
        /// node has Parent cleared and Objs emptied, so each entry stands alone. All names are
        /// therefore taken in an earlier loop, before any link is cut. On failure the partial
        /// result is returned.
        /// </summary>
        public static Dictionary<string, DObj> DictionaryFromTree(Dictionary<string, DObj> objects)
        {
            Dictionary<string, DObj> newObjects = new Dictionary<string, DObj>();

            try
            {
                List<DObj> allObjects = new List<DObj>();
                foreach (DObj rootObj in objects.Values)
                {
                    allObjects = Utils.MergeLists(allObjects, rootObj.GetAllObjects());
                }

                foreach (DObj curObj in allObjects)
                {
                    string name = curObj.GetFullName();

                    newObjects[name] = curObj;
                }

                foreach (DObj rootObj in newObjects.Values)
                {
                    rootObj.Parent = null;
                    rootObj.Objs.Clear();
                }
            }
            catch (Exception exc)
            {
                LANDETROLog.LogException(exc);
            }

            return newObjects;
        }

        /// <summary>
        /// Keeps only the entries of objects whose key starts with some key of originalObjects, so
        /// original "A.B" keeps "A.B" and "A.B.C". A key matched by several originals is listed
        /// more than once but stored once. Errors are logged and whatever was gathered is returned.
        /// </summary>
        public static Dictionary<string, DObj> RemoveUnneededObjects(Dictionary<string, DObj> objects, Dictionary<string, DObj> originalObjects)
        {
            Dictionary<string, DObj> filteredObjects = new Dictionary<string, DObj>();

            try
            {
                List<string> keysToAdd = new List<string>();
                foreach (string originalKey in originalObjects.Keys)
                {
                    foreach (string objectKey in objects.Keys)
                    {
                        if (objectKey.StartsWith(originalKey))
                        {
                            keysToAdd.Add(objectKey);
                        }
                    }
                }

                foreach (string key in keysToAdd)
                {
                    filteredObjects[key] = objects[key];
                }
            }
            catch (Exception exc)
            {
                LANDETROLog.LogException(exc);
            }

            return filteredObjects;
        }

        /// <summary>
        /// Returns the text of LicenseKey under the Configuration element whose Section attribute
        /// is "Licensing", in toolcfg_licensing.xml in the folder. A missing file, a parse error or
        /// a missing node returns "".
        /// </summary>
        public static string LoadLicenseKey(string folder)
        {
            try
            {
                string fileName = folder + @"\toolcfg_licensing.xml";

                XmlDocument data = new XmlDocument();
                data.XmlResolver = null;
                data.Load(fileName);

                XmlNode licenseNode = data.SelectSingleNode("SELMConfiguration/Configuration[@Section=\"Licensing\"]/LicenseKey");

                return licenseNode.InnerText;

            }
            catch (Exception exc)
            {
                LANDETROLog.LogException(exc);
                return "";
            }
        }
    }
}
