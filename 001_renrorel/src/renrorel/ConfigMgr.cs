/*
 * Holds the process-wide settings storage and the mutex that guards it, and keeps the in-memory
 * settings objects in step with disk. The static constructor creates the mutex, opens the storage,
 * loads the stored checksums, starts a background thread that calls ConfRefresh every five seconds
 * and registers a flush at process exit. ConfRefresh loads objects that are not yet loaded or that
 * report changes, and saves modified writable ones. MergeObjects imports a set of named objects,
 * remaps user and group ids through two static maps, renumbers processing priorities and writes
 * everything out. Other members copy auxiliary files and read modification times, mostly under the
 * same mutex.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO.Compression;
using System.IO;
using System.Threading;
using renrorel.ESMSettings;
using renrorel.ESMSettings.Data;
using renrorel.RulesSettings;
using renrorel.ComputersSettings;
using renrorel.ServiceState;
using renrorel.ImportExportSettings;
using renrorel.Authentication;
using renrorel.ProfilesSettings;
using renrorel.SQLServerAudit;
using MiscUtils.Sync;

namespace renrorel
{
    public static class ConfigMgr
    {
        /// <summary>
        /// Pause in milliseconds between background refresh passes. It is measured from the end of
        /// one pass, so passes never overlap.
        /// </summary>
        private const int CONFIG_REFRESH_DELAY = 5000;

        static ConfigMgr()
        {
            // The mutex is created first because InitSettingsStorage and every later member wait
            // on it.
            m_cfgMutex = new SafeMutex(SafeMutex.CONFIG_MGR);
            InitSettingsStorage();
            SetupRefreshTimer();
            // FlushSettings passes null to ConfRefresh, which skips read-only objects. So at exit
            // only writable objects are saved or loaded.
            AppDomain.CurrentDomain.ProcessExit += delegate { FlushSettings(); };
        }

        /// <summary>
        /// Resolves a dotted object name and creates the object if it is absent. The lookup runs
        /// under the mutex; an exception is logged and the method returns null.
        /// </summary>
        public static DObj LocObj(string name)
        {
            DObj result = null;

            CfgMutex.WaitOne();

            try
            {
                result = m_settingsStg.LookupOrCreateObjectByName(name);
            }
            catch (Exception e)
            {
                LANDETROLog.LogException(e);
            }

            CfgMutex.Release();

            return result;
        }


        /// <summary>
        /// Works like LocObj but never creates anything: it returns null when the name is absent or
        /// the lookup throws. MergeObjects uses that null to tell new objects from existing ones.
        /// </summary>
        public static DObj LObj(string name)
        {
            DObj result = null;

            CfgMutex.WaitOne();
            
            try
            {
                result = m_settingsStg.LookupObjectByName(name);
            }
            catch (Exception e)
            {
                LANDETROLog.LogException(e);
            }

            CfgMutex.Release();

            return result;
        }

        private static void SetupRefreshTimer()
        {
            // A background thread does not keep the process alive, so the endless loop ends with
            // the process.
            m_configurationRefreshThread = new System.Threading.Thread(ConfigRefreshThreadProc);
            m_configurationRefreshThread.IsBackground = true;
            m_configurationRefreshThread.Start();
        }

        /// <summary>
        /// Loops for the life of the process. The first pass also logs once whether authentication
        /// is enabled.
        /// </summary>
        private static void ConfigRefreshThreadProc()
        {
            bool first = true;

            while (true)
            {
                System.Threading.Thread.Sleep(CONFIG_REFRESH_DELAY);
                CfgMutex.WaitOne();

                ConfRefresh(0);

                if (first)
                {
                    LANDETROLog.LogInfo("Autentication enabled: {0}", AuthenticationSettings.AuthenticationEnabled);
                    first = false;
                }

                CfgMutex.Release();
            }
        }

        /// <summary>
        /// Runs one refresh outside the timer; ConfRefresh waits on the mutex itself. Errors are
        /// logged and not rethrown.
        /// </summary>
        public static void RefreshSettings()
        {
            try
            {
                LANDETROLog.LogInfo("Refreshing settings.");

                ConfRefresh(0);

                LANDETROLog.LogInfo("Refresh settings complete.");
            }
            catch (Exception e)
            {
                LANDETROLog.LogException(e);
            }
        }

        /// <summary>
        /// Runs the exit-mode refresh: read-only objects are left alone, while modified writable
        /// ones are saved and unloaded ones loaded. Errors are logged and not rethrown.
        /// </summary>
        public static void FlushSettings()
        {
            try
            {
                LANDETROLog.LogInfo("Flushing settings.");

                ConfRefresh(null);

                LANDETROLog.LogInfo("Flush settings complete.");
            }
            catch (Exception e)
            {
                LANDETROLog.LogException(e);
            }
        }

        /// <summary>
        /// Reads the per-object checksum table, checksums.dat, from the data folder. A missing or
        /// unreadable file is logged only as a warning and yields null, after which IsChecksumOk
        /// returns false for every object.
        /// </summary>
        private static Dictionary<Guid, string> LoadChecksums()
        {
            try
            {
                using (FileStream fs = new FileStream(Config.DataFolder + "\\checksums.dat", FileMode.Open))
                {
                    System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                    // The binder limits what BinaryFormatter may create. Any type outside its list
                    // makes Deserialize throw, so the method returns null.
                    bf.Binder = new ChecksumsBinder();
                    Dictionary<Guid, string> checksums = (Dictionary<Guid, string>)bf.Deserialize(fs);
                    fs.Close();
                    return checksums;
                }
            }
            catch (Exception e)
            {
                LANDETROLog.LogExceptionAsWarning(e);
                return null;
            }
        }

        /// <summary>
        /// Resolves each type named in the stream from its type name and assembly name. It accepts
        /// only types in the list; an unresolvable or unlisted name throws SerializationException.
        /// </summary>
        private sealed class ChecksumsBinder : System.Runtime.Serialization.SerializationBinder
        {
            /// <summary>
            /// The default Guid comparer's runtime type is listed because a serialized Dictionary
            /// carries its comparer.
            /// </summary>
            private static readonly List<Type> m_allowedTypes = new List<Type>(new Type[]
            {
                typeof(Dictionary<Guid, string>),
                typeof(KeyValuePair<Guid, string>),
                typeof(KeyValuePair<Guid, string>[]),
                EqualityComparer<Guid>.Default.GetType(),
                typeof(Guid),
                typeof(string)
            });

            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = Type.GetType(typeName + ", " + assemblyName, false);

                if (type == null || !m_allowedTypes.Contains(type))
                    throw new System.Runtime.Serialization.SerializationException("Unexpected type in checksums file: " + typeName);

                return type;
            }
        }

        /// <summary>
        /// Returns true only when the table loaded, the object's Id has an entry, and that stored
        /// string contains the object's current values checksum as a substring.
        /// </summary>
        public static bool IsChecksumOk(DObj obj)
        {
            return m_checksums != null && m_checksums.ContainsKey(obj.Id) && m_checksums[obj.Id].Contains(obj.GetValuesChecksum());
        }

        /// <summary>
        /// If the storage cannot be opened, the field is left null and the error logged. Members
        /// that use Settings afterwards fail when they reach it.
        /// </summary>
        private static void InitSettingsStorage()
        {
            CfgMutex.WaitOne();

            try
            {
                m_settingsStg = new SettingsStorage(Config.DataFolder_Settings);
                m_checksums = LoadChecksums();
            }
            catch (Exception e)
            {
                m_settingsStg = null;
                LANDETROLog.LogException(e);
            }

            CfgMutex.Release();
        }

        /// <summary>
        /// state acts only as a flag. Null, passed at process exit, skips read-only objects. Any
        /// other value (the timer, RefreshSettings and MergeObjects pass 0) reloads read-only
        /// objects that report IsModified. Writable objects are saved when loaded and modified, and
        /// loaded when not yet loaded. Afterwards every top-level object rebuilds its parent links.
        /// </summary>
        private static void ConfRefresh(object state)
        {
            LANDETROLog.LogInfo("Waiting for mutex.");

            CfgMutex.WaitOne();

            try
            {
                LANDETROLog.LogInfo("Starting configuration refresh.");

                // Objects that are read-only but not yet loaded fall into the writable branch
                // below, so they still get loaded.
                foreach (DObjInfo oi in m_settingsStg.ObjectsInfo.Values)
                {
                    if (oi.IsReadOnly && oi.IsLoaded)
                    {
                        if (state != null)
                        {
                            LANDETROLog.LogInfo("Checking readonly object '{0}'.", oi.ObjectName);

                            if (oi.IsModified)
                            {
                                LANDETROLog.LogInfo("Object modified, loading.");
                                oi.LoadObject();
                            }
                        }
                        else
                            LANDETROLog.LogInfo("Called from process exit, skiping readonly objects!");
                    }
                    else
                    {
                        LANDETROLog.LogInfo("Checking full access object '{0}'.", oi.ObjectName);

                        if (oi == null)
                            LANDETROLog.LogWarning("Null ptr to object info, aborting");
                        else if (oi.IsLoaded)
                        {
                            if (oi.IsModified)
                            {
                                LANDETROLog.LogInfo("Object modified, saving.");
                                oi.SaveObject();
                            }
                        }
                        else
                        {
                            LANDETROLog.LogInfo("Object not loaded, loading.");
                            oi.LoadObject();
                        }
                    }
                }

                // Parent links are rebuilt after each pass because objects loaded here may not
                // have them yet. MergeObjects also checks Parent before merging.
                foreach (DObjInfo oi in Settings.ObjectsInfo.Values)
                {
                    oi.Object.PopulateParents();
                }

                LANDETROLog.LogInfo("Configuration refresh finished, LastUIActivity is {0}", LastUIActivity);
            }
            catch (Exception e)
            {
                LANDETROLog.LogException(e);
            }

            CfgMutex.Release();

            LANDETROLog.LogInfo("Mutex released.");
        }

        /// <summary>
        /// Sets the factory flag before merging. The flag turns off id seeding and remapping, and
        /// ResetMappingsState clears it at the end of MergeObjects.
        /// </summary>
        public static void MergeFactorySettingsObjects(Dictionary<string, DObj> objectsToMerge)
        {
            m_importingFactorySettings = true;
            MergeObjects(objectsToMerge, true, false);
        }

        /// <summary>
        /// Normal import: passes true for both ignoreDate and checkForDefaultObjects, and keeps id
        /// remapping on.
        /// </summary>
        public static void MergeObjects(Dictionary<string, DObj> objectsToMerge)
        {
            MergeObjects(objectsToMerge, true, true);
        }

        /// <summary>
        /// The whole merge runs under the mutex. Any exception is logged and ends the merge at that
        /// step; the mutex is still released and the mapping state reset.
        /// </summary>
        public static void MergeObjects(Dictionary<string, DObj> objectsToMerge, bool ignoreDate, bool checkForDefaultObjects)
        {
            CfgMutex.WaitOne();

            try
            {
                // every top-level object is loaded (and what was changed saved) before the merge reads them
                ConfRefresh(0);

                // Each non-factory import gets fresh, empty maps. In factory mode the maps stay
                // null and none of the remapping code touches them.
                if (!m_importingFactorySettings)
                    InitializeMappings();

                //copy keys
                List<string> keysToMerge = new List<string>();
                foreach (string key in objectsToMerge.Keys)
                {
                    keysToMerge.Add(key);
                    // RetainOldId maps each imported group or user id to itself. That way ids of
                    // objects that are added rather than merged still resolve in the remapping
                    // below.
                    if (!m_importingFactorySettings)
                        RetainOldId(objectsToMerge[key], key);
                }

                // Sorting puts a name before every name it prefixes, so a parent such as 'A' is
                // merged before 'A.B'. A rename of the parent can then be carried to its pending
                // children.
                keysToMerge.Sort();

                // The local instance id is read here and written back after the loop, so merged
                // objects cannot replace it.
                string clientInstanceId = ImpExpSettingsMgr.EsmInstanceId;

                while (keysToMerge.Count > 0)
                {
                    string relObjectName = keysToMerge[0];
                    Console.WriteLine("Analyzing object: {0}", relObjectName);
                    keysToMerge.RemoveAt(0);

                    DObj localObj = LObj(relObjectName);

                    if (localObj != null)
                    {
                        // A found object without a parent triggers a parent rebuild on every
                        // top-level object before MergeObject runs.
                        if (localObj.Parent == null)
                            foreach (DObjInfo oi in Settings.ObjectsInfo.Values)
                                oi.Object.PopulateParents();

                        // The imported Id is read before merging, so UpdateOldToNewMap can point
                        // it at the local object's Id afterwards.
                        Guid oldId = objectsToMerge[relObjectName].Id;

                        LANDETROLog.LogInfo("Object found, merging: '{0}'", relObjectName);
                        string newRelName = localObj.MergeObject(objectsToMerge[relObjectName], ignoreDate);

                        if (!m_importingFactorySettings)
                            UpdateOldToNewMap(localObj, oldId);

                        // When the merge lands under another name, pending keys containing the old
                        // name plus a dot are rewritten in both the list and the dictionary.
                        // Example: merging 'A.B' as 'A.C' turns pending 'A.B.D' into 'A.C.D'.
                        if (newRelName != relObjectName)
                        {
                            //adjust the rest names that contain oldName
                            List<string> newKeyList = new List<string>();
                            foreach (string s in keysToMerge)
                            {
                                string newKey;
                                if (s.Contains(relObjectName + "."))
                                {
                                    newKey = s.Replace(relObjectName + ".", newRelName + ".");
                                    objectsToMerge[newKey] = objectsToMerge[s];
                                    objectsToMerge.Remove(s);
                                }
                                else
                                    newKey = s;
                                newKeyList.Add(newKey);
                            }
                            keysToMerge = newKeyList;
                        }
                    }
                    else
                    {
                        LANDETROLog.LogInfo("Object not found found, adding new object: '{0}'", relObjectName);
                        // LocObj creates an empty object at the path. Its name is kept, and the
                        // entry in its parent is then replaced by a clone of the imported object
                        // under that name.
                        DObj parentObject = LocObj(relObjectName);
                        string name = parentObject.Name;
                        parentObject = parentObject.Parent;
                        DObj clonedObject = objectsToMerge[relObjectName].CloneObject();
                        clonedObject.Name = name;
                        parentObject.Objs[name] = clonedObject;
                    }
                }

                ImpExpSettingsMgr.EsmInstanceId = clientInstanceId;

                LANDETROLog.LogInfo("Populating parents");
                foreach (DObjInfo oi in m_settingsStg.ObjectsInfo.Values)
                {
                    LANDETROLog.LogInfo("Populating parent for {0}", oi.ObjectName);
                    oi.Object.PopulateParents();
                }

                // Rewrites each user's group ids and each action profile's recipient group and
                // user ids from imported ids to local ids. An id missing from the maps makes the
                // lookup throw; the outer catch logs it and every later step is skipped.
                if (!m_importingFactorySettings)
                {
                    DObj usersSettings = LocObj("ESM Settings.Authentication.Users");
                    DObj processingProfiles = LocObj("ESM Settings.Processing.Action Profiles");

                    foreach (DObj user in usersSettings.Objs.Values)
                    {
                        List<Guid> groupIds = (List<Guid>)user["GroupIds"];
                        for (int i = 0; i < groupIds.Count; i++)
                            groupIds[i] = GetGroupNewId(groupIds[i]);
                        user["GroupIds"] = groupIds;
                    }

                    foreach (DObj user in processingProfiles.Objs.Values)
                    {
                        List<Guid> groupIds = (List<Guid>)user["EmailNotificationGroups"];
                        for (int i = 0; i < groupIds.Count; i++)
                            groupIds[i] = GetGroupNewId(groupIds[i]);
                        user["EmailNotificationGroups"] = groupIds;

                        groupIds = (List<Guid>)user["NetMessageGroups"];
                        for (int i = 0; i < groupIds.Count; i++)
                            groupIds[i] = GetGroupNewId(groupIds[i]);
                        user["NetMessageGroups"] = groupIds;

                        groupIds = (List<Guid>)user["SmsMessageGroups"];
                        for (int i = 0; i < groupIds.Count; i++)
                            groupIds[i] = GetGroupNewId(groupIds[i]);
                        user["SmsMessageGroups"] = groupIds;

                        groupIds = (List<Guid>)user["EmailNotificationUsers"];
                        for (int i = 0; i < groupIds.Count; i++)
                            groupIds[i] = GetUserNewId(groupIds[i]);
                        user["EmailNotificationUsers"] = groupIds;

                        groupIds = (List<Guid>)user["NetMessageUsers"];
                        for (int i = 0; i < groupIds.Count; i++)
                            groupIds[i] = GetUserNewId(groupIds[i]);
                        user["NetMessageUsers"] = groupIds;

                        groupIds = (List<Guid>)user["SmsMessageUsers"];
                        for (int i = 0; i < groupIds.Count; i++)
                            groupIds[i] = GetUserNewId(groupIds[i]);
                        user["SmsMessageUsers"] = groupIds;
                    }
                }

                // Runs after the merge so imported rules, profiles and folders get consecutive
                // priorities alongside the local ones.
                LANDETROLog.LogInfo("Adjusting priorites");
                AdjustProcessingRulesPriorities();

                // Writes every top-level object to disk now instead of waiting for the next
                // refresh pass.
                foreach (DObjInfo oi in m_settingsStg.ObjectsInfo.Values)
                {
                    LANDETROLog.LogInfo("Populating parent for {0}", oi.ObjectName);
                    oi.FlushToDisk(true);
                }

                foreach (DObjInfo oi in Settings.ObjectsInfo.Values)
                    oi.FlushToDisk(true);

                //add the coresponding rule set to all the computers/groups
                ProfilesManager pm = new ProfilesManager();
                // If a profile named 'Custom rule set' exists, its Id is added to every group and
                // to each computer in those groups. Each group and computer is saved through
                // ComputersManager.
                Profile crs = pm.GetProfileByName("Custom rule set", ProfileType.WindowsEvents);

                if (crs != null)
                {
                    ComputersManager cm = new ComputersManager();
                    List<ComputerGroupInfo> cgs = ComputersManager.GetGroups();
                    foreach (ComputerGroupInfo cg in cgs)
                    {
                        cg.Profiles.Add(crs.Id);
                        cm.UpdateGroup(cg);
                        List<ComputerInfo> computers = cm.GetComputers(cg.Id);
                        foreach (ComputerInfo ci in computers)
                        {
                            ci.Profiles.Add(crs.Id);
                            cm.UpdateComputer(ci);
                        }
                    }
                }

                m_settingsStg.AdjustObjectsAfterMerge();
            }
            catch (Exception e)
            {
                LANDETROLog.LogException(e);
            }

            CfgMutex.Release();

            // Runs after the mutex is released, even after a failure, so the next merge starts
            // with null maps and the factory flag cleared.
            ResetMappingsState();
        }

        /// <summary>
        /// Copies the listed auxiliary files from sourceFolder into the data folder, deleting any
        /// existing copy first. Source files that do not exist are skipped. Each file has its own
        /// try, so one failure is logged and the rest still copy.
        /// </summary>
        public static void CopyAuxSettingsFiles(string sourceFolder)
        {
            try
            {
                List<string> fileNames = new List<string>();
                fileNames.Add("toolcfg_gficomms.xml");
                fileNames.Add("toolcfg_authentication");
                fileNames.Add("toolcfg_snmpOIDs.xml.gz");
                fileNames.Add("toolcfg_snmpTrapTypes.bin.gz");
                fileNames.Add("AutoUpdate\\updaterState.xml");
                fileNames.Add("AutoUpdate\\config.xml");

                foreach (string s in fileNames)
                {
                    try
                    {
                        if (File.Exists(sourceFolder + "\\" + s))
                        {
                            if (File.Exists(Config.DataFolder + "\\" + s))
                                File.Delete(Config.DataFolder + "\\" + s);

                            File.Copy(sourceFolder + "\\" + s, Config.DataFolder + "\\" + s);
                        }
                    }
                    catch (Exception ee)
                    {
                        LANDETROLog.LogException(ee);
                    }
                }
            }
            catch (Exception e)
            {
                LANDETROLog.LogException(e);
            }
        }

        /// <summary>
        /// Renumbers priorities 1, 2, 3 and so on in list order for the rules of each profile, the
        /// profiles of each folder and the folders themselves. Only values that differ are written
        /// back; for example, rules at 3, 5 and 9 become 1, 2 and 3. Numbering restarts for each
        /// folder's profiles and each profile's rules.
        /// </summary>
        private static void AdjustProcessingRulesPriorities()
        {
            try
            {
                Console.WriteLine("Adjusting priorities:");
                ProfilesManager pm = new ProfilesManager();
                RulesManager rm = new RulesManager();

                List<ProfileType> profileTypes = new List<ProfileType>();
                profileTypes.Add(ProfileType.WindowsEvents);
                profileTypes.Add(ProfileType.W3CEvents);
                profileTypes.Add(ProfileType.SyslogEvents);
                profileTypes.Add(ProfileType.SqlServerAuditEvents);
                profileTypes.Add(ProfileType.SNMPTrapsEvents);
                profileTypes.Add(ProfileType.OracleAuditEvents);

                foreach (ProfileType profileType in profileTypes)
                {
                    int folderc = 1;
                    List<ProfileFolder> folders = pm.GetProfileFolders();
                    foreach (ProfileFolder folder in folders)
                    {
                        Console.WriteLine("Processing folder {0}", folder.Name);

                        int profilec = 1;
                        List<Profile> profiles = pm.GetProfiles(folder.Id);
                        foreach (Profile profile in profiles)
                        {
                            int rulec = 1;
                            List<RuleInfo> rules = rm.GetRulesForProfile(profile.Id);
                            foreach (RuleInfo rule in rules)
                            {
                                if (rule.Priority != rulec)
                                {
                                    rule.Priority = rulec;
                                    rm.UpdateRule(rule);
                                }

                                rulec++;
                            }

                            if (profile.Priority != profilec)
                            {
                                profile.Priority = profilec;
                                pm.UpdateProfile(profile, folder.Id);
                            }
                            profilec++;
                        }

                        if (folder.Priority != folderc)
                        {
                            folder.Priority = folderc;
                            pm.UpdateProfileFolder(folder);
                        }
                        folderc++;
                    }
                }
            }
            catch (Exception e)
            {
                LANDETROLog.LogException(e);
            }
        }

        /// <summary>
        /// Returns the static merge state to idle: no maps and the factory flag off.
        /// </summary>
        private static void ResetMappingsState()
        {
            m_groupOldIdToNewId = null;
            m_userOldIdToNewId = null;
            m_importingFactorySettings = false;
        }

        private static void InitializeMappings()
        {
            ConfigMgr.m_groupOldIdToNewId = new Dictionary<Guid, Guid>();
            ConfigMgr.m_userOldIdToNewId = new Dictionary<Guid, Guid>();
        }

        /// <summary>
        /// A later call for the same old id overwrites the earlier mapping.
        /// </summary>
        internal static void AddUserOldIdToNewId(Guid oldId, Guid newId)
        {
            ConfigMgr.m_userOldIdToNewId[oldId] = newId;
        }

        internal static void AddGroupOldIdToNewId(Guid oldId, Guid newId)
        {
            ConfigMgr.m_groupOldIdToNewId[oldId] = newId;
        }

        /// <summary>
        /// The dictionary indexer throws KeyNotFoundException for an unmapped id, and a
        /// NullReferenceException while the maps are null.
        /// </summary>
        internal static Guid GetUserNewId(Guid oldId)
        {
            return ConfigMgr.m_userOldIdToNewId[oldId];
        }

        internal static Guid GetGroupNewId(Guid oldId)
        {
            return ConfigMgr.m_groupOldIdToNewId[oldId];
        }

        /// <summary>
        /// Records an identity mapping only for names strictly below the Groups or Users folder;
        /// the length check excludes the folder itself. Returns whether a mapping was recorded, and
        /// always false in factory mode.
        /// </summary>
        internal static bool RetainOldId(DObj obj, string objectName)
        {
            if (!m_importingFactorySettings)
            {
                if (objectName.StartsWith(@"ESM Settings.Authentication.Groups") && objectName.Length > "ESM Settings.Authentication.Groups".Length)
                {
                    AddGroupOldIdToNewId(obj.Id, obj.Id);
                    return true;
                }

                if (objectName.StartsWith(@"ESM Settings.Authentication.Users") && objectName.Length > "ESM Settings.Authentication.Users".Length)
                {
                    AddUserOldIdToNewId(obj.Id, obj.Id);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Redirects only ids that RetainOldId seeded, pointing them at the merged object's local
        /// Id. Other ids are ignored.
        /// </summary>
        internal static void UpdateOldToNewMap(DObj destObj, Guid oldId)
        {
            if (ConfigMgr.m_groupOldIdToNewId.ContainsKey(oldId))
                ConfigMgr.m_groupOldIdToNewId[oldId] = destObj.Id;

            if (ConfigMgr.m_userOldIdToNewId.ContainsKey(oldId))
                ConfigMgr.m_userOldIdToNewId[oldId] = destObj.Id;
        }

        /// <summary>
        /// Returns clones of the named objects keyed by the requested names; LocObj creates names
        /// that are missing. An exception stops the loop and the method returns what was fetched so
        /// far.
        /// </summary>
        public static Dictionary<string, DObj> FetchObjects(List<string> names)
        {
            Dictionary<string, DObj> result = new Dictionary<string, DObj>();
            CfgMutex.WaitOne();

            try
            {
                foreach (string name in names)
                {
                    DObj obj = LocObj(name).CloneObject();
                    result[name] = obj;
                }
            }
            catch (Exception e)
            {
                LANDETROLog.LogException(e);
            }

            CfgMutex.Release();
            return result;
        }

        /// <summary>
        /// Replaces three files in the data folder with copies from its FactorySettings subfolder.
        /// One try covers all three, so a failure on one file leaves the later ones unchanged.
        /// </summary>
        public static void RestoreSNMPOids()
        {
            try
            {
                List<string> names = new List<string>();
                names.Add("toolcfg_gficomms.xml");
                names.Add("toolcfg_snmpOIDs.xml.gz");
                names.Add("toolcfg_snmpTrapTypes.bin.gz");

                foreach (string s in names)
                {
                    if (File.Exists(Config.DataFolder + "\\" + s))
                        File.Delete(Config.DataFolder + "\\" + s);

                    File.Copy(Config.DataFolder + "\\FactorySettings\\" + s, Config.DataFolder + "\\" + s);
                }
            }
            catch (Exception e)
            {
                LANDETROLog.LogException(e);
            }
        }

        public static SafeMutex CfgMutex
        {
            get
            {
                return m_cfgMutex;
            }
        }

        /// <summary>
        /// Old-to-new id maps for a single merge. They are null outside MergeObjects and during
        /// factory imports.
        /// </summary>
        private static Dictionary<Guid, Guid> m_groupOldIdToNewId;
        private static Dictionary<Guid, Guid> m_userOldIdToNewId;
        /// <summary>
        /// True only between MergeFactorySettingsObjects and the end of its merge.
        /// </summary>
        private static bool m_importingFactorySettings = false;
        private static Thread m_configurationRefreshThread;
        private static SafeMutex m_cfgMutex;
        private static SettingsStorage m_settingsStg;

        public static SettingsStorage Settings
        {
            get { return m_settingsStg; }
            set { m_settingsStg = value; }
        }

        /// <summary>
        /// Per-object checksum strings read from checksums.dat, or null when the file could not be
        /// read.
        /// </summary>
        private static Dictionary<Guid, string> m_checksums;

        public static DateTime LastModTime
        {
            get
            {
                ConfigMgr.CfgMutex.WaitOne();
                DateTime t = Settings.LastModTime;
                ConfigMgr.CfgMutex.Release();
                return t;
            }
        }
        
        /// <summary>
        /// Returns the later of the modification times of the 'ESM Settings' and 'General Settings'
        /// top-level objects.
        /// </summary>
        public static DateTime LastUIActivity
        {
            get
            {
                CfgMutex.WaitOne();

                DateTime result = Settings.ObjectsInfo["ESM Settings"].LastModTime;
                if (Settings.ObjectsInfo["General Settings"].LastModTime > result)
                    result = Settings.ObjectsInfo["General Settings"].LastModTime;

                CfgMutex.Release();

                return result;
            }
        }

        /// <summary>
        /// Loads 'Event Sources' under 'ESM Settings' if it is not loaded yet and returns its
        /// modification time. Returns DateTime.MinValue on any failure.
        /// </summary>
        public static DateTime LastEventSourcesChange
        {
            get
            {
                DateTime t = DateTime.MinValue;
                ConfigMgr.CfgMutex.WaitOne();

                try
                {
                    DObjFolderInfo esSettingsFolder = (DObjFolderInfo)ConfigMgr.Settings.ObjectsInfo["ESM Settings"];
                    DObjInfo es = esSettingsFolder.ObjectInfos["Event Sources"];

                    if (!es.IsLoaded)
                        es.LoadObject();

                    t = es.LastModTime;
                }
                catch (Exception e)
                {
                    LANDETROLog.LogException(e);
                }

                ConfigMgr.CfgMutex.Release();

                return t;
            }
        }

        /// <summary>
        /// Walks 'ESM Settings', then 'Processing', then 'Rule Sets', loading the last if needed,
        /// and returns its modification time. Returns DateTime.MinValue on any failure.
        /// </summary>
        public static DateTime LastEventProcessingRulesChange
        {
            get
            {
                DateTime t = DateTime.MinValue;
                ConfigMgr.CfgMutex.WaitOne();

                try
                {
                    DObjFolderInfo esSettingsFolder = (DObjFolderInfo)ConfigMgr.Settings.ObjectsInfo["ESM Settings"];
                    DObjFolderInfo procFolder = (DObjFolderInfo)esSettingsFolder.ObjectInfos["Processing"];
                    DObjFolderInfo procRulesManager = (DObjFolderInfo)procFolder.ObjectInfos["Rule Sets"];

                    if (!procRulesManager.IsLoaded)
                        procRulesManager.LoadObject();

                    t = procRulesManager.LastModTime;
                }
                catch (Exception e)
                {
                    LANDETROLog.LogException(e);
                }

                ConfigMgr.CfgMutex.Release();

                return t;
            }
        }

        /// <summary>
        /// Returns the later of the stored 'lastActivity' value and the object's own modification
        /// time, or DateTime.MinValue if the lookup fails. Neither accessor takes the mutex.
        /// </summary>
        public static DateTime LastServiceActivity
        {
            get
            {
                try
                {
                    DateTime prop;
                    DObj obj = ConfigMgr.Settings.LookupTLObjectByName("ESM Service State");

                    if (obj.Vals.ContainsKey("lastActivity"))
                        prop = (DateTime)obj["lastActivity"];
                    else
                        prop = DateTime.MinValue;

                    if (obj.LastModTime > prop)
                        prop = obj.LastModTime;

                    return prop;
                }
                catch (Exception e)
                {
                    LANDETROLog.LogException(e);
                    return DateTime.MinValue;
                }
            }

            // Sets the value on the in-memory object only; a failure is logged and ignored.
            set
            {
                try
                {
                    DObj obj = ConfigMgr.Settings.LookupTLObjectByName("ESM Service State");
                    obj["lastActivity"] = value;
                }
                catch (Exception e)
                {
                    LANDETROLog.LogException(e);
                }
            }
        }
    }
}
