using System;
using System.Collections.Generic;
using renrorel.ESMSettings.Data;
using NSESMSettings.NSProcessing.NSRuleSets;
using NSESMSettings.NSProcessing.NSActionProfiles;

namespace renrorel.ProfilesSettings
{
    /// <summary>
    /// The rule sets (profiles) and their folders under "ESM Settings.Processing.Rule Sets" (an object per kind of log:
    /// Windows, Syslog, ...; in it the folders, in each folder its rule sets, in each rule set its rules), and the action
    /// profiles under "ESM Settings.Processing.Action Profiles".
    /// </summary>
    public class ProfilesManager
    {
        public List<ProfileFolder> GetProfileFolders()
        {
            List<ProfileFolder> folders = new List<ProfileFolder>();
            try
            {
                foreach (DObj typeObj in O_RuleSets._DObj.Objs.Values)
                {
                    foreach (DObj folderObj in typeObj.Objs.Values)
                    {
                        folders.Add(FolderFromObj(folderObj));
                    }
                }
                folders.Sort(delegate(ProfileFolder f1, ProfileFolder f2) { return f1.Priority.CompareTo(f2.Priority); });
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }
            return folders;
        }

        public List<Profile> GetProfiles(Guid folderId)
        {
            List<Profile> profiles = new List<Profile>();
            try
            {
                DObj folderObj = O_RuleSets._DObj.LookupObjectById(folderId);
                if (RuleSetsDepth(folderObj) == DEPTH_FOLDER)
                {
                    foreach (DObj profileObj in folderObj.Objs.Values)
                    {
                        profiles.Add(ProfileFromObj(profileObj));
                    }
                    profiles.Sort(delegate(Profile p1, Profile p2) { return p1.Priority.CompareTo(p2.Priority); });
                }
            }
            catch (Exception ex)
            {
                LANDETROLog.LogException(ex);
            }
            return profiles;
        }

        public Profile GetProfileById(Guid id)
        {
            DObj profileObj = O_RuleSets._DObj.LookupObjectById(id);
            if (RuleSetsDepth(profileObj) != DEPTH_RULE_SET)
            {
                return null;
            }
            return ProfileFromObj(profileObj);
        }

        public Profile GetProfileByName(string name, ProfileType type)
        {
            foreach (ProfileFolder folder in GetProfileFolders())
            {
                foreach (Profile profile in GetProfiles(folder.Id))
                {
                    if (profile.Type == type && string.Compare(profile.Name, name, true) == 0)
                    {
                        return profile;
                    }
                }
            }
            return null;
        }

        public ProfileFolder GetFolderById(Guid id)
        {
            DObj folderObj = O_RuleSets._DObj.LookupObjectById(id);
            if (RuleSetsDepth(folderObj) != DEPTH_FOLDER)
            {
                return null;
            }
            return FolderFromObj(folderObj);
        }

        public void UpdateProfile(Profile profile, Guid folderId)
        {
            DObj folderObj = O_RuleSets._DObj.LookupObjectById(folderId);
            DObj profileObj = O_RuleSets._DObj.LookupObjectById(profile.Id);
            if (profileObj == null)
            {
                profileObj = folderObj.LookupOrCreateTLObjectByName(profile.Id.ToString());
                profileObj.Id = profile.Id;
            }
            profileObj["Name"] = profile.Name ?? "";
            profileObj["Priority"] = profile.Priority;
            profileObj["Type"] = (int)profile.Type;
            profile.FolderId = folderId;
        }

        public void UpdateProfileFolder(ProfileFolder folder)
        {
            DObj folderObj = O_RuleSets._DObj.LookupObjectById(folder.Id);
            if (RuleSetsDepth(folderObj) != DEPTH_FOLDER)
            {
                LANDETROLog.LogWarning("Profile folder {0} not found.", folder.Id);
                return;
            }
            folderObj["Name"] = folder.Name ?? "";
            folderObj["Priority"] = folder.Priority;
        }

        public static ActionProfile GetActionProfileById(Guid id)
        {
            DObj profileObj = O_ActionProfiles._DObj.LookupObjectById(id);
            return profileObj == null ? null : ActionProfileFromObj(profileObj);
        }

        public static ActionProfile GetActionProfileByName(string name)
        {
            foreach (DObj profileObj in O_ActionProfiles._DObj.Objs.Values)
            {
                if (Val(profileObj, "Name", "") == name)
                {
                    return ActionProfileFromObj(profileObj);
                }
            }
            return null;
        }

        private static ProfileFolder FolderFromObj(DObj obj)
        {
            ProfileFolder folder = new ProfileFolder();
            folder.Id = obj.Id;
            folder.Name = Val(obj, "Name", obj.Name);
            folder.Priority = Val(obj, "Priority", 0);
            return folder;
        }

        private static Profile ProfileFromObj(DObj obj)
        {
            Profile profile = new Profile();
            profile.Id = obj.Id;
            profile.FolderId = obj.Parent.Id;
            profile.Name = Val(obj, "Name", obj.Name);
            profile.Priority = Val(obj, "Priority", 0);
            profile.Type = (ProfileType)Val(obj, "Type", 0);
            return profile;
        }

        // the values carry ActionProfile's property names, as ConfigMgr's merge reads them
        private static ActionProfile ActionProfileFromObj(DObj obj)
        {
            ActionProfile profile = new ActionProfile();
            profile.Id = obj.Id;
            profile.Name = Val(obj, "Name", obj.Name);
            profile.IsDefaultProfile = Val(obj, "IsDefaultProfile", false);
            profile.Archive = Val(obj, "Archive", false);
            profile.SendEmailNotification = Val(obj, "SendEmailNotification", false);
            profile.EmailNotificationUsers = Val(obj, "EmailNotificationUsers", new List<Guid>());
            profile.EmailNotificationGroups = Val(obj, "EmailNotificationGroups", new List<Guid>());
            profile.SendNetMessage = Val(obj, "SendNetMessage", false);
            profile.NetMessageUsers = Val(obj, "NetMessageUsers", new List<Guid>());
            profile.NetMessageGroups = Val(obj, "NetMessageGroups", new List<Guid>());
            profile.SendSMSNotification = Val(obj, "SendSMSNotification", false);
            profile.SmsMessageUsers = Val(obj, "SmsMessageUsers", new List<Guid>());
            profile.SmsMessageGroups = Val(obj, "SmsMessageGroups", new List<Guid>());
            profile.RunFile = Val(obj, "RunFile", false);
            profile.RunFilePath = Val(obj, "RunFilePath", "");
            profile.SendSNMPTrapsAlert = Val(obj, "SendSNMPTrapsAlert", false);
            return profile;
        }

        internal const int DEPTH_FOLDER = 2;
        internal const int DEPTH_RULE_SET = 3;

        /// <summary>
        /// How deep obj lies under the rule sets object: 1 the object of a kind of log, 2 a folder, 3 a rule set,
        /// 4 a rule; -1 when it is not below it.
        /// </summary>
        internal static int RuleSetsDepth(DObj obj)
        {
            DObj root = O_RuleSets._DObj;
            int depth = 0;
            for (DObj o = obj; o != null; o = o.Parent, depth++)
            {
                if (o == root)
                {
                    return depth;
                }
            }
            return -1;
        }

        internal static T Val<T>(DObj obj, string name, T defaultValue)
        {
            DVal val;
            if (obj.Vals.TryGetValue(name, out val) && val != null && val.Value is T)
            {
                return (T)val.Value;
            }
            return defaultValue;
        }
    }
}
