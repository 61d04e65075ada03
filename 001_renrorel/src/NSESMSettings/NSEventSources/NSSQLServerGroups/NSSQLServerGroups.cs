/*
 * Maps settings for SQL server entries and their databases onto named configuration objects held
 * by ConfigMgr. Each instance keeps only a dotted object ID, and every property read or write
 * looks the object up again through ConfigMgr.LocObj and touches one named value in it. Getters
 * have a side effect: when a value is missing they first store a default (true, an empty string,
 * an empty list, or 1521 for Port) and then return the stored value cast to the property type.
 */
using System;
using System.Collections.Generic;
using renrorel.ESMSettings.Data;
using renrorel;

namespace NSESMSettings.NSEventSources.NSSQLServerGroups
{
    /// <summary>
    /// Holds no setting values itself; OBJECT_ID is its only state, so two instances built with the
    /// same ID read and write the same configuration object.
    /// </summary>
    public class C_SQLServerInfo
    {
        /*
		 *  Fields
		 */
        private string OBJECT_ID;

        /// <summary>
        /// Ends with a dot so the child ID can be appended directly.
        /// </summary>
        private string PARENT_OBJECT_ID = "ESM Settings.Event Sources.SQL Server Groups.";

        /// <summary>
        /// Resolved on every access rather than cached, so one getter calls LocObj up to three
        /// times.
        /// </summary>
        public DObj _DObj { get { return ConfigMgr.LocObj(OBJECT_ID); } }

        public C_SQLServerInfo(string objId)
        {
            // For objId "Srv1" this gives "ESM Settings.Event Sources.SQL Server Groups.Srv1". A
            // null objId concatenates as empty, which leaves just the parent path.
            OBJECT_ID = PARENT_OBJECT_ID + objId;
        }

        public C_SQLServerInfo(string parentName, string objId)
        {
            // Replaces the field default and adds the separator itself: parentName "A.B" with
            // objId "C" gives "A.B.C", so a parentName already ending in a dot yields two dots.
            PARENT_OBJECT_ID = parentName + '.';
            OBJECT_ID = PARENT_OBJECT_ID + objId;
        }

        public string Name
        {
            // Every property below follows this pattern. A missing key is written with the default
            // before the read, so the first get saves the default. A stored value of another type
            // makes the cast throw InvalidCastException.
            get { string val = ""; if (!_DObj.Vals.ContainsKey("Name")) { _DObj["Name"] = val; } return (string)_DObj["Name"]; }
            set { _DObj["Name"] = value; }
        }

        public bool ProcessSecurityEventsOnly
        {
            get { bool val = true; if (!_DObj.Vals.ContainsKey("ProcessSecurityEventsOnly")) { _DObj["ProcessSecurityEventsOnly"] = val; } return (bool)_DObj["ProcessSecurityEventsOnly"]; }
            set { _DObj["ProcessSecurityEventsOnly"] = value; }
        }

        public bool ProcessAllEvents
        {
            get { bool val = true; if (!_DObj.Vals.ContainsKey("ProcessAllEvents")) { _DObj["ProcessAllEvents"] = val; } return (bool)_DObj["ProcessAllEvents"]; }
            set { _DObj["ProcessAllEvents"] = value; }
        }

        public bool ProcessSelectedDatabasesEventsOnly
        {
            get { bool val = true; if (!_DObj.Vals.ContainsKey("ProcessSelectedDatabasesEventsOnly")) { _DObj["ProcessSelectedDatabasesEventsOnly"] = val; } return (bool)_DObj["ProcessSelectedDatabasesEventsOnly"]; }
            set { _DObj["ProcessSelectedDatabasesEventsOnly"] = value; }
        }

        public bool Enabled
        {
            get { bool val = true; if (!_DObj.Vals.ContainsKey("Enabled")) { _DObj["Enabled"] = val; } return (bool)_DObj["Enabled"]; }
            set { _DObj["Enabled"] = value; }
        }

        public bool InheritCredentials
        {
            get { bool val = true; if (!_DObj.Vals.ContainsKey("InheritCredentials")) { _DObj["InheritCredentials"] = val; } return (bool)_DObj["InheritCredentials"]; }
            set { _DObj["InheritCredentials"] = value; }
        }

        public string InternalUsername
        {
            // The property name differs from the stored key: the value lives under "Username", and
            // the password below lives under "Password".
            get { string val = ""; if (!_DObj.Vals.ContainsKey("Username")) { _DObj["Username"] = val; } return (string)_DObj["Username"]; }
            set { _DObj["Username"] = value; }
        }

        public string InternalPassword
        {
            get { string val = ""; if (!_DObj.Vals.ContainsKey("Password")) { _DObj["Password"] = val; } return (string)_DObj["Password"]; }
            set { _DObj["Password"] = value; }
        }

        public bool InheritProcessing
        {
            get { bool val = true; if (!_DObj.Vals.ContainsKey("InheritProcessing")) { _DObj["InheritProcessing"] = val; } return (bool)_DObj["InheritProcessing"]; }
            set { _DObj["InheritProcessing"] = value; }
        }

        public bool InheritSettings
        {
            get { bool val = true; if (!_DObj.Vals.ContainsKey("InheritSettings")) { _DObj["InheritSettings"] = val; } return (bool)_DObj["InheritSettings"]; }
            set { _DObj["InheritSettings"] = value; }
        }

        public bool ArchiveAll
        {
            get { bool val = true; if (!_DObj.Vals.ContainsKey("ArchiveAll")) { _DObj["ArchiveAll"] = val; } return (bool)_DObj["ArchiveAll"]; }
            set { _DObj["ArchiveAll"] = value; }
        }

        public bool SQLServerAuth
        {
            get { bool val = true; if (!_DObj.Vals.ContainsKey("SQLServerAuth")) { _DObj["SQLServerAuth"] = val; } return (bool)_DObj["SQLServerAuth"]; }
            set { _DObj["SQLServerAuth"] = value; }
        }

        public List<Guid> ProfileIds
        {
            get { List<Guid> val = new List<Guid>(); if (!_DObj.Vals.ContainsKey("ProfileIds")) { _DObj["ProfileIds"] = val; } return (List<Guid>)_DObj["ProfileIds"]; }
            set { _DObj["ProfileIds"] = value; }
        }

        public int Port
        {
            // Unlike the other settings, a missing port is filled in with 1521.
            get { int val = 1521; if (!_DObj.Vals.ContainsKey("Port")) { _DObj["Port"] = val; } return (int)_DObj["Port"]; }
            set { _DObj["Port"] = value; }
        }

        public string OracleSIDorServiceName
        {
            get { string val = ""; if (!_DObj.Vals.ContainsKey("OracleSIDorServiceName")) { _DObj["OracleSIDorServiceName"] = val; } return (string)_DObj["OracleSIDorServiceName"]; }
            set { _DObj["OracleSIDorServiceName"] = value; }
        }

        public bool IsSID
        {
            get { bool val = true; if (!_DObj.Vals.ContainsKey("IsSID")) { _DObj["IsSID"] = val; } return (bool)_DObj["IsSID"]; }
            set { _DObj["IsSID"] = value; }
        }



    }


    /// <summary>
    /// Uses the same default parent path as C_SQLServerInfo, so an objId equal to a server entry's
    /// addresses that same configuration object.
    /// </summary>
    public class C_SQLDatabaseInfo
    {
        /*
		 *  Fields
		 */
        private string OBJECT_ID;

        private string PARENT_OBJECT_ID = "ESM Settings.Event Sources.SQL Server Groups.";

        public DObj _DObj { get { return ConfigMgr.LocObj(OBJECT_ID); } }

        public C_SQLDatabaseInfo(string objId)
        {
            OBJECT_ID = PARENT_OBJECT_ID + objId;
        }

        public C_SQLDatabaseInfo(string parentName, string objId)
        {
            PARENT_OBJECT_ID = parentName + '.';
            OBJECT_ID = PARENT_OBJECT_ID + objId;
        }

        public string Name
        {
            get { string val = ""; if (!_DObj.Vals.ContainsKey("Name")) { _DObj["Name"] = val; } return (string)_DObj["Name"]; }
            set { _DObj["Name"] = value; }
        }

        public bool ScanEnabled
        {
            // A missing ScanEnabled is saved and read as true until it is set to false.
            get { bool val = true; if (!_DObj.Vals.ContainsKey("ScanEnabled")) { _DObj["ScanEnabled"] = val; } return (bool)_DObj["ScanEnabled"]; }
            set { _DObj["ScanEnabled"] = value; }
        }

    }
}
