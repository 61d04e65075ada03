/*
 * Converts between the Group and User objects callers work with and the settings classes C_Group
 * and C_User. Both sets live in the Objs dictionary under O_Groups._DObj or O_Users._DObj, keyed
 * by name after Utils.SanitizeString, and can also be found by Guid through LookupObjectById.
 * Reads build a settings class from a name and copy its fields out, restoring LastModTime
 * afterwards; writes build the class from the sanitized name and copy fields in. Errors are logged
 * through LANDETROLog; read methods then return null, false or an empty list, the user write
 * methods rethrow, and the group and delete methods do not.
 */
using System;
using System.Collections.Generic;
using renrorel;
namespace renrorel.UsersSettings
{
    public class UsersManager
    {
        /// <summary>
        /// Keeps only the ids that LookupObjectById still finds, in their original order; for [A,
        /// B, C] with B deleted the result is [A, C]. An exception stops the loop and returns the
        /// ids kept so far.
        /// </summary>
        private List<Guid> ValidateGroupsIds(List<Guid> groupsIds)
        {
            List<Guid> validGroupsIds = new List<Guid>();
            try
            {
                foreach (Guid groupId in groupsIds)
                {
                    if (NSESMSettings.NSAuthentication.NSGroups.O_Groups._DObj.LookupObjectById(groupId) != null)
                    {
                        validGroupsIds.Add(groupId);
                    }
                }
            }
            catch (Exception e)
            {
                LANDETROLog.LogException(e);
            }
            return validGroupsIds;
        }
        /// <summary>
        /// Copies Description, Id, Name and Rights out, then puts back the LastModTime read before
        /// the copy so the reads leave it at its earlier value. Any exception gives null.
        /// </summary>
        private Group GroupFromClass(NSESMSettings.NSAuthentication.NSGroups.C_Group groupClass)
        {
            Group group = null;
            try
            {
                DateTime holdModTime = groupClass._DObj.LastModTime;
                group = new Group();
                group.Description = groupClass.Description;
                group.Id = groupClass._DObj.Id;
                group.Name = groupClass.Name;
                group.Rights = groupClass.Rights;
                groupClass._DObj.SetLastModTime(holdModTime);
            }
            catch (Exception e)
            {
                LANDETROLog.LogException(e);
                group = null;
            }
            return group;
        }
        /// <summary>
        /// An exception is logged and not rethrown, and assignments already made stay in place.
        /// </summary>
        private void FillClassFromGroup(NSESMSettings.NSAuthentication.NSGroups.C_Group groupClass, Group group)
        {
            try
            {
                groupClass.Description = group.Description;
                groupClass.Name = group.Name;
                groupClass.Rights = group.Rights;
            }
            catch (Exception e)
            {
                LANDETROLog.LogException(e);
            }
        }
        /// <summary>
        /// Copies every user field out and decrypts the stored password with Encrypter.Decrypt, the
        /// reverse of the Encrypt call in FillClassFromUser. Group ids that no longer resolve are
        /// dropped, and the pruned list is written back to the settings class before LastModTime is
        /// restored. Any exception gives null.
        /// </summary>
        private User UserFromClass(NSESMSettings.NSAuthentication.NSUsers.C_User userClass)
        {
            User user = null;
            try
            {
                DateTime holdModTime = userClass._DObj.LastModTime;
                user = new User();
                user.Description = userClass.Description;
                user.EmailAddress = userClass.EmailAddress;
                user.GroupsIds = ValidateGroupsIds(userClass.GroupIds);
                // The list is written back only when pruning removed something, compared by count.
                if (user.GroupsIds.Count != userClass.GroupIds.Count)
                {
                    userClass.GroupIds = user.GroupsIds;
                }
                user.Id = userClass._DObj.Id;
                user.MobileNumber = userClass.MobileNumber;
                user.ReceivesDailyDigests = userClass.ReceivesDailyDigests;
                user.DailyDigestSendTime = userClass.DailyDigestSendTime;
                user.Name = userClass.Name;
                user.NetSendNotWorkingHours = userClass.NetSendNotWorkingHours;
                user.NetSendWorkingHours = userClass.NetSendWorkingHours;
                user.NetworkMessage = userClass.NetworkMessage;
                user.Password = EncryptionModule.Encrypter.Decrypt(userClass.Password);
                user.Rights = userClass.Rights;
                user.SendEmailNotWorkingHours = userClass.SendEmailNotWorkingHours;
                user.SendEmailWorkingHours = userClass.SendEmailWorkingHours;
                user.SendSMSNotWorkingHours = userClass.SendSMSNotWorkingHours;
                user.SendSMSWorkingHours = userClass.SendSMSWorkingHours;
                user.WorkingHours = userClass.WorkingHours;
                userClass._DObj.SetLastModTime(holdModTime);
            }
            catch (Exception e)
            {
                LANDETROLog.LogException(e);
                user = null;
            }
            return user;
        }
        /// <summary>
        /// Unlike FillClassFromGroup, a failure here is rethrown to the caller after logging.
        /// </summary>
        private void FillClassFromUser(NSESMSettings.NSAuthentication.NSUsers.C_User userClass, User user)
        {
            try
            {
                userClass.Description = user.Description;
                userClass.EmailAddress = user.EmailAddress;
                userClass.GroupIds = user.GroupsIds;
                userClass.MobileNumber = user.MobileNumber;
                userClass.ReceivesDailyDigests = user.ReceivesDailyDigests;
                userClass.DailyDigestSendTime = user.DailyDigestSendTime;
                userClass.Name = user.Name;
                userClass.NetSendNotWorkingHours = user.NetSendNotWorkingHours;
                userClass.NetSendWorkingHours = user.NetSendWorkingHours;
                userClass.NetworkMessage = user.NetworkMessage;
                // The password is stored encrypted and decrypted again when the user is read.
                userClass.Password = EncryptionModule.Encrypter.Encrypt(user.Password);
                userClass.Rights = user.Rights;
                userClass.SendEmailNotWorkingHours = user.SendEmailNotWorkingHours;
                userClass.SendEmailWorkingHours = user.SendEmailWorkingHours;
                userClass.SendSMSNotWorkingHours = user.SendSMSNotWorkingHours;
                userClass.SendSMSWorkingHours = user.SendSMSWorkingHours;
                userClass.WorkingHours = user.WorkingHours;
            }
            catch (Exception e)
            {
                LANDETROLog.LogException(e);
                throw;
            }
        }
        /// <summary>
        /// Groups that fail to convert are skipped one by one, but an exception while enumerating
        /// clears the list, so the caller then gets an empty list.
        /// </summary>
        public List<Group> GetGroups()
        {
            List<Group> groups = new List<Group>();
            try
            {
                Group group;
                foreach (string groupName in NSESMSettings.NSAuthentication.NSGroups.O_Groups._DObj.Objs.Keys)
                {
                    group = GroupFromClass(new NSESMSettings.NSAuthentication.NSGroups.C_Group(groupName));
                    if (group != null)
                    {
                        groups.Add(group);
                    }
                }
            }
            catch (Exception e)
            {
                LANDETROLog.LogException(e);
                groups.Clear();
            }
            return groups;
        }
        /// <summary>
        /// Returns null when the id is not found or reading fails.
        /// </summary>
        public Group GetGroupById(Guid id)
        {
            Group group = null;
            try
            {
                renrorel.ESMSettings.Data.DObj groupObj = NSESMSettings.NSAuthentication.NSGroups.O_Groups._DObj.LookupObjectById(id);
                if (groupObj != null)
                {
                    group = GroupFromClass(new NSESMSettings.NSAuthentication.NSGroups.C_Group(groupObj.Name));
                }
            }
            catch (Exception e)
            {
                LANDETROLog.LogException(e);
            }
            return group;
        }
        /// <summary>
        /// Guid.Empty as ignoreId makes any group with this name count as existing, unless its own
        /// id is Guid.Empty.
        /// </summary>
        public Group GetGroupByName(string groupName)
        {
            Group group = null;
            groupName = Utils.SanitizeString(groupName);
            try
            {
                if (CheckIfGroupExists(groupName, Guid.Empty))
                {
                    group = GroupFromClass(new NSESMSettings.NSAuthentication.NSGroups.C_Group(groupName));
                }
            }
            catch (Exception e)
            {
                LANDETROLog.LogException(e);
            }
            return group;
        }
        /// <summary>
        /// True only when a group with the sanitized name exists and its Id differs from ignoreId.
        /// Passing the id of the group being edited lets a rename check skip that group: renaming
        /// group G to "Ops" gives false if "Ops" is G itself and true if it belongs to another
        /// group. Any exception gives false.
        /// </summary>
        public bool CheckIfGroupExists(string groupName, Guid ignoreId)
        {
            groupName = Utils.SanitizeString(groupName);
            bool isGroupFound = false;
            try
            {
                LANDETROLog.LogInfo("Checking if group '{0}' exists.", groupName);
                isGroupFound = NSESMSettings.NSAuthentication.NSGroups.O_Groups._DObj.Objs.ContainsKey(groupName);
                if (isGroupFound)
                {
                    LANDETROLog.LogInfo("Group '{0}' found, checking for ignore id.", groupName);
                    isGroupFound = (NSESMSettings.NSAuthentication.NSGroups.O_Groups._DObj.Objs[groupName].Id != ignoreId);
                }
            }
            catch (Exception e)
            {
                isGroupFound = false;
                LANDETROLog.LogException(e);
            }
            return isGroupFound;
        }
        /// <summary>
        /// Field values are copied into a C_Group built from the sanitized name; failures are
        /// logged and swallowed.
        /// </summary>
        public void AddGroup(Group group)
        {
            try
            {
                NSESMSettings.NSAuthentication.NSGroups.C_Group groupClass = new NSESMSettings.NSAuthentication.NSGroups.C_Group(Utils.SanitizeString(group.Name));
                FillClassFromGroup(groupClass, group);
            }
            catch (Exception e)
            {
                LANDETROLog.LogException(e);
            }
        }
        /// <summary>
        /// When the sanitized name changes, the entry is re-keyed in its parent's Objs: refused if
        /// the new name is taken, removed under the old key, renamed, added under the new key, and
        /// the parent is flagged as modified. This must come before AddGroup, which builds its
        /// C_Group from the new name. The name clash ArgumentException is caught below and only
        /// logged.
        /// </summary>
        public void UpdateGroup(Group group)
        {
            try
            {
                renrorel.ESMSettings.Data.DObj filter = NSESMSettings.NSAuthentication.NSGroups.O_Groups._DObj.LookupObjectById(group.Id);
                if (filter.Name != Utils.SanitizeString(group.Name))
                {
                    renrorel.ESMSettings.Data.DObj filterParent = filter.Parent;
                    if (filterParent.Objs.ContainsKey(Utils.SanitizeString(group.Name)))
                        throw new ArgumentException("A group named '" + group.Name + "' already exists.");
                    filterParent.Objs.Remove(filter.Name);
                    filter.Name = Utils.SanitizeString(group.Name);
                    filterParent.Objs.Add(filter.Name, filter);
                    filterParent.IsModified = true;
                }
                AddGroup(group);
            }
            catch (Exception e)
            {
                LANDETROLog.LogException(e);
            }
        }
        /// <summary>
        /// Users keep the deleted id in their GroupIds until they are next read, when
        /// ValidateGroupsIds drops it.
        /// </summary>
        public void DeleteGroup(Group group)
        {
            try
            {
                NSESMSettings.NSAuthentication.NSGroups.O_Groups._DObj.DeleteObjectById(group.Id);
            }
            catch (Exception e)
            {
                LANDETROLog.LogException(e);
            }
        }
        /// <summary>
        /// Same rules as GetGroups: users that fail to convert are skipped, and an enumeration
        /// failure empties the list.
        /// </summary>
        public List<User> GetUsers()
        {
            List<User> users = new List<User>();
            try
            {
                User user;
                foreach (string userName in NSESMSettings.NSAuthentication.NSUsers.O_Users._DObj.Objs.Keys)
                {
                    user = UserFromClass(new NSESMSettings.NSAuthentication.NSUsers.C_User(userName));
                    if (user != null)
                    {
                        users.Add(user);
                    }
                }
            }
            catch (Exception e)
            {
                LANDETROLog.LogException(e);
                users.Clear();
            }
            return users;
        }
        /// <summary>
        /// Loads and converts every user through GetUsers, passwords included, then keeps the ids
        /// of those whose GroupsIds contain groupId.
        /// </summary>
        private List<Guid> getUserIdsForGroup(Guid groupId)
        {
            List<Guid> userIdsInGroup = new List<Guid>();
            try
            {
                List<User> users = GetUsers();
                foreach (User usr in users)
                {
                    if (usr.GroupsIds.Contains(groupId))
                    {
                        userIdsInGroup.Add(usr.Id);
                    }
                }
            }
            catch (Exception e)
            {
                LANDETROLog.LogException(e);
                userIdsInGroup.Clear();
            }
            return userIdsInGroup;
        }
        /// <summary>
        /// Each user is loaded a second time by id; a reload that fails adds null to the list, and
        /// an exception stops the loop and returns the users gathered so far.
        /// </summary>
        public List<User> GetUsersByGroup(Guid groupId)
        {
            List<User> users = new List<User>();
            try
            {
                List<Guid> usersIds = getUserIdsForGroup(groupId);
                foreach (Guid userId in usersIds)
                {
                    users.Add(GetUserById(userId));
                }
            }
            catch (Exception e)
            {
                LANDETROLog.LogException(e);
            }
            return users;
        }
        /// <summary>
        /// Resolves the id to a name, then converts by name; an exception anywhere in the lookup or
        /// conversion gives null.
        /// </summary>
        public User GetUserById(Guid userId)
        {
            User user = null;
            try
            {
                user = UserFromClass(new NSESMSettings.NSAuthentication.NSUsers.C_User(NSESMSettings.NSAuthentication.NSUsers.O_Users._DObj.LookupObjectById(userId).Name));
            }
            catch (Exception e)
            {
                LANDETROLog.LogException(e);
                user = null;
            }
            return user;
        }
        /// <summary>
        /// Returns null when no user has the sanitized name or when conversion fails.
        /// </summary>
        public User GetUserByName(string userName)
        {
            User user = null;
            userName = Utils.SanitizeString(userName);
            try
            {
                if (CheckIfUserExists(userName, Guid.Empty))
                {
                    user = UserFromClass(new NSESMSettings.NSAuthentication.NSUsers.C_User(userName));
                }
            }
            catch (Exception e)
            {
                LANDETROLog.LogException(e);
                user = null;
            }
            return user;
        }
        /// <summary>
        /// Same rule as CheckIfGroupExists: true only for an existing sanitized name whose Id
        /// differs from ignoreId, and false on any exception.
        /// </summary>
        public bool CheckIfUserExists(string userName, Guid ignoreId)
        {
            userName = Utils.SanitizeString(userName);
            bool isUserFound = false;
            try
            {
                isUserFound = NSESMSettings.NSAuthentication.NSUsers.O_Users._DObj.Objs.ContainsKey(userName);
                if (isUserFound)
                {
                    isUserFound = (NSESMSettings.NSAuthentication.NSUsers.O_Users._DObj.Objs[userName].Id != ignoreId);
                }
            }
            catch (Exception e)
            {
                isUserFound = false;
                LANDETROLog.LogException(e);
            }
            return isUserFound;
        }
        /// <summary>
        /// After filling the settings class, its Id is copied back into the user so the caller sees
        /// the id the store holds. Failures are rethrown.
        /// </summary>
        public void AddUser(User user)
        {
            try
            {
                NSESMSettings.NSAuthentication.NSUsers.C_User userClass = new NSESMSettings.NSAuthentication.NSUsers.C_User(Utils.SanitizeString(user.Name));
                FillClassFromUser(userClass, user);
                user.Id = userClass._DObj.Id;
            }
            catch (Exception e)
            {
                LANDETROLog.LogException(e);
                throw;
            }
        }

        /// <summary>
        /// Re-keys a renamed user the same way UpdateGroup does, then writes the fields through
        /// AddUser. Unlike UpdateGroup, a name clash or any other failure is rethrown to the caller
        /// after logging.
        /// </summary>
        public void UpdateUser(User user)
        {
            try
            {
                renrorel.ESMSettings.Data.DObj filter = NSESMSettings.NSAuthentication.NSUsers.O_Users._DObj.LookupObjectById(user.Id);
                if (filter.Name != Utils.SanitizeString(user.Name))
                {
                    renrorel.ESMSettings.Data.DObj filterParent = filter.Parent;
                    if (filterParent.Objs.ContainsKey(Utils.SanitizeString(user.Name)))
                        throw new ArgumentException("A user named '" + user.Name + "' already exists.");
                    filterParent.Objs.Remove(filter.Name);
                    filter.Name = Utils.SanitizeString(user.Name);
                    filterParent.Objs.Add(filter.Name, filter);
                    filterParent.IsModified = true;
                }
                AddUser(user);
            }
            catch (Exception e)
            {
                LANDETROLog.LogException(e);
                throw;
            }
        }
        /// <summary>
        /// Removes the user by id; a failure is logged and not rethrown.
        /// </summary>
        public void DeleteUser(User user)
        {
            try
            {
                NSESMSettings.NSAuthentication.NSUsers.O_Users._DObj.DeleteObjectById(user.Id);
            }
            catch (Exception e)
            {
                LANDETROLog.LogException(e);
            }
        }
    }
}
