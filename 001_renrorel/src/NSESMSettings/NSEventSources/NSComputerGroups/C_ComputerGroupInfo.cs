/*
 * Gives typed read and write access to the settings of one computer group. Those settings are
 * named values in a DObj that renrorel.ConfigMgr.LocObj looks up by a dotted path. The
 * constructors build that path once. After that, each property fetches the object again through
 * _DObj and reads or writes one key that has the same name as the property. A getter first puts a
 * fixed default under a missing key, so reading an unset setting also writes it into the store.
 * Setters replace the key's value without any checks.
 */
using System.Collections.Generic;
using renrorel.ESMSettings.Data;

namespace NSESMSettings.NSEventSources.NSComputerGroups
{
    /// <summary>
    /// Wraps one group's path and holds nothing else, so two instances built with the same path
    /// read and write the same stored values.
    /// </summary>
    public class C_ComputerGroupInfo
    {
        /// <summary>
        /// Full dotted path passed to LocObj. It is set only in the constructors and does not
        /// change afterwards.
        /// </summary>
        private string OBJECT_ID;
        /// <summary>
        /// Path prefix used by the one-argument constructor. It always ends with a dot so that the
        /// object id can be appended directly.
        /// </summary>
        private string PARENT_OBJECT_ID = "ESM Settings.Event Sources.Computer Groups.";

        /// <summary>
        /// With objId "G1", OBJECT_ID becomes "ESM Settings.Event Sources.Computer Groups.G1". An
        /// empty objId leaves a path that ends in the dot.
        /// </summary>
        public C_ComputerGroupInfo(string objId)
        {
            // Under C# concatenation rules, a null objId adds nothing, so the path is just the
            // default prefix.
            OBJECT_ID = PARENT_OBJECT_ID + objId;
        }
        /// <summary>
        /// Places the group under any parent path the caller chooses instead of the default prefix.
        /// For parentName "A.B" and objId "G1" the path is "A.B.G1".
        /// </summary>
        public C_ComputerGroupInfo(string parentName, string objId)
        {
            // Replaces the field initializer's prefix, which has already run when this body
            // starts. The dot is added here, so parentName should not end with one, or the path
            // gets two dots in a row.
            PARENT_OBJECT_ID = parentName + '.';
            OBJECT_ID = PARENT_OBJECT_ID + objId;
        }
         /// <summary>
         /// Calls LocObj with OBJECT_ID on every access instead of caching the result. Each getter
         /// below goes through it two or three times, and each setter once.
         /// </summary>
         public DObj _DObj
        {
            get
            {
                // Every property depends on this lookup, so anything LocObj returns or throws for
                // this path reaches the property that called it.
                return renrorel.ConfigMgr.LocObj(OBJECT_ID);
            }
        }

         /// <summary>
         /// Whether the group is active. Defaults to true.
         /// </summary>
         public bool Enabled
        {
            get
            {
                bool defVal = true;
                // Checking Vals before using the indexer means a setting that was never saved
                // reads as the default, not as a missing entry.
                if (!_DObj.Vals.ContainsKey("Enabled"))
                {
                    // Saves the default into the store rather than just returning it, so the key
                    // exists from the first read onward.
                    _DObj["Enabled"] = defVal;
                }
                // Unboxes the stored object. Under C# rules, a stored value of a different type,
                // such as an int under this key, throws InvalidCastException here.
                return ((bool)_DObj["Enabled"]);
            }
            set
            {
                _DObj["Enabled"] = value;
            }
        }
        /// <summary>
        /// Display name of the group. Defaults to an empty string.
        /// </summary>
        public string Name
        {
            get
            {
                string defVal = "";
                if (!_DObj.Vals.ContainsKey("Name"))
                {
                    _DObj["Name"] = defVal;
                }
                // A string cast lets a stored null pass through, so callers can receive null even
                // though the seeded default is "".
                return ((string)_DObj["Name"]);
            }
            set
            {
                _DObj["Name"] = value;
            }
        }
        /// <summary>
        /// Free-text description. Defaults to an empty string.
        /// </summary>
        public string Description
        {
            get
            {
                string defVal = "";
                if (!_DObj.Vals.ContainsKey("Description"))
                {
                    _DObj["Description"] = defVal;
                }
                return ((string)_DObj["Description"]);
            }
            set
            {
                _DObj["Description"] = value;
            }
        }
        /// <summary>
        /// Stored and returned as a plain string. No format is parsed or checked here.
        /// </summary>
        public string NormalOperationTime
        {
            get
            {
                string defVal = "";
                if (!_DObj.Vals.ContainsKey("NormalOperationTime"))
                {
                    _DObj["NormalOperationTime"] = defVal;
                }
                return ((string)_DObj["NormalOperationTime"]);
            }
            set
            {
                _DObj["NormalOperationTime"] = value;
            }
        }

        /// <summary>
        /// Kept under its own key as a string and seeded with "" like the other text settings.
        /// Nothing in this class transforms the value on the way in or out.
        /// </summary>
        public string InternalPassword
        {
            get
            {
                string defVal = "";
                if (!_DObj.Vals.ContainsKey("InternalPassword"))
                {
                    _DObj["InternalPassword"] = defVal;
                }
                return ((string)_DObj["InternalPassword"]);
            }
            set
            {
                _DObj["InternalPassword"] = value;
            }
        }
        
        /// <summary>
        /// Partner of InternalPassword, stored under its own key. Defaults to an empty string.
        /// </summary>
        public string InternalUserName
        {
            get
            {
                string defVal = "";
                if (!_DObj.Vals.ContainsKey("InternalUserName"))
                {
                    _DObj["InternalUserName"] = defVal;
                }
                return ((string)_DObj["InternalUserName"]);
            }
            set
            {
                _DObj["InternalUserName"] = value;
            }
        }
        /// <summary>
        /// A fresh empty list is created on every read, but it is stored only when the key is
        /// missing. Otherwise it is thrown away.
        /// </summary>
        public List<string> W3CFolders
        {
            get
            {
                List<string> defVal = new List<string>();
                if (!_DObj.Vals.ContainsKey("W3CFolders"))
                {
                    _DObj["W3CFolders"] = defVal;
                }
                // The cast requires that the stored object really is a List<string>.
                return ((List<string>)_DObj["W3CFolders"]);
            }
            set
            {
                _DObj["W3CFolders"] = value;
            }
        }
        /// <summary>
        /// Defaults to true.
        /// </summary>
        public bool W3cArchiveAll
        {
            get
            {
                bool defVal = true;
                if (!_DObj.Vals.ContainsKey("W3cArchiveAll"))
                {
                    _DObj["W3cArchiveAll"] = defVal;
                }
                return ((bool)_DObj["W3cArchiveAll"]);
            }
            set
            {
                _DObj["W3cArchiveAll"] = value;
            }
        }

        /// <summary>
        /// Defaults to false, unlike most of the flags in this class, which default to true.
        /// </summary>
        public bool W3cProcessSubdirs
        {
            get
            {
                bool defVal = false;
                if (!_DObj.Vals.ContainsKey("W3cProcessSubdirs"))
                {
                    _DObj["W3cProcessSubdirs"] = defVal;
                }
                return ((bool)_DObj["W3cProcessSubdirs"]);
            }
            set
            {
                _DObj["W3cProcessSubdirs"] = value;
            }
        }
        /// <summary>
        /// Defaults to true.
        /// </summary>
        public bool W3cPurgeEvents
        {
            get
            {
                bool defVal = true;
                if (!_DObj.Vals.ContainsKey("W3cPurgeEvents"))
                {
                    _DObj["W3cPurgeEvents"] = defVal;
                }
                return ((bool)_DObj["W3cPurgeEvents"]);
            }
            set
            {
                _DObj["W3cPurgeEvents"] = value;
            }
        }
        /// <summary>
        /// Stored as an int with default 0. Which values are valid is not checked here.
        /// </summary>
        public int TextLogParseSchema
        {
            get
            {
                int defVal = 0;
                if (!_DObj.Vals.ContainsKey("TextLogParseSchema"))
                {
                    _DObj["TextLogParseSchema"] = defVal;
                }
                return ((int)_DObj["TextLogParseSchema"]);
            }
            set
            {
                _DObj["TextLogParseSchema"] = value;
            }
        }
        /// <summary>
        /// Defaults to true.
        /// </summary>
        public bool SyslogProcessEvents
        {
            get
            {
                bool defVal = true;
                if (!_DObj.Vals.ContainsKey("SyslogProcessEvents"))
                {
                    _DObj["SyslogProcessEvents"] = defVal;
                }
                return ((bool)_DObj["SyslogProcessEvents"]);
            }
            set
            {
                _DObj["SyslogProcessEvents"] = value;
            }
        }
        /// <summary>
        /// Defaults to true.
        /// </summary>
        public bool SyslogArchiveAll
        {
            get
            {
                bool defVal = true;
                if (!_DObj.Vals.ContainsKey("SyslogArchiveAll"))
                {
                    _DObj["SyslogArchiveAll"] = defVal;
                }
                return ((bool)_DObj["SyslogArchiveAll"]);
            }
            set
            {
                _DObj["SyslogArchiveAll"] = value;
            }
        }
        /// <summary>
        /// Defaults to false.
        /// </summary>
        public bool SyslogDecodeMBCS
        {
            get
            {
                bool defVal = false;
                if (!_DObj.Vals.ContainsKey("SyslogDecodeMBCS"))
                {
                    _DObj["SyslogDecodeMBCS"] = defVal;
                }
                return ((bool)_DObj["SyslogDecodeMBCS"]);
            }
            set
            {
                _DObj["SyslogDecodeMBCS"] = value;
            }
        }

        /// <summary>
        /// The only setting with a negative default, -1, seeded on the first read like the others.
        /// </summary>
        public int SyslogCodePage
        {
            get
            {
                int defVal = -1;
                if (!_DObj.Vals.ContainsKey("SyslogCodePage"))
                {
                    _DObj["SyslogCodePage"] = defVal;
                }
                return ((int)_DObj["SyslogCodePage"]);
            }
            set
            {
                _DObj["SyslogCodePage"] = value;
            }
        }
        /// <summary>
        /// Stored as an int. Defaults to 0, matching TextLogParseSchema.
        /// </summary>
        public int SyslogParseSchema
        {
            get
            {
                int defVal = 0;
                if (!_DObj.Vals.ContainsKey("SyslogParseSchema"))
                {
                    _DObj["SyslogParseSchema"] = defVal;
                }
                return ((int)_DObj["SyslogParseSchema"]);
            }
            set
            {
                _DObj["SyslogParseSchema"] = value;
            }
        }
        /// <summary>
        /// Holds Guid entries and starts as an empty list. The stored object must be a
        /// List&lt;System.Guid&gt; or the cast fails.
        /// </summary>
        public List<System.Guid> WindowsEventsLogs
        {
            get
            {
                List<System.Guid> defVal = new List<System.Guid>();
                if (!_DObj.Vals.ContainsKey("WindowsEventsLogs"))
                {
                    _DObj["WindowsEventsLogs"] = defVal;
                }
                return ((List<System.Guid>)_DObj["WindowsEventsLogs"]);
            }
            set
            {
                _DObj["WindowsEventsLogs"] = value;
            }
        }
        /// <summary>
        /// Defaults to true.
        /// </summary>
        public bool WindowsPurgeEvents
        {
            get
            {
                bool defVal = true;
                if (!_DObj.Vals.ContainsKey("WindowsPurgeEvents"))
                {
                    _DObj["WindowsPurgeEvents"] = defVal;
                }
                return ((bool)_DObj["WindowsPurgeEvents"]);
            }
            set
            {
                _DObj["WindowsPurgeEvents"] = value;
            }
        }
        /// <summary>
        /// Defaults to false.
        /// </summary>
        public bool WindowsWriteExtTags
        {
            get
            {
                bool defVal = false;
                if (!_DObj.Vals.ContainsKey("WindowsWriteExtTags"))
                {
                    _DObj["WindowsWriteExtTags"] = defVal;
                }
                return ((bool)_DObj["WindowsWriteExtTags"]);
            }
            set
            {
                _DObj["WindowsWriteExtTags"] = value;
            }
        }
        /// <summary>
        /// Defaults to true.
        /// </summary>
        public bool WindowsArchiveAllEvents
        {
            get
            {
                bool defVal = true;
                if (!_DObj.Vals.ContainsKey("WindowsArchiveAllEvents"))
                {
                    _DObj["WindowsArchiveAllEvents"] = defVal;
                }
                return ((bool)_DObj["WindowsArchiveAllEvents"]);
            }
            set
            {
                _DObj["WindowsArchiveAllEvents"] = value;
            }
        }
        /// <summary>
        /// Defaults to true.
        /// </summary>
        public bool SNMPTrapsArchiveAll
        {
            get
            {
                bool defVal = true;
                if (!_DObj.Vals.ContainsKey("SNMPTrapsArchiveAll"))
                {
                    _DObj["SNMPTrapsArchiveAll"] = defVal;
                }
                return ((bool)_DObj["SNMPTrapsArchiveAll"]);
            }
            set
            {
                _DObj["SNMPTrapsArchiveAll"] = value;
            }
        }
        /// <summary>
        /// Defaults to true.
        /// </summary>
        public bool SNMPTrapsProcessEvents
        {
            get
            {
                bool defVal = true;
                if (!_DObj.Vals.ContainsKey("SNMPTrapsProcessEvents"))
                {
                    _DObj["SNMPTrapsProcessEvents"] = defVal;
                }
                return ((bool)_DObj["SNMPTrapsProcessEvents"]);
            }
            set
            {
                _DObj["SNMPTrapsProcessEvents"] = value;
            }
        }
        /// <summary>
        /// Defaults to false.
        /// </summary>
        public bool SNMPTrapsDecodeMessages
        {
            get
            {
                bool defVal = false;
                if (!_DObj.Vals.ContainsKey("SNMPTrapsDecodeMessages"))
                {
                    _DObj["SNMPTrapsDecodeMessages"] = defVal;
                }
                return ((bool)_DObj["SNMPTrapsDecodeMessages"]);
            }
            set
            {
                _DObj["SNMPTrapsDecodeMessages"] = value;
            }
        }
        /// <summary>
        /// Stored as a string, seeded with "" and returned as is, like InternalPassword.
        /// </summary>
        public string SNMPTrapsDecodePassword
        {
            get
            {
                string defVal = "";
                if (!_DObj.Vals.ContainsKey("SNMPTrapsDecodePassword"))
                {
                    _DObj["SNMPTrapsDecodePassword"] = defVal;
                }
                return ((string)_DObj["SNMPTrapsDecodePassword"]);
            }
            set
            {
                _DObj["SNMPTrapsDecodePassword"] = value;
            }
        }

        /// <summary>
        /// List of Guid values, starting empty. The setter replaces the whole list object stored
        /// under the key.
        /// </summary>
        public List<System.Guid> ProfileIds
        {
            get
            {
                List<System.Guid> defVal = new List<System.Guid>();
                if (!_DObj.Vals.ContainsKey("ProfileIds"))
                {
                    _DObj["ProfileIds"] = defVal;
                }
                return ((List<System.Guid>)_DObj["ProfileIds"]);
            }
            set
            {
                _DObj["ProfileIds"] = value;
            }
        }
        /// <summary>
        /// Defaults to 0. No range is enforced, so negative values are stored as given.
        /// </summary>
        public int ScanFrequency
        {
            get
            {
                int defVal = 0;
                if (!_DObj.Vals.ContainsKey("ScanFrequency"))
                {
                    _DObj["ScanFrequency"] = defVal;
                }
                return ((int)_DObj["ScanFrequency"]);
            }
            set
            {
                _DObj["ScanFrequency"] = value;
            }
        }
        /// <summary>
        /// Defaults to false.
        /// </summary>
        public bool WindowsVistaSubscription
        {
            get
            {
                bool defVal = false;
                if (!_DObj.Vals.ContainsKey("WindowsVistaSubscription"))
                {
                    _DObj["WindowsVistaSubscription"] = defVal;
                }
                return ((bool)_DObj["WindowsVistaSubscription"]);
            }
            set
            {
                _DObj["WindowsVistaSubscription"] = value;
            }
        }
        /// <summary>
        /// Defaults to true.
        /// </summary>
        public bool IsServer
        {
            get
            {
                bool defVal = true;
                if (!_DObj.Vals.ContainsKey("IsServer"))
                {
                    _DObj["IsServer"] = defVal;
                }
                return ((bool)_DObj["IsServer"]);
            }
            set
            {
                _DObj["IsServer"] = value;
            }
        }
        /// <summary>
        /// Defaults to true.
        /// </summary>
        public bool ChecksEnabled
        {
            get
            {
                bool defVal = true;
                if (!_DObj.Vals.ContainsKey("ChecksEnabled"))
                {
                    _DObj["ChecksEnabled"] = defVal;
                }
                return ((bool)_DObj["ChecksEnabled"]);
            }
            set
            {
                _DObj["ChecksEnabled"] = value;
            }
        }
        /// <summary>
        /// Defaults to true.
        /// </summary>
        public bool EnableMonitoring
        {
            get
            {
                bool defVal = true;
                if (!_DObj.Vals.ContainsKey("EnableMonitoring"))
                {
                    _DObj["EnableMonitoring"] = defVal;
                }
                return ((bool)_DObj["EnableMonitoring"]);
            }
            set
            {
                _DObj["EnableMonitoring"] = value;
            }
        }
        /// <summary>
        /// Defaults to true.
        /// </summary>
        public bool AuditThresholdEnabled
        {
            get
            {
                bool defVal = true;
                if (!_DObj.Vals.ContainsKey("AuditThresholdEnabled"))
                {
                    _DObj["AuditThresholdEnabled"] = defVal;
                }
                return ((bool)_DObj["AuditThresholdEnabled"]);
            }
            set
            {
                _DObj["AuditThresholdEnabled"] = value;
            }
        }
        /// <summary>
        /// Seeded with 43200 on the first read. Like every int setting here, any value passed to
        /// the setter is stored unchanged.
        /// </summary>
        public int AuditThresholdInterval
        {
            get
            {
                int defVal = 43200;
                if (!_DObj.Vals.ContainsKey("AuditThresholdInterval"))
                {
                    _DObj["AuditThresholdInterval"] = defVal;
                }
                return ((int)_DObj["AuditThresholdInterval"]);
            }
            set
            {
                _DObj["AuditThresholdInterval"] = value;
            }
        }

        /// <summary>
        /// String list, starting empty, with the same seed-on-read behaviour as W3CFolders.
        /// </summary>
        public List<string> Checks
        {
            get
            {
                List<string> defVal = new List<string>();
                if (!_DObj.Vals.ContainsKey("Checks"))
                {
                    _DObj["Checks"] = defVal;
                }
                return ((List<string>)_DObj["Checks"]);
            }
            set
            {
                _DObj["Checks"] = value;
            }
        }
        /// <summary>
        /// Defaults to an empty string.
        /// </summary>
        public string DomainName
        {
            get
            {
                string defVal = "";
                if (!_DObj.Vals.ContainsKey("DomainName"))
                {
                    _DObj["DomainName"] = defVal;
                }
                return ((string)_DObj["DomainName"]);
            }
            set
            {
                _DObj["DomainName"] = value;
            }
        }
        /// <summary>
        /// Stored as a single int. Defaults to 0.
        /// </summary>
        public int DomainSyncFlags
        {
            get
            {
                int defVal = 0;
                if (!_DObj.Vals.ContainsKey("DomainSyncFlags"))
                {
                    _DObj["DomainSyncFlags"] = defVal;
                }
                return ((int)_DObj["DomainSyncFlags"]);
            }
            set
            {
                _DObj["DomainSyncFlags"] = value;
            }
        }
        /// <summary>
        /// Defaults to 3, the only non-zero, non-negative int default apart from
        /// AuditThresholdInterval.
        /// </summary>
        public int SyncType
        {
            get
            {
                int defVal = 3;
                if (!_DObj.Vals.ContainsKey("SyncType"))
                {
                    _DObj["SyncType"] = defVal;
                }
                // As with every getter, the first read on a fresh object leaves this key, with
                // value 3, in the store.
                return ((int)_DObj["SyncType"]);
            }
            set
            {
                _DObj["SyncType"] = value;
            }
        }
    }

}
