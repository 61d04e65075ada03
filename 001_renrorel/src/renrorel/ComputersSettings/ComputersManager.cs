/*
 * Moves computer-group and computer settings between the shared settings tree and plain
 * ComputerGroupInfo and ComputerInfo objects, and answers per-computer questions for the event
 * collectors. Groups are the direct children of O_ComputerGroups._DObj and computers are the
 * children of a group node; C_ComputerGroupInfo and C_ComputerInfo wrap a node reached by name.
 * Paired FromClass and Fill methods copy every field across, encrypting the SNMP trap decode
 * password on the way in and decrypting it on the way out. Effective settings come from an inherit
 * flag on the computer that selects either its own value or its group's. The static part keeps
 * lookup caches keyed by lowercased computer name and name-to-address maps built with DNS, all
 * guarded by a lock on typeof(ComputersManager) and rebuilt when configuration timestamps move
 * forward; many methods catch every exception, log it and return null, false, -1 or whatever list
 * they had built.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using NSESMSettings;
using NSESMSettings.NSEventSources.NSComputerGroups;
using System.Globalization;

namespace renrorel.ComputersSettings
{
    /// <summary>
    /// Manages Computers using the settings objects provided by NSESmSettings
    /// </summary>
    public class ComputersManager
    {
        #region Group Methods
        /// <summary>
        /// Writes every field of a ComputerGroupInfo into the wrapped group node. The Id is not
        /// copied; AddGroup reads the node's own Id afterwards. A field added to ComputerGroupInfo
        /// needs a line here and a matching one in GroupInfoFromClass, or it will not round-trip.
        /// An exception stops the copy at that field and is logged, and the fields written before
        /// it stay written.
        /// </summary>
        private void FillClassFromGroup(C_ComputerGroupInfo groupClass, ComputerGroupInfo groupInfo)
        {
            try
            {

                groupClass.Description = groupInfo.Description;
                groupClass.Enabled = groupInfo.Enabled;

                groupClass.InternalPassword = groupInfo.InternalPassword;
                groupClass.InternalUserName = groupInfo.InternalUserName;
                groupClass.Name = groupInfo.Name;
                groupClass.NormalOperationTime = groupInfo.NormalOperationTime;
                groupClass.SNMPTrapsArchiveAll = groupInfo.SNMPTrapsArchiveAll;
               
                // The stored value is the encrypted form and GroupInfoFromClass decrypts it, so
                // the ComputerGroupInfo carries the plain password. InternalPassword above is
                // copied unchanged in both directions.
                groupClass.SNMPTrapsDecodePassword = EncryptionModule.Encrypter.Encrypt(groupInfo.SNMPTrapsDecodePassword);
                groupClass.SNMPTrapsDecodeMessages = groupInfo.SNMPTrapsDecodeMessages;
                groupClass.SNMPTrapsProcessEvents = groupInfo.SNMPTrapsProcessEvents;

                groupClass.SyslogArchiveAll = groupInfo.SyslogArchiveAll;
                groupClass.SyslogProcessEvents = groupInfo.SyslogProcessEvents;
                groupClass.SyslogDecodeMBCS =  groupInfo.SyslogDecodeMBCS;
                groupClass.SyslogCodePage = groupInfo.SyslogCodePage;
                groupClass.SyslogParseSchema = groupInfo.SyslogParseSchema;


                groupClass.W3cArchiveAll = groupInfo.W3cArchiveAll;
                groupClass.W3cProcessSubdirs = groupInfo.W3cProcessSubdirs;
                groupClass.W3CFolders = groupInfo.W3CFolders;
                groupClass.W3cPurgeEvents = groupInfo.W3cPurgeEvents;

                groupClass.TextLogParseSchema = groupInfo.TextLogParseSchema;

                groupClass.WindowsArchiveAllEvents = groupInfo.WindowsArchiveAllEvents;
                groupClass.WindowsEventsLogs = groupInfo.WindowsEventsLogs;
                groupClass.WindowsPurgeEvents = groupInfo.WindowsPurgeEvents;
                groupClass.WindowsWriteExtTags = groupInfo.WindowsWriteExtTags;

                // The names differ on the two sides: ProfileIds in the settings class, Profiles in
                // the info object.
                groupClass.ProfileIds = groupInfo.Profiles;

                groupClass.ScanFrequency = groupInfo.ScanFrequency;

                groupClass.WindowsVistaSubscription = groupInfo.WindowsVistaSubscription;

                groupClass.IsServer = groupInfo.IsServer;

                groupClass.ChecksEnabled = groupInfo.ChecksEnabled;
                groupClass.EnableMonitoring = groupInfo.EnableMonitoring;

                groupClass.AuditThresholdEnabled = groupInfo.AuditThresholdEnabled;
                groupClass.AuditThresholdInterval = groupInfo.AuditThresholdInterval;

                groupClass.Checks = groupInfo.Checks;
                
                //AD sync props
                groupClass.DomainName = groupInfo.DomainName;
                groupClass.DomainSyncFlags = groupInfo.DomainSyncFlags;
                groupClass.SyncType = groupInfo.SyncType;
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }
        }

        /// <summary>
        /// Builds a fresh ComputerGroupInfo from a wrapped group node, including the node's Id. On
        /// any exception the partly built object is dropped and null is returned, which GetGroups
        /// uses to skip that group.
        /// </summary>
        private static ComputerGroupInfo GroupInfoFromClass(C_ComputerGroupInfo groupClass)
        {
            ComputerGroupInfo group = null;

            try
            {
                group = new ComputerGroupInfo();


                group.Id = groupClass._DObj.Id;
                group.Description = groupClass.Description;
                group.Enabled = groupClass.Enabled;
                group.InternalPassword = groupClass.InternalPassword;
                group.InternalUserName = groupClass.InternalUserName;
                group.Name = groupClass.Name;
                group.NormalOperationTime = groupClass.NormalOperationTime;
                group.SNMPTrapsArchiveAll = groupClass.SNMPTrapsArchiveAll;
                group.SNMPTrapsProcessEvents = groupClass.SNMPTrapsProcessEvents;
                // Inverse of the Encrypt call in FillClassFromGroup.
                group.SNMPTrapsDecodePassword = EncryptionModule.Encrypter.Decrypt(groupClass.SNMPTrapsDecodePassword);
                group.SNMPTrapsDecodeMessages = groupClass.SNMPTrapsDecodeMessages;

                group.SyslogArchiveAll = groupClass.SyslogArchiveAll;
                group.SyslogProcessEvents = groupClass.SyslogProcessEvents;
                group.SyslogDecodeMBCS = groupClass.SyslogDecodeMBCS;
                group.SyslogCodePage = groupClass.SyslogCodePage;
                group.SyslogParseSchema = groupClass.SyslogParseSchema;

                group.W3cArchiveAll = groupClass.W3cArchiveAll;
                group.W3cProcessSubdirs = groupClass.W3cProcessSubdirs;
                group.W3CFolders = groupClass.W3CFolders;
                group.W3cPurgeEvents = groupClass.W3cPurgeEvents;

                group.TextLogParseSchema = groupClass.TextLogParseSchema;

                group.WindowsArchiveAllEvents = groupClass.WindowsArchiveAllEvents;
                group.WindowsEventsLogs = groupClass.WindowsEventsLogs;
                group.WindowsPurgeEvents = groupClass.WindowsPurgeEvents;
                group.WindowsWriteExtTags = groupClass.WindowsWriteExtTags;

                group.Profiles = groupClass.ProfileIds;
                group.ScanFrequency = groupClass.ScanFrequency;
                group.WindowsVistaSubscription = groupClass.WindowsVistaSubscription;

                group.IsServer = groupClass.IsServer;

                group.ChecksEnabled = groupClass.ChecksEnabled;
                group.EnableMonitoring = groupClass.EnableMonitoring;
                group.AuditThresholdEnabled = groupClass.AuditThresholdEnabled;
                group.AuditThresholdInterval = groupClass.AuditThresholdInterval;

                group.Checks = groupClass.Checks;

                group.DomainName = groupClass.DomainName;
                group.DomainSyncFlags = groupClass.DomainSyncFlags;
                group.SyncType = groupClass.SyncType;
            }
            catch (Exception ex)
            {
                group = null;
                LANDETROLog.LogException(ex);
            }

            return group;
        }
 
        /// <summary>
        /// Instance wrapper over the static GetGroups, for callers holding a ComputersManager.
        /// </summary>
        public List<ComputerGroupInfo> GetComputersGroups() 
        {
            return GetGroups();
        }
 
        /// <summary>
        /// Returns one ComputerGroupInfo per child of the groups root, in the root's dictionary
        /// enumeration order. Groups whose conversion returned null are left out. An exception
        /// during the walk is logged and the groups collected so far are returned.
        /// </summary>
        public static List<ComputerGroupInfo> GetGroups()
        {
            List<ComputerGroupInfo> list = new List<ComputerGroupInfo>();
            ComputerGroupInfo group = null;

            try
            {
                foreach (ESMSettings.Data.DObj obj in O_ComputerGroups._DObj.Objs.Values)
                {
                    // Each group is reopened through C_ComputerGroupInfo by its name rather than
                    // read from obj directly.
                    C_ComputerGroupInfo groupClass = new C_ComputerGroupInfo(obj.Name);
                    group = GroupInfoFromClass(groupClass);

                    if (group != null)
                    {
                        list.Add(group);
                    }
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }

            return list;
        }

        /// <summary>
        /// Linear scan of the direct children of the groups root, so only group ids can match. A
        /// computer's id or an unknown id yields null.
        /// </summary>
        public ComputerGroupInfo GetGroup(Guid id)
        {
            ComputerGroupInfo groupInfo = null;

            try
            {
                foreach (ESMSettings.Data.DObj obj in O_ComputerGroups._DObj.Objs.Values)
                {                   
                    if (id == obj.Id)
                    {
                        C_ComputerGroupInfo cGroupInfo = new C_ComputerGroupInfo(obj.Name);

                        groupInfo = GroupInfoFromClass(cGroupInfo);

                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }

            return groupInfo;
        }

        /// <summary>
        /// Looks the group up by its dictionary key, which is the sanitized name, so callers may
        /// pass the name as typed. Returns null when no such key exists or on error.
        /// </summary>
        public ComputerGroupInfo GetGroupByName(string name)
        {
            ComputerGroupInfo groupInfo = null;

            try
            {
                string realName = Utils.SanitizeString(name);
                if (O_ComputerGroups._DObj.Objs.ContainsKey(realName))
                {
                    C_ComputerGroupInfo cGroupInfo = new C_ComputerGroupInfo(realName);

                    groupInfo = GroupInfoFromClass(cGroupInfo);
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }

            return groupInfo;
        }

        /// <summary>
        /// Removes the group node from the groups root, after which the computer nodes held in its
        /// Objs are no longer reachable from the root. An unknown id does nothing.
        /// </summary>
        public void DeleteGroup(Guid id)
        {
            try
            {
                ESMSettings.Data.DObj objToDelete = O_ComputerGroups._DObj.LookupObjectById(id);

                if (objToDelete != null)
                {
                    LANDETROLog.LogInfo("Deleting group {0}", objToDelete.Name);
                    O_ComputerGroups._DObj.Objs.Remove(objToDelete.Name);
                    O_ComputerGroups._DObj.IsModified = true;
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }
        }

        /// <summary>
        /// Renames the node when the sanitized name changed, then rewrites every field through
        /// AddGroup. A name already used by another group raises ArgumentException, which the catch
        /// below logs, so the call returns quietly and no field is written. An unknown Id also ends
        /// in the catch with nothing written.
        /// </summary>
        public void UpdateGroup(ComputerGroupInfo group)
        {
            try
            {
                ESMSettings.Data.DObj grpObj = O_ComputerGroups._DObj.LookupObjectById(group.Id);

                //rename already modifies the group
                if (grpObj.Name != Utils.SanitizeString(group.Name))
                {
                    ESMSettings.Data.DObj parent = grpObj.Parent;
                    if (parent.Objs.ContainsKey(Utils.SanitizeString(group.Name)))
                        throw new ArgumentException("A group named '" + group.Name + "' already exists.");
                    // The old key is removed before Name changes because the dictionary is keyed
                    // by name; the node is then re-added under the new key so key and Name agree.
                    // Example: renaming group Lab to Lab2 leaves parent.Objs with key Lab2
                    // pointing at the same node, same Id.
                    parent.Objs.Remove(grpObj.Name);
                    grpObj.Name = Utils.SanitizeString(group.Name);
                    parent.Objs.Add(grpObj.Name, grpObj);
                    parent.IsModified = true;
                }

                // AddGroup builds its C_ComputerGroupInfo from the sanitized name, which after the
                // rename above is the node's key.
                this.AddGroup(group);
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }
        }

        /// <summary>
        /// Writes the group through a C_ComputerGroupInfo built on the sanitized name, then copies
        /// that node's Id back into group.Id so the caller's object identifies the stored group.
        /// UpdateGroup reuses this for all its field writes. On error the Id is left as it was.
        /// </summary>
        public void AddGroup(ComputerGroupInfo group)
        {
            try
            {
                LANDETROLog.LogInfo("Adding group '{0}'", group.Name);

                C_ComputerGroupInfo groupClass = new C_ComputerGroupInfo(Utils.SanitizeString(group.Name));

                this.FillClassFromGroup(groupClass, group);

                group.Id = groupClass._DObj.Id;
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }
        }

        /// <summary>
        /// Orders the group's profile ids by ProfileIdInfo's own comparison after attaching each
        /// profile's Priority, its parent folder's Id and that folder's Priority, all looked up in
        /// the whole ConfigMgr.Settings tree. Keying by Guid first drops duplicates: Profiles of A,
        /// B, A yields two entries. Entries reach retList only after every lookup succeeded, so one
        /// id that cannot be resolved makes the logged result an empty list.
        /// </summary>
        private List<ProfileIdInfo> GetProfilesIdsInfo(ComputerGroupInfo info)
        {
            Dictionary<Guid, ProfileIdInfo> infos = new Dictionary<Guid, ProfileIdInfo>();
            List<ProfileIdInfo> retList = new List<ProfileIdInfo>();

            try
            {
                foreach (Guid guid in info.Profiles)
                {
                    ProfileIdInfo pii = new ProfileIdInfo();
                    pii.ProfileId = guid;

                    infos[pii.ProfileId] = pii;
                }

                foreach (Guid guid in infos.Keys)
                {
                    ESMSettings.Data.DObj obj = ConfigMgr.Settings.LookupObjectById(guid);
                    // The (int) casts unbox the stored Priority values; a value boxed as any other
                    // numeric type makes the cast throw and ends in the catch.
                    infos[guid].ProfilePriority = (int)obj["Priority"];
                    infos[guid].FolderId = obj.Parent.Id;
                    infos[guid].FolderPriority = (int)(obj.Parent["Priority"]);
                }

                foreach (ProfileIdInfo info1 in infos.Values)
                {
                    retList.Add(info1);
                }

                // Uses ProfileIdInfo's default comparison; the ordering rules live in that type.
                retList.Sort();
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }

            return retList;
        }

        /// <summary>
        /// Keeps only the ProfileId of each sorted entry, giving the group's distinct profile ids
        /// in ProfileIdInfo order, or an empty list when resolution failed.
        /// </summary>
        public List<Guid> getProfilesIdsForGroup(ComputerGroupInfo info)
        {
            List<Guid> psInfo = new List<Guid>();

            try
            {
                List<ProfileIdInfo> psInfos = this.GetProfilesIdsInfo(info);

                foreach (ProfileIdInfo info1 in psInfos)
                {
                    psInfo.Add(info1.ProfileId);
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }

            return psInfo;
        }

        /// <summary>
        /// Stores the list under the group node's ProfileIds key. An unknown group id makes the
        /// lookup return null and the assignment throws into the logged catch.
        /// </summary>
        void updateProfilesForGroup(Guid groupId, List<Guid> ids)
        {
            try
            {
                O_ComputerGroups._DObj.LookupObjectById(groupId)["ProfileIds"] = ids;
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }
        }

        /// <summary>
        /// True as soon as any group node has at least one child. Because the loop stops on the
        /// first true, res holds the answer for all groups: child counts 0, 3, 0 give true at the
        /// second group. No groups, or an exception, give false.
        /// </summary>
        public bool HasComputers()
        {
            bool res;

            try
            {
                res = false;

                foreach (ESMSettings.Data.DObj obj in O_ComputerGroups._DObj.Objs.Values)
                {
                    res = obj.Objs.Count > 0;
  
                    if (res)
                    {
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);

                res = false;
            }

            return res;
        }

        #endregion

        #region Computers Methods
        /// <summary>
        /// Builds a ComputerInfo for each child key of the given group, addressing each computer by
        /// the group's full name plus its key. An unknown group id throws on GetFullName, which is
        /// logged, and the empty list is returned.
        /// </summary>
        public List<ComputerInfo> GetComputers(Guid groupId)
        {
            List<ComputerInfo> compList = new List<ComputerInfo>();

            try
            {
                LANDETROLog.LogInfo("Getting computers for group '{0}'.", groupId);
                ESMSettings.Data.DObj grpObj = O_ComputerGroups._DObj.LookupObjectById(groupId);
                string grpObjFullName = grpObj.GetFullName();

                foreach (string computer in grpObj.Objs.Keys)
                {

                    C_ComputerInfo comp = new C_ComputerInfo(grpObjFullName, computer);
                    ComputerInfo info = this.ComputerInfoFromClass(comp);

                    if (info != null)
                    {
                        compList.Add(info);
                    }
                }

                LANDETROLog.LogInfo("Computer list fetched '{0}'.", groupId);
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }

            return compList;
        }

        /// <summary>
        /// Copies the wrapped computer node into a new ComputerInfo, taking Id from the node and
        /// GroupId from its parent node. FillClassFromComputerInfo is the reverse; several pairs
        /// differ in name (WindowsInheritSettings and WindowsEventsInheritSettings, KeyPassphrase
        /// and InternalKeyPassphrase, ProfileIds and Profiles), so a new field must be added on
        /// both sides under the matching names.
        /// </summary>
        private ComputerInfo ComputerInfoFromClass(C_ComputerInfo compInfo)
        {
            ComputerInfo info = null;

            try
            {
                info = new ComputerInfo();

                //Flags
                info.Enabled = compInfo.Enabled;
                info.GroupId = compInfo._DObj.Parent.Id;
                info.Id = compInfo._DObj.Id;
                info.InheritCredentials = compInfo.InheritCredentials;
                info.Description = compInfo.Description;
                info.InternalPassword = compInfo.InternalPassword;
                info.InternalUserName = compInfo.InternalUserName;
                info.Name = compInfo.Name;
                info.Profiles = compInfo.ProfileIds;
                info.SNMPTrapsArchiveAll = compInfo.SNMPTrapsArchiveAll;
                info.SNMPTrapsInheritSettings = compInfo.SNMPTrapsInheritSettings;
                info.SNMPTrapsProcessEvents = compInfo.SNMPTrapsProcessEvents;
                
                // Decrypts the stored SNMP decode password; FillClassFromComputerInfo encrypts it
                // on the way in.
                info.SNMPTrapsDecodePassword = EncryptionModule.Encrypter.Decrypt(compInfo.SNMPTrapsDecodePassword);
                info.SNMPTrapsDecodeMessages = compInfo.SNMPTrapsDecodeMessages;
                info.SyslogArchiveAll = compInfo.SyslogArchiveAll;
                info.SyslogInheritSettings = compInfo.SyslogInheritSettings;
                info.SyslogProcessEvents = compInfo.SyslogProcessEvents;

                info.SyslogDecodeMBCS = compInfo.SyslogDecodeMBCS;
                info.SyslogCodePage = compInfo.SyslogCodePage;
                info.SyslogParseSchema = compInfo.SyslogParseSchema;


                info.W3cArchiveAll = compInfo.W3cArchiveAll;
                info.W3cProcessSubdirs = compInfo.W3cProcessSubdirs;
                info.W3CFolders = compInfo.W3CFolders;
                info.W3CInheritSettings = compInfo.W3CInheritSettings;
                info.W3cPurgeEvents = compInfo.W3cPurgeEvents;

                info.TextLogParseSchema = compInfo.TextLogParseSchema;
                
                info.WindowsArchiveAllEvents = compInfo.WindowsArchiveAllEvents;
                info.WindowsEventsLogs = compInfo.WindowsEventsLogs;
                info.WindowsEventsInheritSettings = compInfo.WindowsInheritSettings;
                info.WindowsPurgeEvents = compInfo.WindowsPurgeEvents;
                info.WindowsWriteExtTags = compInfo.WindowsWriteExtTags;
                info.WindowsVistaSubscription = compInfo.WindowsVistaSubscription;

                info.IsServer = compInfo.IsServer;

                info.ChecksEnabled = compInfo.ChecksEnabled;
                info.Checks = compInfo.Checks;
                info.InheritChecks = compInfo.InheritChecks;

                info.AuditThresholdEnabled = compInfo.AuditThresholdEnabled;
                info.AuditThresholdInterval = compInfo.AuditThresholdInterval;

                info.InheritIsServer = compInfo.InheritIsServer;

                info.MachineFunctionalType = compInfo.MachineFunctionalType;

                info.SSHUserName = compInfo.SSHUserName;
                info.PrivateKey = compInfo.PrivateKey;
                info.InternalKeyPassphrase = compInfo.KeyPassphrase;
                info.EnableMonitoring = compInfo.EnableMonitoring;
                info.InheritMonitoring = compInfo.InheritMonitoring;
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }

            return info;
        }

        /// <summary>
        /// Writes a ComputerInfo into the wrapped computer node. With preserveId the node's Id is
        /// first overwritten with compInfo.Id, so AddComputer copying the Id back returns that same
        /// value; without it the node's own Id stands. GroupId is not written here; the group
        /// follows from the node the class was built on.
        /// </summary>
        private void FillClassFromComputerInfo(C_ComputerInfo compClass, ComputerInfo compInfo, bool preserveId)
        {
            try
            {
                if (preserveId)
                {
                    compClass._DObj.Id = compInfo.Id;
                }

                compClass.Enabled = compInfo.Enabled;
                compClass.InheritCredentials = compInfo.InheritCredentials;
                compClass.Description = compInfo.Description;
                compClass.InternalPassword = compInfo.InternalPassword;
                compClass.InternalUserName = compInfo.InternalUserName;
                compClass.Name = compInfo.Name;
                compClass.ProfileIds = compInfo.Profiles;
                compClass.SNMPTrapsArchiveAll = compInfo.SNMPTrapsArchiveAll;
                compClass.SNMPTrapsInheritSettings = compInfo.SNMPTrapsInheritSettings;
                compClass.SNMPTrapsProcessEvents = compInfo.SNMPTrapsProcessEvents;
                compClass.SNMPTrapsDecodeMessages = compInfo.SNMPTrapsDecodeMessages;
                compClass.SNMPTrapsDecodePassword = EncryptionModule.Encrypter.Encrypt(compInfo.SNMPTrapsDecodePassword);
                compClass.SyslogArchiveAll = compInfo.SyslogArchiveAll;
                compClass.SyslogInheritSettings = compInfo.SyslogInheritSettings;
                compClass.SyslogProcessEvents = compInfo.SyslogProcessEvents;

                compClass.SyslogDecodeMBCS = compInfo.SyslogDecodeMBCS;
                compClass.SyslogCodePage = compInfo.SyslogCodePage;
                compClass.SyslogParseSchema = compInfo.SyslogParseSchema;

                compClass.W3cArchiveAll = compInfo.W3cArchiveAll;
                compClass.W3cProcessSubdirs = compInfo.W3cProcessSubdirs;
                compClass.W3CFolders = compInfo.W3CFolders;
                compClass.W3CInheritSettings = compInfo.W3CInheritSettings;
                compClass.W3cPurgeEvents = compInfo.W3cPurgeEvents;
                compClass.TextLogParseSchema = compInfo.TextLogParseSchema;
                compClass.WindowsArchiveAllEvents = compInfo.WindowsArchiveAllEvents;
                compClass.WindowsEventsLogs = compInfo.WindowsEventsLogs;
                compClass.WindowsInheritSettings = compInfo.WindowsEventsInheritSettings;
                compClass.WindowsPurgeEvents = compInfo.WindowsPurgeEvents;
                compClass.WindowsWriteExtTags = compInfo.WindowsWriteExtTags;
                compClass.WindowsVistaSubscription = compInfo.WindowsVistaSubscription;

                compClass.IsServer = compInfo.IsServer;
                
                compClass.ChecksEnabled = compInfo.ChecksEnabled;
                compClass.Checks = compInfo.Checks;
                compClass.InheritChecks = compInfo.InheritChecks;
               
                compClass.AuditThresholdEnabled = compInfo.AuditThresholdEnabled;
                compClass.AuditThresholdInterval = compInfo.AuditThresholdInterval;

                compClass.InheritIsServer = compInfo.InheritIsServer;

                compClass.MachineFunctionalType = compInfo.MachineFunctionalType;

                compClass.SSHUserName = compInfo.SSHUserName;
                compClass.PrivateKey = compInfo.PrivateKey;
                compClass.KeyPassphrase = compInfo.InternalKeyPassphrase;
                compClass.EnableMonitoring = compInfo.EnableMonitoring;
                compClass.InheritMonitoring = compInfo.InheritMonitoring;
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }
        }

        /// <summary>
        /// Walks every group and every computer under it, converts each and sorts the result by
        /// name with CompareComputers. If the walk throws, the computers gathered so far are still
        /// sorted and returned. GetComputerNames, GetSnmpComputers, GetSyslogComputers,
        /// UpdateIpMaps and GetBlackWhiteListForSyslog all start from this list.
        /// </summary>
        public List<ComputerInfo> GetAllComputers()
        {
            List<ComputerInfo> compList = new List<ComputerInfo>();
            try
            {
                foreach (ESMSettings.Data.DObj obj in O_ComputerGroups._DObj.Objs.Values)
                {
                    string grpObjFullName = obj.GetFullName();

                    foreach (ESMSettings.Data.DObj o in obj.Objs.Values)
                    {
                        ComputerInfo info = this.ComputerInfoFromClass(new C_ComputerInfo(grpObjFullName, o.Name));
                        compList.Add(info);
                    }
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }

            compList.Sort(CompareComputers);

            return compList;
        }

        /// <summary>
        /// Orders by Name with String.CompareTo, which is culture-sensitive, so the order follows
        /// the current culture rather than ordinal character codes. An exception, such as comp1
        /// having a null Name, is logged and the pair counts as equal.
        /// </summary>
        private static int CompareComputers(ComputerInfo comp1, ComputerInfo comp2)
        {
            int val = 0;
            try
            {
                val = comp1.Name.CompareTo(comp2.Name);
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }
            return val;

        }

        /// <summary>
        /// Finds the node by id beneath the groups root and treats its parent as the group,
        /// rebuilding the computer through C_ComputerInfo from the group's full name and the node's
        /// name. Returns null with a warning for an unknown id, and null on error.
        /// </summary>
        public ComputerInfo GetComputerById(Guid id)
        {
            ComputerInfo info = null;
            LANDETROLog.LogInfo("Computer id is: {0}", id);

            try
            {
                ESMSettings.Data.DObj o = O_ComputerGroups._DObj.LookupObjectById(id);

                if (o == null)
                {
                    LANDETROLog.LogWarning("Computer not found, returning null.");
                }
                else
                {
                    ESMSettings.Data.DObj groupObj = o.Parent;

                    info = this.ComputerInfoFromClass(new C_ComputerInfo(groupObj.GetFullName(), o.Name));
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
                info = null;
            }

            return info;
        }

        /// <summary>
        /// Returns the first group whose child keys contain the sanitized name, compared
        /// case-insensitively. Groups are searched in the root's enumeration order, so if two
        /// groups held the same name the first one wins. There is no catch here; exceptions reach
        /// the caller.
        /// </summary>
        private static ESMSettings.Data.DObj GetGroupObjForComputerName(string computerName)
        {
            LANDETROLog.LogInfo("Getting group obj for computer {0}", computerName);
            string realCompName = Utils.SanitizeString(computerName);

            foreach (ESMSettings.Data.DObj groupObj in O_ComputerGroups._DObj.Objs.Values)
            {
                LANDETROLog.LogInfo("Searching group {0} for key {1}", groupObj.Name, realCompName);
                foreach (string compName in groupObj.Objs.Keys)
                {
                    if (string.Compare(compName, realCompName, true) == 0)
                    {
                        return groupObj;
                    }
                }
            }

            LANDETROLog.LogWarning("Group obj not found, returning null");
            return null;
        }

        /// <summary>
        /// When ShouldUseIpMaps is true, an address literal belonging to a configured computer is
        /// first replaced by that computer's lowercase name; other input passes through. The group
        /// is located by the sanitized name against node keys, while the final pick compares the
        /// name as passed against each ComputerInfo.Name, both ignoring case. No match or an error
        /// gives null.
        /// </summary>
        public ComputerInfo GetComputerByName(string name)
        {
            if (ShouldUseIpMaps() == true)
            {
                name = ResolveToAddr(name);
            }

            ComputerInfo computer = null;

            try
            {
                LANDETROLog.LogInfo("Getting computer by name {0}", name);
                ESMSettings.Data.DObj groupObj = ComputersManager.GetGroupObjForComputerName(name);
                if (groupObj != null)
                {
                    List<ComputerInfo> comps = this.GetComputers(groupObj.Id);

                    foreach (ComputerInfo info in comps)
                    {
                        if (string.Compare(name, info.Name, true) == 0)
                        {
                            computer = info;
                            break;
                        }
                    }

                    if (computer == null)
                    {
                        LANDETROLog.LogWarning("Computer not found.");
                    }
                }

            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
                computer = null;

            }

            return computer;
        }

        public void DeleteComputer(Guid id)
        {
            try
            {
                // The manager is constructed and discarded; nothing from it is used later in this
                // method.
                new EvtScanStats.EvtScanStatsManager();

                //Delete file data
                string path;

                // An unknown id gives null here, and reading Name below then throws into the
                // catch, so nothing is deleted.
                ComputerInfo compInfo = this.GetComputerById(id);

                // Per-computer scan state files are named after the computer, for example a
                // computer Srv01 maps to Srv01.xml in each data folder. They are removed before
                // the node; a failing file delete jumps to the catch and the node is left in
                // place.
                path = Config.DataFolder_OperationalEVTScanData + @"\" + compInfo.Name + ".xml";
                if (System.IO.File.Exists(path))
                {
                    System.IO.File.Delete(path);
                }

                path = Config.DataFolder_OperationalTextLogScanData + @"\" + compInfo.Name + ".xml";
                if (System.IO.File.Exists(path))
                {
                    System.IO.File.Delete(path);
                }

                // Deletes the computer node by id beneath the groups root.
                O_ComputerGroups._DObj.DeleteObjectById(id);
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }
        }

        /// <summary>
        /// Same rename-then-rewrite sequence as UpdateGroup, but the name clash is checked only
        /// among computers of the node's current parent group, so the same name in another group is
        /// not rejected here. The ArgumentException for a clash is caught and logged, leaving the
        /// computer unchanged.
        /// </summary>
        public void UpdateComputer(ComputerInfo info)
        {
            try
            {
                ESMSettings.Data.DObj compObj = O_ComputerGroups._DObj.LookupObjectById(info.Id);

                if (compObj.Name != Utils.SanitizeString(info.Name))
                {
                    ESMSettings.Data.DObj parent = compObj.Parent;
                    if (parent.Objs.ContainsKey(Utils.SanitizeString(info.Name)))
                        throw new ArgumentException("A computer named '" + info.Name + "' already exists.");
                    parent.Objs.Remove(compObj.Name);
                    compObj.Name = Utils.SanitizeString(info.Name);
                    parent.Objs.Add(compObj.Name, compObj);
                    parent.IsModified = true;
                }

                // Rewrites every field without preserveId, addressing the node under
                // info.GroupId's full name and the sanitized new name.
                this.AddComputer(info);
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }
        }

        /// <summary>
        /// Adds with preserveId false, so the node's own Id is copied back into computer.Id.
        /// </summary>
        public void AddComputer(ComputerInfo computer)
        {
            this.AddComputer(computer, false);
        }

        /// <summary>
        /// Addresses the computer node under the group given by computer.GroupId using the
        /// sanitized name, writes all fields and copies the node Id back into computer.Id. An
        /// unknown GroupId throws on GetFullName; the exception is logged and computer.Id is
        /// unchanged.
        /// </summary>
        public void AddComputer(ComputerInfo computer, bool preserveId)
		{
            try
            {
                LANDETROLog.LogInfo("Adding computer");
                ESMSettings.Data.DObj groupObj = O_ComputerGroups._DObj.LookupObjectById(computer.GroupId);
                LANDETROLog.LogInfo("Looking up group {0}", computer.GroupId);
				C_ComputerInfo comp = new C_ComputerInfo(groupObj.GetFullName(), Utils.SanitizeString(computer.Name));
                this.FillClassFromComputerInfo(comp, computer, preserveId);

                computer.Id = comp._DObj.Id;
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }
        }

        /// <summary>
        /// Each AddComputer catches its own errors, so one bad entry does not stop the rest; the
        /// outer catch covers failures of the loop itself, such as a null list.
        /// </summary>
        public void AddComputers(List<ComputerInfo> computers)
        {
            try
            {
                foreach (ComputerInfo info in computers)
                {
                    this.AddComputer(info);
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }
        }
		
		/// <summary>
		/// Same dedupe, resolve and sort steps as the group overload, applied to the computer's own
		/// Profiles only; the group's profiles are not merged in.
		/// </summary>
		private List<ProfileIdInfo> GetProfilesIdsInfo(ComputerInfo info)
        {
            Dictionary<Guid, ProfileIdInfo> infos = new Dictionary<Guid, ProfileIdInfo>();
            List<ProfileIdInfo> retList = new List<ProfileIdInfo>();

            try
            {
                foreach (Guid guid in info.Profiles)
                {
                    ProfileIdInfo pii = new ProfileIdInfo();
                    pii.ProfileId = guid;

                    infos[pii.ProfileId] = pii;
                }

                foreach (Guid guid in infos.Keys)
                {
                    ESMSettings.Data.DObj obj = ConfigMgr.Settings.LookupObjectById(guid);
                    infos[guid].ProfilePriority = (int)obj["Priority"];
                    infos[guid].FolderId = obj.Parent.Id;
                    infos[guid].FolderPriority = (int)(obj.Parent["Priority"]);
                }

                foreach (ProfileIdInfo info1 in infos.Values)
                {
                    retList.Add(info1);
                }

                retList.Sort();
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }

            return retList;
        }

        /// <summary>
        /// Returns the computer's distinct profile ids in ProfileIdInfo order, or an empty list if
        /// any id could not be resolved.
        /// </summary>
        public List<Guid> GetProfilesIdsForComputer(ComputerInfo info)
        {
            List<Guid> psInfo = new List<Guid>();

            try
            {
                List<ProfileIdInfo> psInfos = this.GetProfilesIdsInfo(info);

                foreach (ProfileIdInfo info1 in psInfos)
                {
                    psInfo.Add(info1.ProfileId);
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }

            return psInfo;
        }

        /// <summary>
        /// Names in the name-sorted order of GetAllComputers, with their stored case.
        /// </summary>
        public List<string> GetComputerNames()
        {
            List<string> listCN = new List<string>();
            try
            {
                List<ComputerInfo> listCI = this.GetAllComputers();

                foreach(ComputerInfo ci in listCI)
                {
                    listCN.Add(ci.Name);
                }     

            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }
            return listCN;
        }

        /// <summary>
        /// Lists, in invariant lowercase, the computers whose effective SNMP trap processing is on
        /// and that count as servers. Effective processing is the group's SNMPTrapsProcessEvents
        /// when the computer inherits SNMP settings, otherwise its own flag. Each computer costs a
        /// linear GetGroup scan.
        /// </summary>
        public List<string> GetSnmpComputers()
        {
            List<string> listCN = new List<string>();
            try
            {
                List<ComputerInfo> listCI = this.GetAllComputers();

                ComputerGroupInfo group;
                bool insert;

                foreach (ComputerInfo ci in listCI)
                {
                    group = this.GetGroup(ci.GroupId);


                    insert = false;

                    if (ci.SNMPTrapsInheritSettings == true)
                    {
                        if(group.SNMPTrapsProcessEvents == true)
                        {
                            insert = true;
                        }
                    }
                    else
                    {
                        if (ci.SNMPTrapsProcessEvents == true)
                        {
                            insert = true;
                        }
                    }

                    if (insert)
                    {
                        //Check if the computer is server;

                        if ((ci.InheritIsServer == true) && (group.IsServer == true))
                        {
                            // Reached when the computer inherits IsServer and its group is a
                            // server. Otherwise, whatever the inherit flag, the computer's own
                            // IsServer decides in the branch below.
                            listCN.Add(ci.Name.ToLower(CultureInfo.InvariantCulture));
                            LANDETROLog.LogInfo("Computer {0} added to list", ci.Name.ToLower(CultureInfo.InvariantCulture));
                        }
                        else if (ci.IsServer == true)
                        {
                            listCN.Add(ci.Name.ToLower(CultureInfo.InvariantCulture));
                            LANDETROLog.LogInfo("Computer {0} added to list", ci.Name.ToLower(CultureInfo.InvariantCulture));
                        }

                    }
                }

            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }
            return listCN;
        }

        /// <summary>
        /// Same selection as GetSnmpComputers using the Syslog inherit and process flags, but names
        /// keep their stored case. Enabled flags of computer and group are not consulted here;
        /// GetBlackWhiteListForSyslog is where they are applied.
        /// </summary>
        public List<string> GetSyslogComputers()
        {
            List<string> listCN = new List<string>();
            try
            {
                List<ComputerInfo> listCI = this.GetAllComputers();

                ComputerGroupInfo group;
                bool insert;

                foreach (ComputerInfo ci in listCI)
                {
                    group = this.GetGroup(ci.GroupId);

                    insert = false;

                    if (ci.SyslogInheritSettings == true)
                    {
                        if (group.SyslogProcessEvents == true)
                        {
                            insert = true;
                        }
                    }
                    else
                    {
                        if (ci.SyslogProcessEvents == true)
                        {
                            insert = true;
                        }
                    }

                    if (insert)
                    {
                        //Check if the computer is server;
                        if ((ci.InheritIsServer == true) && (group.IsServer == true))
                        {
                            listCN.Add(ci.Name);
                            LANDETROLog.LogInfo("Computer {0} added to list", ci.Name);
                        }
                        else if (ci.IsServer == true)
                        {
                            listCN.Add(ci.Name);
                            LANDETROLog.LogInfo("Computer {0} added to list", ci.Name);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }
            return listCN;
        }

        #endregion
        #region Stuff

        /// <summary>
        /// Pass-through to the static setting on O_ComputerGroups; the three properties below
        /// follow the same pattern.
        /// </summary>
        public static Guid DefaultGroupId
        {
            get { return O_ComputerGroups.DefaultGroupId; }
            set { O_ComputerGroups.DefaultGroupId = value; }
        }

        public static bool SyncEmailNotification
        {
            get { return O_ComputerGroups.SyncEmailNotification; }
            set { O_ComputerGroups.SyncEmailNotification = value; }
        }

        public static int SyncInterval
        {
            get { return O_ComputerGroups.SyncInterval; }
            set { O_ComputerGroups.SyncInterval = value; }
        }

        public static List<string> ExcludedComputers
        {
            get { return O_ComputerGroups.ExcludedComputers; }
            set { O_ComputerGroups.ExcludedComputers = value; }
        }

        /// <summary>
        /// Only raises the modified flag on the groups root; nothing is written here. Call it after
        /// changing the list obtained from ExcludedComputers.
        /// </summary>
        public static void SaveExcludedComputers()
        {
            O_ComputerGroups._DObj.IsModified = true;
        }

        /// <summary>
        /// Strips a deleted profile id from every computer and every group that lists it. A drop in
        /// the Profiles count shows a removal happened, and only then is the object written back
        /// through UpdateComputer or UpdateGroup, so untouched entries are not rewritten. A group's
        /// computers are handled before the group itself, and each update catches its own errors,
        /// so one failure does not stop the rest.
        /// </summary>
        static internal void UpdateRuleSetsAfterDelete(Guid profileId)
        {

            try
            {
                ComputersManager mgr = new ComputersManager();
                List<ComputerGroupInfo> groupInfoList = ComputersManager.GetGroups();
                foreach (ComputerGroupInfo group in groupInfoList)
                {
                    List<ComputerInfo> computers = mgr.GetComputers(group.Id);
                    foreach (ComputerInfo computer in computers)
                    {
                        int cnt = computer.Profiles.Count;
                        computer.Profiles.Remove(profileId);
                        if (cnt > computer.Profiles.Count)
                        {
                            mgr.UpdateComputer(computer);
                        }
                    }

                    int grpCnt = group.Profiles.Count;
                    group.Profiles.Remove(profileId);
                    if (grpCnt > group.Profiles.Count)
                    {
                        mgr.UpdateGroup(group);
                    }

                }


            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }

        }

        /// <summary>
        /// Appends every computer's addresses to either whiteList or blackList; neither list is
        /// cleared first. A computer goes to blackList when its group is disabled, it is disabled,
        /// or its effective syslog processing is off; otherwise to whiteList. Its addresses come
        /// from the IP map when resolved, else its lowercase name stands in, which for a computer
        /// configured by address literal is that address. There is no catch here, so errors reach
        /// the caller.
        /// </summary>
        public static void GetBlackWhiteListForSyslog(ref List<string> whiteList, ref List<string> blackList)
        {
            ComputersManager mgr = new ComputersManager();
            List<ComputerInfo> computers = mgr.GetAllComputers();

            if (computers.Count > 0)
            {
                // Refreshed only when there is at least one computer; with none, both lists stay
                // as passed.
                UpdateIpMaps();

                List<string> listOfIPsForComputer = new List<string>();

                foreach (ComputerInfo computer in computers)
                {
                    ComputerGroupInfo grp = mgr.GetGroup(computer.GroupId);

                    listOfIPsForComputer = new List<string>();

                    // Map reads take the same class lock that UpdateIpMaps holds while rebuilding,
                    // so a half-built map is never read.
                    lock (typeof(ComputersManager))
                    {
                        if (m_computerToIpMap != null)
                        {
                            if (m_computerToIpMap.ContainsKey(computer.Name.ToLower(CultureInfo.InvariantCulture)))
                            {
                                listOfIPsForComputer = new List<string>(m_computerToIpMap[computer.Name.ToLower(CultureInfo.InvariantCulture)]);
                            }
                            else
                            {
                                listOfIPsForComputer.Add(computer.Name.ToLowerInvariant());
                            }

                        }
                        else
                        {
                            listOfIPsForComputer.Add(computer.Name.ToLowerInvariant());
                        }
                    }

                    // Example: an enabled computer in an enabled group, inheriting syslog settings
                    // from a group whose SyslogProcessEvents is false, lands in blackList.
                    if (grp.Enabled == false)
                    {
                        blackList.AddRange(listOfIPsForComputer);
                    }
                    else if (computer.Enabled == false)
                    {
                        blackList.AddRange(listOfIPsForComputer);
                    }
                    else
                    {
                        if (computer.SyslogInheritSettings == true)
                        {

                            if (grp.SyslogProcessEvents == true)
                            {
                                whiteList.AddRange(listOfIPsForComputer);
                            }
                            else
                            {
                                blackList.AddRange(listOfIPsForComputer);
                            }
                        }
                        else
                        {
                            if (computer.SyslogProcessEvents == true)
                            {
                                whiteList.AddRange(listOfIPsForComputer);
                            }
                            else
                            {
                                blackList.AddRange(listOfIPsForComputer);
                            }

                        }
                    }
                }
            }
        }


        /// <summary>
        /// Per-computer answers keyed by the invariant-lowercase name. All four are cleared
        /// together by CheckCache, and every read and write of them happens under the class lock.
        /// </summary>
        private static Dictionary<string, bool> m_isCompServerCache = new Dictionary<string, bool>();
        private static Dictionary<string, int> m_codePageCache = new Dictionary<string, int>();
        private static Dictionary<string, bool> m_decodeMBCSCache = new Dictionary<string, bool>();
        private static Dictionary<string, int> m_syslogParseSchemaCache = new Dictionary<string, int>();
        /// <summary>
        /// Latest ConfigMgr.LastUIActivity already acted on; a later value makes CheckCache empty
        /// the caches.
        /// </summary>
        private static DateTime m_lastConfigChange = DateTime.MinValue;

        /// <summary>
        /// Returns whether the named computer counts as a server, from the cache when present. On a
        /// miss the computer is looked up by name; unknown computers give false, and when
        /// InheritIsServer is set the group's IsServer is used. The result is cached even for
        /// unknown computers, so a computer added later reads false until LastUIActivity moves
        /// forward and CheckCache clears the cache. An exception gives false without caching.
        /// </summary>
        public static bool IsComputerServer(string computerName)
        {
            try
            {

                // Lowercased once here so cache keys match however the caller spells the name.
                computerName = computerName.ToLower(CultureInfo.InvariantCulture);
                CheckCache();
                bool isServer;
                // GetComputerByName may call ResolveToAddr and UpdateIpMaps, which take this same
                // lock again; Monitor locks are reentrant for the owning thread, so the nested
                // lock does not block.
                lock (typeof(ComputersManager))
                {
                    if (!m_isCompServerCache.TryGetValue(computerName, out isServer))
                    {
                        ComputersManager mgr = new ComputersManager();
                        ComputerInfo info = mgr.GetComputerByName(computerName);
                        if (info == null)
                        {
                            isServer = false;
                        }
                        else if (info.InheritIsServer == true)
                        {
                            ComputerGroupInfo group = mgr.GetGroup(info.GroupId);

                            isServer = group.IsServer;
                        }
                        else
                        {
                            isServer = info.IsServer;
                        }
                    }

                    // Also rewrites a value that came from the cache, which leaves it unchanged.
                    m_isCompServerCache[computerName] = isServer;

                    return isServer;
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
                return false;
            }
        }

        /// <summary>
        /// Same cache pattern as IsComputerServer for SyslogDecodeMBCS, using the group's value
        /// when the computer inherits syslog settings. Unknown computers and errors give false.
        /// </summary>
        public static bool DecodeMBCS(string computerName)
        {
            try
            {
                computerName = computerName.ToLower(CultureInfo.InvariantCulture);
                CheckCache();
                bool decode;
                lock (typeof(ComputersManager))
                {
                    if (!m_decodeMBCSCache.TryGetValue(computerName, out decode))
                    {
                        ComputersManager mgr = new ComputersManager();
                        ComputerInfo info = mgr.GetComputerByName(computerName);
                        if (info == null)
                        {
                            decode = false;
                        }
                        else if (info.SyslogInheritSettings == true)
                        {
                            ComputerGroupInfo group = mgr.GetGroup(info.GroupId);

                            decode = group.SyslogDecodeMBCS;
                        }
                        else
                        {
                            decode = info.SyslogDecodeMBCS;
                        }
                    }

                    m_decodeMBCSCache[computerName] = decode;

                    return decode;
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
                return false;
            }
        }

        /// <summary>
        /// Cached syslog code page for the computer, taken from the group when syslog settings are
        /// inherited. -1 is returned both for an unknown computer, and then cached, and on error,
        /// and then not cached.
        /// </summary>
        public static int ComputerCodepage(string computerName)
        {
            try
            {
                computerName = computerName.ToLower(CultureInfo.InvariantCulture);
                CheckCache();
                int codePage;
                lock (typeof(ComputersManager))
                {
                    if (!m_codePageCache.TryGetValue(computerName, out codePage))
                    {
                        ComputersManager mgr = new ComputersManager();
                        ComputerInfo info = mgr.GetComputerByName(computerName);
                        if (info == null)
                        {
                            codePage = -1;
                        }
                        else if (info.SyslogInheritSettings == true)
                        {
                            ComputerGroupInfo group = mgr.GetGroup(info.GroupId);

                            codePage = group.SyslogCodePage;
                        }
                        else
                        {
                            codePage = info.SyslogCodePage;
                        }
                    }

                    m_codePageCache[computerName] = codePage;

                    return codePage;
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
                return -1;
            }
        }

        /// <summary>
        /// Same pattern for the syslog parse schema, with the same -1 result for unknown computers
        /// and errors.
        /// </summary>
        public static int GetSyslogParseSchema(string computerName)
        {
            try
            {
                computerName = computerName.ToLower(CultureInfo.InvariantCulture);
                CheckCache();
                int schema;
                lock (typeof(ComputersManager))
                {
                    if (!m_syslogParseSchemaCache.TryGetValue(computerName, out schema))
                    {
                        ComputersManager mgr = new ComputersManager();
                        ComputerInfo info = mgr.GetComputerByName(computerName);
                        if (info == null)
                        {
                            schema = -1;
                        }
                        else if (info.SyslogInheritSettings == true)
                        {
                            ComputerGroupInfo group = mgr.GetGroup(info.GroupId);

                            schema = group.SyslogParseSchema;
                        }
                        else
                        {
                            schema = info.SyslogParseSchema;
                        }
                    }

                    m_syslogParseSchemaCache[computerName] = schema;

                    return schema;
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
                return -1;
            }
        }

        /// <summary>
        /// Clears all four caches together when ConfigMgr.LastUIActivity is later than the last
        /// value seen, then remembers that value. Example: caches filled after activity at time T
        /// stay valid until a later activity T2 appears, when the next lookup clears them. Each
        /// getter calls this before taking its own lock, as a separate locked step.
        /// </summary>
        private static void CheckCache()
        {
            lock (typeof(ComputersManager))
            {
                if (ConfigMgr.LastUIActivity > m_lastConfigChange)
                {
                    m_lastConfigChange = ConfigMgr.LastUIActivity;
                    m_isCompServerCache.Clear();
                    m_codePageCache.Clear();
                    m_decodeMBCSCache.Clear();
                    m_syslogParseSchemaCache.Clear();
                }
            }
        }

        /// <summary>
        /// True when the ESM Settings entry in ObjectsInfo is read-only; that makes
        /// GetComputerByName translate address literals into computer names first. Any exception
        /// while reading it gives false.
        /// </summary>
        public static bool ShouldUseIpMaps()
        {
            try
            {
                return ConfigMgr.Settings.ObjectsInfo["ESM Settings"].IsReadOnly;
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
                return false;
            }
        }

        /// <summary>
        /// Latest Event Sources tree modification time the IP maps were built from;
        /// DateTime.MinValue forces the first build.
        /// </summary>
        private static DateTime m_eventSourcesLastChange = DateTime.MinValue;
        /// <summary>
        /// Keyed by List&lt;string&gt;, which compares by reference, so an address cannot be found
        /// by key lookup; GetComputerName and ResolveToAddr scan the entries and test each list
        /// with Contains.
        /// </summary>
        private static Dictionary<List<string>, string> m_ipToComputerMap = new Dictionary<List<string>, string>();
        /// <summary>
        /// Lowercase computer name to its resolved address strings, in the order DNS returned them.
        /// </summary>
        private static Dictionary<string, List<string>> m_computerToIpMap = new Dictionary<string, List<string>>();

        /// <summary>
        /// Rebuilds both maps when the Event Sources tree has changed since the last build,
        /// resolving every computer name through DNS. Computers whose name is already an address
        /// literal, or whose lookup fails or returns nothing, get no entry. The whole rebuild, DNS
        /// calls included, runs under the class lock, so cache getters and map readers wait for it.
        /// When nothing changed, only the timestamp check and two log lines run.
        /// </summary>
        public static void UpdateIpMaps()
        {
            try
            {
                // Monitor.Enter here with Exit in the finally is the same lock that the lock
                // statements elsewhere take on typeof(ComputersManager).
                Monitor.Enter(typeof(ComputersManager));
                ESMSettings.Data.DObj det = ConfigMgr.LObj("ESM Settings.Event Sources");
                if (det != null)
                {
                    LANDETROLog.LogInfo("eventSources.LastModTime: {0}", det.LastModTime.ToString());
                    LANDETROLog.LogInfo("m_eventSourcesLastChange: {0}", m_eventSourcesLastChange.ToString());
                    if (det.GetLastTreeModTime() > m_eventSourcesLastChange)
                    {
                        // The timestamp is stored before the rebuild, so a rebuild that fails part
                        // way is not retried until the tree changes again.
                        m_eventSourcesLastChange = det.GetLastTreeModTime();
                        m_ipToComputerMap.Clear();
                        m_computerToIpMap.Clear();

                        ComputersManager mgr = new ComputersManager();
                        List<ComputerInfo> computers = mgr.GetAllComputers();
                        LANDETROLog.LogInfo("Total computers: {0}", computers.Count);
                        int cnt = 0;


                        foreach (ComputerInfo obj in computers)
                        {
                            cnt++;
                            List<string> ipList = new List<string>();

                            string computerName = string.Empty;
                            try
                            {
                                if (!ComputersManager.IsIp(obj.Name))
                                {
                                    // GetHostAddresses can return both IPv4 and IPv6 addresses;
                                    // all are kept, as their ToString form.
                                    System.Net.IPAddress[] ips = System.Net.Dns.GetHostAddresses(obj.Name);
                                    foreach (System.Net.IPAddress ip in ips)
                                    {
                                        ipList.Add(ip.ToString());
                                    }
                                    computerName = obj.Name.ToLower(CultureInfo.InvariantCulture);
                                }
                            }
                            catch (Exception ex)
                            {
                                LANDETROLog.LogError("When retreiving ip for computer name {0} computer number: {1}", obj.Name, cnt);
                                LANDETROLog.LogException(ex);
                            }

                            if (ipList.Count > 0)
                            {
                                // Example: a computer named Host1 resolving to two addresses is
                                // stored as host1 mapped to that two-item list, and the same list
                                // object is the key in m_ipToComputerMap, so both maps share it.
                                m_ipToComputerMap[ipList] = computerName;
                                m_computerToIpMap[computerName] = ipList;
                            }


                        }
                    }
                }

            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);

            }
            finally
            {
                Monitor.Exit(typeof(ComputersManager));
            }
        }

        /// <summary>
        /// First address DNS returned for the computer, looked up by lowercase name after
        /// refreshing the maps; null when the computer has no entry.
        /// </summary>
        public static string GetIp(string computerName)
        {
            UpdateIpMaps();

            lock (typeof(ComputersManager))
            {
                if (m_computerToIpMap.ContainsKey(computerName.ToLower(CultureInfo.InvariantCulture)))
                {
                    return m_computerToIpMap[computerName.ToLower(CultureInfo.InvariantCulture)][0];
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Returns the map's own list rather than a copy, so a caller that changes it changes the
        /// map until the next rebuild; null when the computer has no entry.
        /// </summary>
        public static List<string> GetAllIps(string computerName)
        {
            UpdateIpMaps();

            lock (typeof(ComputersManager))
            {
                if (m_computerToIpMap.ContainsKey(computerName.ToLower(CultureInfo.InvariantCulture)))
                {
                    return (m_computerToIpMap[computerName.ToLower(CultureInfo.InvariantCulture)]);
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Reverse lookup scanning every entry for an exact, case-sensitive match against the
        /// address strings as IPAddress.ToString wrote them; returns the lowercase computer name or
        /// null.
        /// </summary>
        public static string GetComputerName(string ip)
        {
            UpdateIpMaps();

            lock (typeof(ComputersManager))
            {
                foreach (KeyValuePair<List<string>, string> entry in m_ipToComputerMap)
                {
                    if (entry.Key.Contains(ip))
                    {
                        return entry.Value;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Turns an address literal into the lowercase name of the configured computer that
        /// resolved to it; an address with no owner and any non-address string come back unchanged,
        /// not lowercased. The maps are refreshed even when the input is a name.
        /// </summary>
        public static string ResolveToAddr(string addr) // as an ip or computer name 
        {
            UpdateIpMaps();

            lock (typeof(ComputersManager))
            {
                if (ComputersManager.IsIp(addr))
                {
                    foreach (KeyValuePair<List<string>, string> entry in m_ipToComputerMap)
                    {
                        if (entry.Key.Contains(addr))
                        {
                            return entry.Value;
                        }
                    }

                    return addr; //not found in list, return ip
                }
                else
                {
                    return addr;
                }
            }
        }

        /// <summary>
        /// IPAddress.TryParse also accepts short numeric forms such as a bare number, so a computer
        /// named only with digits is treated as an address literal here and in UpdateIpMaps.
        /// </summary>
        public static bool IsIp(string str)
        {
            System.Net.IPAddress ip;
            return System.Net.IPAddress.TryParse(str, out ip);
        }

        /// <summary>
        /// Returns the computer's own Checks unless InheritChecks is set, in which case the
        /// group's. Nothing is cached; each call rebuilds the computer and group. An unknown
        /// computer makes info null and the access throws, which is logged and gives null.
        /// </summary>
        public static List<string> GetChecksForComputer(string computerName)
        {
            try
            {
                ComputersManager mgr = new ComputersManager();
                ComputerInfo info = mgr.GetComputerByName(computerName);
                if (!info.InheritChecks)
                {
                    return info.Checks;
                }
                else
                {
                    ComputerGroupInfo grp = mgr.GetGroup(info.GroupId);
                    return grp.Checks;
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
                return null;
            }
        }

        /// <summary>
        /// Uses the same InheritChecks switch for ChecksEnabled, so enablement and the check list
        /// from GetChecksForComputer come from the same level. Unknown computers and errors give
        /// false.
        /// </summary>
        public static bool AreChecksEnabled(string computerName)
        {
            try
            {
                ComputersManager mgr = new ComputersManager();
                ComputerInfo info = mgr.GetComputerByName(computerName);
                if (!info.InheritChecks)
                {
                    return info.ChecksEnabled;
                }
                else
                {
                    ComputerGroupInfo grp = mgr.GetGroup(info.GroupId);
                    return grp.ChecksEnabled;
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
                return false;
            }
        }

        #endregion
    }
}
