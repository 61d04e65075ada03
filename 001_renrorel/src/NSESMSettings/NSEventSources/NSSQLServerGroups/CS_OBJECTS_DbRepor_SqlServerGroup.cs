/*
 * Gives typed access to SQL Server group settings in the configuration store. O_SQLServerGroups
 * resolves the object at the group container path. Each C_SQLServerGroupInfo resolves one entry,
 * by default at that same path plus a dot and the entry id. Entry getters write their default into
 * the stored object when the key is absent, then read the stored value back and cast it, so
 * reading changes the store. Setters write straight through.
 */
using System;
using System.Collections.Generic;

namespace NSESMSettings.NSEventSources.NSSQLServerGroups
{
    /// <summary>
    /// Holds no state beyond the constant path, and each _DObj read calls LocObj again.
    /// </summary>
    public static class O_SQLServerGroups
    {
        /// <summary>
        /// Has no trailing dot, unlike the entry prefix below, which is this same path with a dot
        /// added.
        /// </summary>
        private const string OBJECT_ID = "ESM Settings.Event Sources.SQL Server Groups";

        public static renrorel.ESMSettings.Data.DObj _DObj
        {
            get
            {
                return renrorel.ConfigMgr.LocObj(OBJECT_ID);
            }
        }
    }

    /// <summary>
    /// Holds only the path string. Every value is read from or written to the stored object on each
    /// access, and nothing is cached.
    /// </summary>
    public class C_SQLServerGroupInfo
    {
        private string OBJECT_ID;
        private string PARENT_OBJECT_ID = "ESM Settings.Event Sources.SQL Server Groups.";

        /// <summary>
        /// objId "Main" gives "ESM Settings.Event Sources.SQL Server Groups.Main".
        /// </summary>
        public C_SQLServerGroupInfo(string objId)
        {
            this.OBJECT_ID = PARENT_OBJECT_ID + objId;
        }

        /// <summary>
        /// Appends one dot to parentName, so pass it without one: parentName "X.Y" with objId "Z"
        /// gives "X.Y.Z".
        /// </summary>
        public C_SQLServerGroupInfo(string parentName, string objId)
        {
            // This must come before the next line, which builds OBJECT_ID from the new prefix.
            this.PARENT_OBJECT_ID = parentName + '.';
            this.OBJECT_ID = PARENT_OBJECT_ID + objId;
        }

        public renrorel.ESMSettings.Data.DObj _DObj
        {
            get
            {
                return renrorel.ConfigMgr.LocObj(OBJECT_ID);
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
        /// <summary>
        /// Defaults to true. As with every property here, a stored value of the wrong type makes
        /// the unboxing cast throw.
        /// </summary>
        public bool Enabled 
        {
            get
            {
                bool data = true;

                if (!this._DObj.Vals.ContainsKey("Enabled"))
                {
                    this._DObj["Enabled"] = data;
                }

                return (bool)this._DObj["Enabled"];
            }

            set
            {
                this._DObj["Enabled"] = value;
            }
        }
        /// <summary>
        /// A free string seeded with "". This class neither parses nor validates it.
        /// </summary>
        public string NormalOperationTime 
        {
            get
            {
                string data = "";

                if (!this._DObj.Vals.ContainsKey("NormalOperationTime"))
                {
                    this._DObj["NormalOperationTime"] = data;
                }

                return (string)this._DObj["NormalOperationTime"];
            }

            set
            {
                this._DObj["NormalOperationTime"] = value;
            }
        }
        public bool SQLServerAuth 
        {
            get
            {
                bool data = true;

                if (!this._DObj.Vals.ContainsKey("SQLServerAuth"))
                {
                    this._DObj["SQLServerAuth"] = data;
                }

                return (bool)this._DObj["SQLServerAuth"];
            }

            set
            {
                this._DObj["SQLServerAuth"] = value;
            }
        }
        public int SqlServerType 
        {
            get
            {
                int data = 0;

                if (!this._DObj.Vals.ContainsKey("SqlServerType"))
                {
                    this._DObj["SqlServerType"] = data;
                }

                return (int)this._DObj["SqlServerType"];
            }

            set
            {
                this._DObj["SqlServerType"] = value;
            }
        }
        /// <summary>
        /// Seeded with 15 when absent. The setter accepts any int, including zero or a negative
        /// value.
        /// </summary>
        public int ScanIntervalInMinutes 
        {
            get
            {
                int data = 15;

                if (!this._DObj.Vals.ContainsKey("ScanIntervalInMinutes"))
                {
                    this._DObj["ScanIntervalInMinutes"] = data;
                }

                return (int)this._DObj["ScanIntervalInMinutes"];
            }

            set
            {
                this._DObj["ScanIntervalInMinutes"] = value;
            }
        }
        /// <summary>
        /// Seeded with 720 when absent, with the same lack of range checks as
        /// ScanIntervalInMinutes.
        /// </summary>
        public int MaintenanceIntervalInMinutes 
        {
            get
            {
                int data = 720;

                if (!this._DObj.Vals.ContainsKey("MaintenanceIntervalInMinutes"))
                {
                    this._DObj["MaintenanceIntervalInMinutes"] = data;
                }

                return (int)this._DObj["MaintenanceIntervalInMinutes"];
            }

            set
            {
                this._DObj["MaintenanceIntervalInMinutes"] = value;
            }
        }
        /// <summary>
        /// Seeded with -1, the only negative default in this class.
        /// </summary>
        public int DeleteEventsOlderThanDays 
        {
            get
            {
                int data = (int)(-1);

                if (!this._DObj.Vals.ContainsKey("DeleteEventsOlderThanDays"))
                {
                    this._DObj["DeleteEventsOlderThanDays"] = data;
                }

                return (int)this._DObj["DeleteEventsOlderThanDays"];
            }

            set
            {
                this._DObj["DeleteEventsOlderThanDays"] = value;
            }
        }
        /// <summary>
        /// Stored under the key "Username", not the property name, so code that reads the DObj
        /// directly must use that key.
        /// </summary>
        public string InternalUsername 
        {
            get
            {
                string data = "";

                if (!this._DObj.Vals.ContainsKey("Username"))
                {
                    this._DObj["Username"] = data;
                }

                return (string)this._DObj["Username"];
            }

            set
            {
                this._DObj["Username"] = value;
            }
        }
        /// <summary>
        /// Stored under the key "Password", matching the "Username" key used for InternalUsername.
        /// </summary>
        public string InternalPassword 
        {
            get
            {
                string data = "";

                if (!this._DObj.Vals.ContainsKey("Password"))
                {
                    this._DObj["Password"] = data;
                }

                return (string)this._DObj["Password"];
            }

            set
            {
                this._DObj["Password"] = value;
            }
        }
        public bool ArchiveAll 
        {
            get
            {
                bool data = true;

                if (!this._DObj.Vals.ContainsKey("ArchiveAll"))
                {
                    this._DObj["ArchiveAll"] = data;
                }

                return (bool)this._DObj["ArchiveAll"];
            }

            set
            {
                this._DObj["ArchiveAll"] = value;
            }
        }
        /// <summary>
        /// A Guid list seeded empty on first read. Assigning null stores null, and later reads
        /// return null because the key then exists.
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
        /// <summary>
        /// ProcessSecurityEventsOnly and ProcessAllEvents both default to true and are stored under
        /// separate keys; this class does not derive one from the other.
        /// </summary>
        public bool ProcessSecurityEventsOnly 
        {
            get
            {
                bool data = true;

                if (!this._DObj.Vals.ContainsKey("ProcessSecurityEventsOnly"))
                {
                    this._DObj["ProcessSecurityEventsOnly"] = data;
                }

                return (bool)this._DObj["ProcessSecurityEventsOnly"];
            }

            set
            {
                this._DObj["ProcessSecurityEventsOnly"] = value;
            }
        }
        public bool ProcessAllEvents 
        {
            get
            {
                bool data = true;

                if (!this._DObj.Vals.ContainsKey("ProcessAllEvents"))
                {
                    this._DObj["ProcessAllEvents"] = data;
                }

                return (bool)this._DObj["ProcessAllEvents"];
            }

            set
            {
                this._DObj["ProcessAllEvents"] = value;
            }
        }
    }
}
