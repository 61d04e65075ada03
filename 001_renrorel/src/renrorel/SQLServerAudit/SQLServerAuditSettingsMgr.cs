/*
 * Converts SQL Server audit settings between the settings tree under O_SQLServerGroups._DObj and
 * the SQLServerAuditSettings, SQLGroupInfo, SQLServerInfo and SQLDatabaseInfo objects, going group
 * to server to database at each level. The load helpers (the FromClass methods) decrypt the stored
 * username and password, log failures and return null. The save helpers (the ClassFrom methods)
 * encrypt them, log failures and rethrow. SaveSettings clears the tree's groups and rebuilds them
 * from the settings, putting the previous entries back if any step throws.
 * UpdateRuleSetsAfterDelete uses a load followed by a save to strip one profile id from all groups
 * and servers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using EncryptionModule;
using NSESMSettings.NSEventSources;
using NSESMSettings.NSEventSources.NSSQLServerGroups;

namespace renrorel.SQLServerAudit
{
    public class SQLServerAuditSettingsMgr
    {
        public static DateTime GetLastModTime()
        {
            return NSESMSettings.NSEventSources.NSSQLServerGroups.O_SQLServerGroups._DObj.GetLastTreeModTime();
        }

        public static SQLServerAuditSettings LoadSettings()
        {
            SQLServerAuditSettings settings = null;
            // settings is created before the loop, so an exception partway through returns the
            // groups added so far rather than null, unless the constructor itself throws.
            try
            {
                settings = new SQLServerAuditSettings();

                foreach (renrorel.ESMSettings.Data.DObj dObj in NSESMSettings.NSEventSources.NSSQLServerGroups.O_SQLServerGroups._DObj.Objs.Values)
                {
                    // Each child of the groups node is reopened by its name as a group class,
                    // which GroupInfoFromClass reads.
                    C_SQLServerGroupInfo groupClass = new NSESMSettings.NSEventSources.NSSQLServerGroups.C_SQLServerGroupInfo(dObj.Name);
                    SQLGroupInfo groupInfo = SQLServerAuditSettingsMgr.GroupInfoFromClass(groupClass);
                    // A group that fails to convert comes back as null and is skipped, leaving
                    // Groups shorter than the tree; UpdateRuleSetsAfterDelete relies on comparing
                    // those two counts.
                    if (groupInfo != null)
                        settings.Groups.Add(groupInfo);
                }

            }
            catch ( Exception e )
            {
                LANDETROLog.LogException(e);
            }
            return settings;
        }

        public static void SaveSettings(SQLServerAuditSettings settings)
        {
            // The copy is taken before the try so that the catch block can put the previous key
            // and value pairs back after the live collection has been cleared.
            Dictionary<string, renrorel.ESMSettings.Data.DObj> storedGroups = new Dictionary<string, renrorel.ESMSettings.Data.DObj>(O_SQLServerGroups._DObj.Objs);
            try
            {
                // Clearing first removes any group that is absent from settings; only the groups
                // listed in settings are written back.
                NSESMSettings.NSEventSources.NSSQLServerGroups.O_SQLServerGroups._DObj.Objs.Clear();
                foreach (SQLGroupInfo groupInfo in settings.Groups)
                {
                    // The group class is opened under the sanitized name, while ClassFromGroupInfo
                    // then writes the unsanitized name to its Name property.
                    C_SQLServerGroupInfo groupClass = new C_SQLServerGroupInfo(Utils.SanitizeString(groupInfo.Name));
                    ClassFromGroupInfo(groupClass, groupInfo);
                }
            }
            catch ( Exception e )
            {
                LANDETROLog.LogException(e);
                // a save that fails leaves the groups stored before it
                O_SQLServerGroups._DObj.Objs.Clear();
                foreach (KeyValuePair<string, renrorel.ESMSettings.Data.DObj> group in storedGroups)
                    O_SQLServerGroups._DObj.Objs[group.Key] = group.Value;
                // The rethrow passes the failure on to the caller after the previous groups are
                // back in place.
                throw;
            }
        }

        private static SQLGroupInfo GroupInfoFromClass(C_SQLServerGroupInfo groupClass)
        {
            SQLGroupInfo groupInfo = null;

            try
            {
                groupInfo = new SQLGroupInfo();
                groupInfo.ArchiveAll = groupClass.ArchiveAll;
                groupInfo.Description = groupClass.Description;
                groupInfo.Enabled = groupClass.Enabled;
                groupInfo.Name = groupClass.Name;
                groupInfo.NormalOperationTime = groupClass.NormalOperationTime;
                // Stored credentials are kept encrypted in the tree and decrypted only here;
                // ClassFromGroupInfo encrypts them again on save.
                groupInfo.Password = Encrypter.Decrypt(groupClass.InternalPassword);
                groupInfo.ProfilesList = groupClass.ProfileIds;
                groupInfo.ProcessAllEvents = groupClass.ProcessAllEvents;
                groupInfo.ProcessSecurityEventsOnly = groupClass.ProcessSecurityEventsOnly;

                // The group's child objects are its servers; each one is reopened from its
                // parent's full name and its own name.
                foreach (renrorel.ESMSettings.Data.DObj dObj in groupClass._DObj.Objs.Values)
                {
                    C_SQLServerInfo serverClass = new C_SQLServerInfo(dObj.Parent.GetFullName(), dObj.Name);
                    SQLServerInfo serverInfo = SQLServerAuditSettingsMgr.ServerInfoFromClass(serverClass);
                    groupInfo.Servers.Add(serverInfo);
                }

                groupInfo.SqlServerAuth = groupClass.SQLServerAuth;
                groupInfo.SqlServerType = groupClass.SqlServerType;
                groupInfo.MaintenanceIntervalInMinutes = groupClass.MaintenanceIntervalInMinutes;
                groupInfo.ScanIntervalInMinutes = groupClass.ScanIntervalInMinutes;
                groupInfo.DeleteEventsOlderThanDays = groupClass.DeleteEventsOlderThanDays;
                groupInfo.Username = Encrypter.Decrypt(groupClass.InternalUsername);
            }
            catch ( Exception e )
            {
                // Any failure discards the whole group instead of returning one that is only
                // partly filled.
                groupInfo = null;
                LANDETROLog.LogException(e);
            }

            return groupInfo;
        }

        private static void ClassFromGroupInfo(C_SQLServerGroupInfo groupClass, SQLGroupInfo groupInfo)
        {
            try
            {
                groupClass.ArchiveAll = groupInfo.ArchiveAll;
                groupClass.Description = groupInfo.Description;
                groupClass.Enabled = groupInfo.Enabled;
                groupClass.Name = groupInfo.Name;
                groupClass.NormalOperationTime = groupInfo.NormalOperationTime;
                groupClass.InternalPassword = Encrypter.Encrypt(groupInfo.Password);
                groupClass.ProfileIds = groupInfo.ProfilesList;
                groupClass.ProcessAllEvents = groupInfo.ProcessAllEvents;
                groupClass.ProcessSecurityEventsOnly = groupInfo.ProcessSecurityEventsOnly;

                foreach (SQLServerInfo serverInfo in groupInfo.Servers)
                {
                    // Servers are created under the group's full name, so each server sits beneath
                    // its group in the tree; the server name is sanitized here as the group name
                    // is in SaveSettings.
                    C_SQLServerInfo serverClass = new C_SQLServerInfo(groupClass._DObj.GetFullName(), Utils.SanitizeString(serverInfo.Name));
                    ClassFromServerInfo(serverClass, serverInfo);
                }

                groupClass.SQLServerAuth = groupInfo.SqlServerAuth;
                groupClass.SqlServerType = groupInfo.SqlServerType;
                groupClass.MaintenanceIntervalInMinutes = groupInfo.MaintenanceIntervalInMinutes;
                groupClass.ScanIntervalInMinutes = groupInfo.ScanIntervalInMinutes;
                groupClass.DeleteEventsOlderThanDays = groupInfo.DeleteEventsOlderThanDays;
                groupClass.InternalUsername = Encrypter.Encrypt(groupInfo.Username);
            }
            catch ( Exception e )
            {
                LANDETROLog.LogException(e);
                // Rethrowing rather than returning lets SaveSettings see the failure and restore
                // the groups it cleared.
                throw;
            }
        }

        private static SQLServerInfo ServerInfoFromClass(C_SQLServerInfo serverClass)
        {
            SQLServerInfo serverInfo = null;

            try
            {
                serverInfo = new SQLServerInfo();
                serverInfo.ArchiveAll = serverClass.ArchiveAll;
                
                // The server's child objects are its databases, read the same way the group reads
                // its servers.
                foreach (renrorel.ESMSettings.Data.DObj dObj in serverClass._DObj.Objs.Values)
                {
                    C_SQLDatabaseInfo databaseClass = new C_SQLDatabaseInfo(dObj.Parent.GetFullName(), dObj.Name);
                    SQLDatabaseInfo databaseInfo = SQLServerAuditSettingsMgr.DatabaseInfoFromClass(databaseClass);
                    serverInfo.Databases.Add(databaseInfo);
                }
                
                serverInfo.Enabled = serverClass.Enabled;
                serverInfo.InheritCredentials = serverClass.InheritCredentials;
                serverInfo.InheritProcessing = serverClass.InheritProcessing;
                serverInfo.InheritSettings = serverClass.InheritSettings;
                serverInfo.Name = serverClass.Name;
                serverInfo.Password = Encrypter.Decrypt(serverClass.InternalPassword);
                serverInfo.ProcessAllEvents = serverClass.ProcessAllEvents;
                serverInfo.ProcessSecurityEventsOnly = serverClass.ProcessSecurityEventsOnly;
                serverInfo.Port = serverClass.Port;
                serverInfo.IsSID = serverClass.IsSID;
                serverInfo.OracleSIDorServiceName = serverClass.OracleSIDorServiceName;
                serverInfo.ProcessSelectedDatabasesEventsOnly = serverClass.ProcessSelectedDatabasesEventsOnly;
                serverInfo.ProfilesList = serverClass.ProfileIds;
                serverInfo.SQLServerAuth = serverClass.SQLServerAuth;
                serverInfo.UserName = Encrypter.Decrypt(serverClass.InternalUsername);
                // Id is read from the tree object on load; the save path writes no Id back.
                serverInfo.Id = serverClass._DObj.Id;
            }
            catch (Exception e)
            {
                LANDETROLog.LogException(e);
                serverInfo = null;
            }
            
            return serverInfo;
        }

        private static void ClassFromServerInfo(C_SQLServerInfo serverClass, SQLServerInfo serverInfo)
        {
            try
            {
                serverClass.ArchiveAll = serverInfo.ArchiveAll;
                foreach (SQLDatabaseInfo databaseInfo in serverInfo.Databases)
                {
                    // Databases are created under the server's full name with a sanitized name,
                    // one level below the server.
                    C_SQLDatabaseInfo databaseClass = new C_SQLDatabaseInfo(serverClass._DObj.GetFullName(), Utils.SanitizeString(databaseInfo.Name));
                    ClassFromDatabaseInfo(databaseClass, databaseInfo);
                }

                serverClass.Enabled = serverInfo.Enabled;
                serverClass.InheritCredentials = serverInfo.InheritCredentials;
                serverClass.InheritProcessing = serverInfo.InheritProcessing;
                serverClass.InheritSettings = serverInfo.InheritSettings;
                serverClass.Name = serverInfo.Name;
                serverClass.InternalPassword = Encrypter.Encrypt(serverInfo.Password);
                serverClass.ProcessAllEvents = serverInfo.ProcessAllEvents;
                serverClass.ProcessSecurityEventsOnly = serverInfo.ProcessSecurityEventsOnly;
                serverClass.ProcessSelectedDatabasesEventsOnly = serverInfo.ProcessSelectedDatabasesEventsOnly;
                serverClass.Port = serverInfo.Port;
                serverClass.IsSID = serverInfo.IsSID;
                serverClass.OracleSIDorServiceName = serverInfo.OracleSIDorServiceName;
                serverClass.ProfileIds = serverInfo.ProfilesList;
                serverClass.SQLServerAuth = serverInfo.SQLServerAuth;
                serverClass.InternalUsername = Encrypter.Encrypt(serverInfo.UserName);
            }
            catch (Exception e)
            {
                LANDETROLog.LogException(e);
                // The rethrow carries the failure up through ClassFromGroupInfo to SaveSettings.
                throw;
            }
        }

        private static SQLDatabaseInfo DatabaseInfoFromClass(C_SQLDatabaseInfo databaseClass)
        {
            SQLDatabaseInfo databaseInfo = null;

            try
            {
                databaseInfo = new SQLDatabaseInfo();
                databaseInfo.Name = databaseClass.Name;
                databaseInfo.ScanEnabled = databaseClass.ScanEnabled;
            }
            catch (Exception e)
            {
                LANDETROLog.LogException(e);
                // On failure null is returned, matching the other load helpers.
                databaseInfo = null;
            }

            return databaseInfo;
        }

        private static void ClassFromDatabaseInfo(C_SQLDatabaseInfo databaseClass, SQLDatabaseInfo databaseInfo)
        {
            try
            {
                databaseClass.Name = databaseInfo.Name;
                databaseClass.ScanEnabled = databaseInfo.ScanEnabled;
            }
            catch (Exception e)
            {
                LANDETROLog.LogException(e);
                // Rethrows so the failure reaches SaveSettings along the same path as the server
                // and group helpers.
                throw;
            }
        }

        internal static void UpdateRuleSetsAfterDelete(Guid profileId)
        {
            try
            {
                SQLServerAuditSettings settings = SQLServerAuditSettingsMgr.LoadSettings();
                // a group that could not be read would be lost by SaveSettings
                if (settings.Groups.Count != O_SQLServerGroups._DObj.Objs.Count)
                    return;

                // changed records whether any list lost an entry, so the tree is rewritten only
                // when the profile was actually referenced.
                bool changed = false;
                int cnt = 0;
                foreach (SQLGroupInfo groupInfo in settings.Groups)
                {
                    foreach (SQLServerInfo serverInfo in groupInfo.Servers)
                    {
                        // Removal is detected by comparing counts: a server with profiles [A, B]
                        // and profileId A gives cnt 2, then Count 1 after Remove, so changed
                        // becomes true.
                        cnt = serverInfo.ProfilesList.Count;
                        serverInfo.ProfilesList.Remove(profileId);
                        if (cnt > serverInfo.ProfilesList.Count)
                        {
                            changed = true;
                        }
                    }
                    // The group's own profile list is checked the same way once all of its servers
                    // are done.
                    cnt = groupInfo.ProfilesList.Count;
                    groupInfo.ProfilesList.Remove(profileId);
                    if (cnt > groupInfo.ProfilesList.Count)
                    {
                        changed = true;
                    }
                }

                if (changed)
                {
                    // This save rebuilds the whole tree from the loaded settings, which is why the
                    // count check above must pass first.
                    SaveSettings(settings);
                }
            }
            catch (Exception e)
            {
                // Errors from loading or from SaveSettings's rethrow are logged here and not
                // passed to the caller.
                LANDETROLog.LogException(e);
            }
        }
    }

}
