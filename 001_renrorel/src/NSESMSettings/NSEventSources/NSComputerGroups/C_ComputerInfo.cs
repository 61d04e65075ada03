/*
 * Maps one computer entry in the configuration store to typed properties. Each property reads or
 * writes a named value on the DObj that renrorel.ConfigMgr.LocObj returns for this instance's
 * dotted object path. The constructors only build that path, and the class keeps no setting values
 * of its own. Each getter checks Vals for its key, writes a fixed default the first time the key
 * is missing, then reads the value back through the indexer and casts it. Reading therefore
 * changes the stored object. A later change to a default in code reaches only entries whose key
 * was never read or written.
 */
using System;
using System.Collections.Generic;

namespace NSESMSettings.NSEventSources.NSComputerGroups
{
    /// <summary>
    /// An instance holds only the path string and all setting state lives in the stored object, so
    /// creating or dropping instances changes no setting.
    /// </summary>
    public class C_ComputerInfo
    {
        /// <summary>
        /// The full dotted path passed to LocObj. A constructor sets it once, and nothing in this
        /// class changes it afterwards.
        /// </summary>
        private string OBJECT_ID;
        /// <summary>
        /// A prefix ending in a dot. The field initializer runs before either constructor body. The
        /// one-argument constructor keeps this value, and the two-argument constructor replaces it
        /// before OBJECT_ID is built.
        /// </summary>
        private string PARENT_OBJECT_ID = "ESM Settings.Event Sources.Computer Groups.";

        /// <summary>
        /// Builds the path under the default parent: objId "PC1" gives "ESM Settings.Event
        /// Sources.Computer Groups.PC1". objId is appended as is, so a dot inside it adds another
        /// path level.
        /// </summary>
        public C_ComputerInfo(string objId)
        {
            this.OBJECT_ID = PARENT_OBJECT_ID + objId;
        }

        /// <summary>
        /// Uses a parent path chosen by the caller and appends one dot, so parentName should be
        /// passed without a trailing dot. For parentName "A.B" and objId "C" the path is "A.B.C",
        /// while "A.B." would give "A.B..C".
        /// </summary>
        public C_ComputerInfo(string parentName, string objId)
        {
            // This must run before the next line, because OBJECT_ID is built from the updated
            // prefix.
            this.PARENT_OBJECT_ID = parentName + '.';
            this.OBJECT_ID = PARENT_OBJECT_ID + objId;
        }

        /// <summary>
        /// Calls ConfigMgr.LocObj again on every access and caches nothing here. A single getter
        /// below therefore makes up to three lookups, one for the Vals check, one for the seeding
        /// write and one for the read.
        /// </summary>
        public renrorel.ESMSettings.Data.DObj _DObj
        {
            get
            {
                return renrorel.ConfigMgr.LocObj(OBJECT_ID);
            }
        }
        
        /// <summary>
        /// Every property below follows this pattern: the getter seeds a default when the key is
        /// absent, then returns the stored value. Enabled defaults to true. The cast unboxes, so a
        /// stored value of another type throws InvalidCastException, and a stored null throws
        /// NullReferenceException.
        /// </summary>
        public bool Enabled 
        {
            get
            {
                bool data = true;

                // Presence is tested on Vals, while reads and writes go through the DObj indexer.
                // Both must use the same key string, here "Enabled", or the default is written
                // again on every read.
                if (!this._DObj.Vals.ContainsKey("Enabled"))
                {
                    this._DObj["Enabled"] = data;
                }

                // Reads back through the indexer rather than returning data, so an existing stored
                // value always wins over the default.
                return (bool)this._DObj["Enabled"];
            }

            // Writes straight through with no validation. Because the key now exists, the next get
            // returns this value and does not seed the default.
            set
            {
                this._DObj["Enabled"] = value;
            }
        }
        /// <summary>
        /// Defaults to true, as does every property here whose name starts with Inherit or ends in
        /// InheritSettings.
        /// </summary>
        public bool InheritCredentials 
        {
            get
            {
                bool data = true;

                if (!this._DObj.Vals.ContainsKey("InheritCredentials"))
                {
                    this._DObj["InheritCredentials"] = data;
                }

                return (bool)this._DObj["InheritCredentials"];
            }

            set
            {
                this._DObj["InheritCredentials"] = value;
            }
        }
        /// <summary>
        /// String properties seed an empty string, so a value that was never set reads back as ""
        /// rather than null. A null assigned through the setter comes back as null, because the
        /// string cast accepts it.
        /// </summary>
        public string Description 
        {
            get
            {
                string data = "";

                if (!this._DObj.Vals.ContainsKey("Description"))
                {
                    this._DObj["Description"] = data;
                }

                return (string)this._DObj["Description"];
            }

            set
            {
                this._DObj["Description"] = value;
            }
        }
        public string Name 
        {
            get
            {
                string data = "";

                if (!this._DObj.Vals.ContainsKey("Name"))
                {
                    this._DObj["Name"] = data;
                }

                return (string)this._DObj["Name"];
            }

            set
            {
                this._DObj["Name"] = value;
            }
        }
        /// <summary>
        /// Stored and returned exactly as given; this class does not transform the value on read or
        /// write.
        /// </summary>
        public string InternalPassword 
        {
            get
            {
                string data = "";

                if (!this._DObj.Vals.ContainsKey("InternalPassword"))
                {
                    this._DObj["InternalPassword"] = data;
                }

                return (string)this._DObj["InternalPassword"];
            }

            set
            {
                this._DObj["InternalPassword"] = value;
            }
        }
        public string InternalUserName 
        {
            get
            {
                string data = "";

                if (!this._DObj.Vals.ContainsKey("InternalUserName"))
                {
                    this._DObj["InternalUserName"] = data;
                }

                return (string)this._DObj["InternalUserName"];
            }

            set
            {
                this._DObj["InternalUserName"] = value;
            }
        }
        /// <summary>
        /// List properties seed a new empty list only when the key is missing, and on later reads
        /// the local list is simply discarded. Assigning null stores null, and the getter then
        /// returns null rather than an empty list, because the key exists.
        /// </summary>
        public List<string> W3CFolders 
        {
            get
            {
                List<string> data = new List<string>();

                if (!this._DObj.Vals.ContainsKey("W3CFolders"))
                {
                    this._DObj["W3CFolders"] = data;
                }

                return (List<string>)this._DObj["W3CFolders"];
            }

            set
            {
                this._DObj["W3CFolders"] = value;
            }
        }
        /// <summary>
        /// Defaults to true. The W3C properties are stored independently of the Syslog, Windows and
        /// SNMP ones that follow.
        /// </summary>
        public bool W3cArchiveAll 
        {
            get
            {
                bool data = true;

                if (!this._DObj.Vals.ContainsKey("W3cArchiveAll"))
                {
                    this._DObj["W3cArchiveAll"] = data;
                }

                return (bool)this._DObj["W3cArchiveAll"];
            }

            set
            {
                this._DObj["W3cArchiveAll"] = value;
            }
        }
        /// <summary>
        /// The only W3C flag here that defaults to false. W3cArchiveAll, W3cPurgeEvents and
        /// W3CInheritSettings default to true.
        /// </summary>
        public bool W3cProcessSubdirs 
        {
            get
            {
                bool data = false;

                if (!this._DObj.Vals.ContainsKey("W3cProcessSubdirs"))
                {
                    this._DObj["W3cProcessSubdirs"] = data;
                }

                return (bool)this._DObj["W3cProcessSubdirs"];
            }

            set
            {
                this._DObj["W3cProcessSubdirs"] = value;
            }
        }
        public bool W3cPurgeEvents 
        {
            get
            {
                bool data = true;

                if (!this._DObj.Vals.ContainsKey("W3cPurgeEvents"))
                {
                    this._DObj["W3cPurgeEvents"] = data;
                }

                return (bool)this._DObj["W3cPurgeEvents"];
            }

            set
            {
                this._DObj["W3cPurgeEvents"] = value;
            }
        }
        /// <summary>
        /// Seeded with 0. The class puts no range on this int, so any value that is set is stored
        /// and returned unchanged.
        /// </summary>
        public int TextLogParseSchema 
        {
            get
            {
                int data = 0;

                if (!this._DObj.Vals.ContainsKey("TextLogParseSchema"))
                {
                    this._DObj["TextLogParseSchema"] = data;
                }

                return (int)this._DObj["TextLogParseSchema"];
            }

            set
            {
                this._DObj["TextLogParseSchema"] = value;
            }
        }
        public bool SyslogProcessEvents 
        {
            get
            {
                bool data = true;

                if (!this._DObj.Vals.ContainsKey("SyslogProcessEvents"))
                {
                    this._DObj["SyslogProcessEvents"] = data;
                }

                return (bool)this._DObj["SyslogProcessEvents"];
            }

            set
            {
                this._DObj["SyslogProcessEvents"] = value;
            }
        }
        public bool SyslogArchiveAll 
        {
            get
            {
                bool data = true;

                if (!this._DObj.Vals.ContainsKey("SyslogArchiveAll"))
                {
                    this._DObj["SyslogArchiveAll"] = data;
                }

                return (bool)this._DObj["SyslogArchiveAll"];
            }

            set
            {
                this._DObj["SyslogArchiveAll"] = value;
            }
        }
        /// <summary>
        /// Defaults to false, while SyslogCodePage below defaults to -1. The two are stored
        /// independently, and nothing here ties one to the other.
        /// </summary>
        public bool SyslogDecodeMBCS 
        {
            get
            {
                bool data = false;

                if (!this._DObj.Vals.ContainsKey("SyslogDecodeMBCS"))
                {
                    this._DObj["SyslogDecodeMBCS"] = data;
                }

                return (bool)this._DObj["SyslogDecodeMBCS"];
            }

            set
            {
                this._DObj["SyslogDecodeMBCS"] = value;
            }
        }
        /// <summary>
        /// Seeded with -1, the only negative default in this class. The int cast needs a boxed int,
        /// so a long or other numeric type stored under this key throws.
        /// </summary>
        public int SyslogCodePage 
        {
            get
            {
                int data = (int)(-1);

                if (!this._DObj.Vals.ContainsKey("SyslogCodePage"))
                {
                    this._DObj["SyslogCodePage"] = data;
                }

                return (int)this._DObj["SyslogCodePage"];
            }

            set
            {
                this._DObj["SyslogCodePage"] = value;
            }
        }
        /// <summary>
        /// Seeded with 0 and kept apart from TextLogParseSchema: each has its own key, so setting
        /// one never changes the other.
        /// </summary>
        public int SyslogParseSchema 
        {
            get
            {
                int data = 0;

                if (!this._DObj.Vals.ContainsKey("SyslogParseSchema"))
                {
                    this._DObj["SyslogParseSchema"] = data;
                }

                return (int)this._DObj["SyslogParseSchema"];
            }

            set
            {
                this._DObj["SyslogParseSchema"] = value;
            }
        }
        /// <summary>
        /// A Guid list seeded empty. The value stored under "WindowsEventsLogs" must be exactly a
        /// List&lt;Guid&gt;, so a List&lt;string&gt; or an array fails the cast.
        /// </summary>
        public List<Guid> WindowsEventsLogs 
        {
            get
            {
                List<Guid> data = new List<Guid>();

                if (!this._DObj.Vals.ContainsKey("WindowsEventsLogs"))
                {
                    this._DObj["WindowsEventsLogs"] = data;
                }

                return (List<Guid>)this._DObj["WindowsEventsLogs"];
            }

            set
            {
                this._DObj["WindowsEventsLogs"] = value;
            }
        }
        public bool WindowsPurgeEvents 
        {
            get
            {
                bool data = true;

                if (!this._DObj.Vals.ContainsKey("WindowsPurgeEvents"))
                {
                    this._DObj["WindowsPurgeEvents"] = data;
                }

                return (bool)this._DObj["WindowsPurgeEvents"];
            }

            set
            {
                this._DObj["WindowsPurgeEvents"] = value;
            }
        }
        public bool WindowsWriteExtTags 
        {
            get
            {
                bool data = false;

                if (!this._DObj.Vals.ContainsKey("WindowsWriteExtTags"))
                {
                    this._DObj["WindowsWriteExtTags"] = data;
                }

                return (bool)this._DObj["WindowsWriteExtTags"];
            }

            set
            {
                this._DObj["WindowsWriteExtTags"] = value;
            }
        }
        public bool WindowsArchiveAllEvents 
        {
            get
            {
                bool data = true;

                if (!this._DObj.Vals.ContainsKey("WindowsArchiveAllEvents"))
                {
                    this._DObj["WindowsArchiveAllEvents"] = data;
                }

                return (bool)this._DObj["WindowsArchiveAllEvents"];
            }

            set
            {
                this._DObj["WindowsArchiveAllEvents"] = value;
            }
        }
        /// <summary>
        /// The SNMP trap flags default to true except SNMPTrapsDecodeMessages, which defaults to
        /// false.
        /// </summary>
        public bool SNMPTrapsArchiveAll 
        {
            get
            {
                bool data = true;

                if (!this._DObj.Vals.ContainsKey("SNMPTrapsArchiveAll"))
                {
                    this._DObj["SNMPTrapsArchiveAll"] = data;
                }

                return (bool)this._DObj["SNMPTrapsArchiveAll"];
            }

            set
            {
                this._DObj["SNMPTrapsArchiveAll"] = value;
            }
        }
        public bool SNMPTrapsProcessEvents 
        {
            get
            {
                bool data = true;

                if (!this._DObj.Vals.ContainsKey("SNMPTrapsProcessEvents"))
                {
                    this._DObj["SNMPTrapsProcessEvents"] = data;
                }

                return (bool)this._DObj["SNMPTrapsProcessEvents"];
            }

            set
            {
                this._DObj["SNMPTrapsProcessEvents"] = value;
            }
        }
        public bool SNMPTrapsDecodeMessages 
        {
            get
            {
                bool data = false;

                if (!this._DObj.Vals.ContainsKey("SNMPTrapsDecodeMessages"))
                {
                    this._DObj["SNMPTrapsDecodeMessages"] = data;
                }

                return (bool)this._DObj["SNMPTrapsDecodeMessages"];
            }

            set
            {
                this._DObj["SNMPTrapsDecodeMessages"] = value;
            }
        }
        /// <summary>
        /// Seeded with "" like the other string properties. It is not linked to
        /// SNMPTrapsDecodeMessages in this class.
        /// </summary>
        public string SNMPTrapsDecodePassword 
        {
            get
            {
                string data = "";

                if (!this._DObj.Vals.ContainsKey("SNMPTrapsDecodePassword"))
                {
                    this._DObj["SNMPTrapsDecodePassword"] = data;
                }

                return (string)this._DObj["SNMPTrapsDecodePassword"];
            }

            set
            {
                this._DObj["SNMPTrapsDecodePassword"] = value;
            }
        }
        /// <summary>
        /// Uses the same key name as ProfileIds in the SQL Server group class, but the value sits
        /// on this entry's own object path.
        /// </summary>
        public List<Guid> ProfileIds 
        {
            get
            {
                List<Guid> data = new List<Guid>();

                if (!this._DObj.Vals.ContainsKey("ProfileIds"))
                {
                    this._DObj["ProfileIds"] = data;
                }

                return (List<Guid>)this._DObj["ProfileIds"];
            }

            set
            {
                this._DObj["ProfileIds"] = value;
            }
        }
        public bool SNMPTrapsInheritSettings 
        {
            get
            {
                bool data = true;

                if (!this._DObj.Vals.ContainsKey("SNMPTrapsInheritSettings"))
                {
                    this._DObj["SNMPTrapsInheritSettings"] = data;
                }

                return (bool)this._DObj["SNMPTrapsInheritSettings"];
            }

            set
            {
                this._DObj["SNMPTrapsInheritSettings"] = value;
            }
        }
        public bool SyslogInheritSettings 
        {
            get
            {
                bool data = true;

                if (!this._DObj.Vals.ContainsKey("SyslogInheritSettings"))
                {
                    this._DObj["SyslogInheritSettings"] = data;
                }

                return (bool)this._DObj["SyslogInheritSettings"];
            }

            set
            {
                this._DObj["SyslogInheritSettings"] = value;
            }
        }
        public bool W3CInheritSettings 
        {
            get
            {
                bool data = true;

                if (!this._DObj.Vals.ContainsKey("W3CInheritSettings"))
                {
                    this._DObj["W3CInheritSettings"] = data;
                }

                return (bool)this._DObj["W3CInheritSettings"];
            }

            set
            {
                this._DObj["W3CInheritSettings"] = value;
            }
        }
        public bool WindowsInheritSettings 
        {
            get
            {
                bool data = true;

                if (!this._DObj.Vals.ContainsKey("WindowsInheritSettings"))
                {
                    this._DObj["WindowsInheritSettings"] = data;
                }

                return (bool)this._DObj["WindowsInheritSettings"];
            }

            set
            {
                this._DObj["WindowsInheritSettings"] = value;
            }
        }
        /// <summary>
        /// Defaults to false, unlike the WindowsInheritSettings flag above, which defaults to true.
        /// </summary>
        public bool WindowsVistaSubscription 
        {
            get
            {
                bool data = false;

                if (!this._DObj.Vals.ContainsKey("WindowsVistaSubscription"))
                {
                    this._DObj["WindowsVistaSubscription"] = data;
                }

                return (bool)this._DObj["WindowsVistaSubscription"];
            }

            set
            {
                this._DObj["WindowsVistaSubscription"] = value;
            }
        }
        public bool InheritIsServer 
        {
            get
            {
                bool data = true;

                if (!this._DObj.Vals.ContainsKey("InheritIsServer"))
                {
                    this._DObj["InheritIsServer"] = data;
                }

                return (bool)this._DObj["InheritIsServer"];
            }

            set
            {
                this._DObj["InheritIsServer"] = value;
            }
        }
        /// <summary>
        /// Defaults to false while InheritIsServer defaults to true. This getter returns only the
        /// stored IsServer value and does not consult InheritIsServer.
        /// </summary>
        public bool IsServer 
        {
            get
            {
                bool data = false;

                if (!this._DObj.Vals.ContainsKey("IsServer"))
                {
                    this._DObj["IsServer"] = data;
                }

                return (bool)this._DObj["IsServer"];
            }

            set
            {
                this._DObj["IsServer"] = value;
            }
        }
        public bool InheritChecks 
        {
            get
            {
                bool data = true;

                if (!this._DObj.Vals.ContainsKey("InheritChecks"))
                {
                    this._DObj["InheritChecks"] = data;
                }

                return (bool)this._DObj["InheritChecks"];
            }

            set
            {
                this._DObj["InheritChecks"] = value;
            }
        }
        /// <summary>
        /// ChecksEnabled, InheritChecks and the Checks list below are read and written separately;
        /// no getter here derives one from another.
        /// </summary>
        public bool ChecksEnabled 
        {
            get
            {
                bool data = true;

                if (!this._DObj.Vals.ContainsKey("ChecksEnabled"))
                {
                    this._DObj["ChecksEnabled"] = data;
                }

                return (bool)this._DObj["ChecksEnabled"];
            }

            set
            {
                this._DObj["ChecksEnabled"] = value;
            }
        }
        /// <summary>
        /// A string list seeded empty, with the same null and type rules as W3CFolders.
        /// </summary>
        public List<string> Checks 
        {
            get
            {
                List<string> data = new List<string>();

                if (!this._DObj.Vals.ContainsKey("Checks"))
                {
                    this._DObj["Checks"] = data;
                }

                return (List<string>)this._DObj["Checks"];
            }

            set
            {
                this._DObj["Checks"] = value;
            }
        }
        public bool AuditThresholdEnabled 
        {
            get
            {
                bool data = true;

                if (!this._DObj.Vals.ContainsKey("AuditThresholdEnabled"))
                {
                    this._DObj["AuditThresholdEnabled"] = data;
                }

                return (bool)this._DObj["AuditThresholdEnabled"];
            }

            set
            {
                this._DObj["AuditThresholdEnabled"] = value;
            }
        }
        /// <summary>
        /// Seeded with 43200 when absent. The setter accepts any int, including zero or a negative
        /// value.
        /// </summary>
        public int AuditThresholdInterval 
        {
            get
            {
                int data = 43200;

                if (!this._DObj.Vals.ContainsKey("AuditThresholdInterval"))
                {
                    this._DObj["AuditThresholdInterval"] = data;
                }

                return (int)this._DObj["AuditThresholdInterval"];
            }

            set
            {
                this._DObj["AuditThresholdInterval"] = value;
            }
        }
        /// <summary>
        /// Seeded with 0, and like the other int properties it is returned exactly as stored.
        /// </summary>
        public int MachineFunctionalType 
        {
            get
            {
                int data = 0;

                if (!this._DObj.Vals.ContainsKey("MachineFunctionalType"))
                {
                    this._DObj["MachineFunctionalType"] = data;
                }

                return (int)this._DObj["MachineFunctionalType"];
            }

            set
            {
                this._DObj["MachineFunctionalType"] = value;
            }
        }
        /// <summary>
        /// SSHUserName, PrivateKey and KeyPassphrase are stored and returned as plain strings, each
        /// seeded with "" when missing.
        /// </summary>
        public string SSHUserName 
        {
            get
            {
                string data = "";

                if (!this._DObj.Vals.ContainsKey("SSHUserName"))
                {
                    this._DObj["SSHUserName"] = data;
                }

                return (string)this._DObj["SSHUserName"];
            }

            set
            {
                this._DObj["SSHUserName"] = value;
            }
        }
        public string PrivateKey 
        {
            get
            {
                string data = "";

                if (!this._DObj.Vals.ContainsKey("PrivateKey"))
                {
                    this._DObj["PrivateKey"] = data;
                }

                return (string)this._DObj["PrivateKey"];
            }

            set
            {
                this._DObj["PrivateKey"] = value;
            }
        }
        public string KeyPassphrase 
        {
            get
            {
                string data = "";

                if (!this._DObj.Vals.ContainsKey("KeyPassphrase"))
                {
                    this._DObj["KeyPassphrase"] = data;
                }

                return (string)this._DObj["KeyPassphrase"];
            }

            set
            {
                this._DObj["KeyPassphrase"] = value;
            }
        }
        /// <summary>
        /// Defaults to true, as InheritMonitoring below does. The two are separate keys.
        /// </summary>
        public bool EnableMonitoring 
        {
            get
            {
                bool data = true;

                if (!this._DObj.Vals.ContainsKey("EnableMonitoring"))
                {
                    this._DObj["EnableMonitoring"] = data;
                }

                return (bool)this._DObj["EnableMonitoring"];
            }

            set
            {
                this._DObj["EnableMonitoring"] = value;
            }
        }
        public bool InheritMonitoring 
        {
            get
            {
                bool data = true;

                if (!this._DObj.Vals.ContainsKey("InheritMonitoring"))
                {
                    this._DObj["InheritMonitoring"] = data;
                }

                return (bool)this._DObj["InheritMonitoring"];
            }

            set
            {
                this._DObj["InheritMonitoring"] = value;
            }
        }
    }
}
