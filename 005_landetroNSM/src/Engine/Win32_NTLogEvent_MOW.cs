/*
 * Adds to the partial event-log wrapper a lazily created name-to-value dictionary, a read-only
 * accessor for stored object text, and the string constants that serve as keys into that
 * dictionary.
 */
using landetro.NSM.Interfaces;
using System;
using System.Collections.Generic;
using System.Management;

namespace landetro.NSM.Engine
{
    public partial class WMI
    {
        public partial class Win32_NTLogEvent_MOW : IWMI_MOW
        {
            /// <summary>
            /// Creates the backing dictionary on first access, so callers never get null, and later
            /// reads return that same instance.
            /// </summary>
            private Dictionary<string, object> values
            {
                get { if (_values == null) _values = new Dictionary<string, object>(); return _values; }
        }
        public string ManagementObjectInfo
        { 
            get { return _managementObjectInfo; } 
        }

#region Get data

        /// <summary>
        /// Each constant is the exact key text for one property; the dictionary uses the default
        /// comparer, so lookups are ordinal and case-sensitive.
        /// </summary>
        public const string CategoryString_COL = "CategoryString";
        public const string ComputerName_COL = "ComputerName";
        public const string Data_COL = "Data";
        public const string EventCode_COL = "EventCode";
        public const string EventIdentifier_COL = "EventIdentifier";
        public const string EventType_COL = "EventType";
        public const string InsertionStrings_COL = "InsertionStrings";
        public const string Logfile_COL = "Logfile";
        public const string Message_COL = "Message";
        public const string RecordNumber_COL = "RecordNumber";
        public const string SourceName_COL = "SourceName";
        public const string TimeGenerated_COL = "TimeGenerated";
        public const string TimeWritten_COL = "TimeWritten";
        public const string Type_COL = "Type";
        public const string User_COL = "User";

#endregion
    }
    }
}
