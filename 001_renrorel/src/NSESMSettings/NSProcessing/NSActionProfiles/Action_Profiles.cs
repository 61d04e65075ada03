/*
 * Exposes action profile settings through configuration objects that ConfigMgr looks up by dotted
 * ID. O_ActionProfiles resolves the fixed Action Profiles container, while each C_ActionProfile
 * addresses one child under it and looks that child up again through LocObj on every property get
 * or set. Getters store a default whenever a key is absent before returning the value, so merely
 * reading a profile adds its missing keys to it.
 */
using System;
using System.Collections.Generic;
using renrorel;

namespace NSESMSettings.NSProcessing.NSActionProfiles
{
    /// <summary>
    /// Static accessor with no state; every read of _DObj repeats the LocObj lookup for the
    /// container ID.
    /// </summary>
    public static class O_ActionProfiles
    {
        private const string OBJECT_ID = "ESM Settings.Processing.Action Profiles";
        public static renrorel.ESMSettings.Data.DObj _DObj { get { return ConfigMgr.LocObj(OBJECT_ID); } }
    }


    public class C_ActionProfile
    {
        /*
		 *  Fields
		 */
        private string OBJECT_ID;

        /// <summary>
        /// This is the container ID plus a trailing dot, so one-argument instances address children
        /// of that container: objId "P1" gives "ESM Settings.Processing.Action Profiles.P1".
        /// </summary>
        private string PARENT_OBJECT_ID = "ESM Settings.Processing.Action Profiles.";

        public renrorel.ESMSettings.Data.DObj _DObj { get { return ConfigMgr.LocObj(OBJECT_ID); } }

        public C_ActionProfile(string objId)
        {
            OBJECT_ID = PARENT_OBJECT_ID + objId;
        }

        public C_ActionProfile(string parentName, string objId)
        {
            // Overrides the default parent and supplies the dot here: parentName "X" with objId
            // "Y" gives "X.Y".
            PARENT_OBJECT_ID = parentName + '.';
            OBJECT_ID = PARENT_OBJECT_ID + objId;
        }

        public string Name
        {
            // A missing value is written before it is read, so the first get saves the default and
            // later gets return whatever was set. A stored value of another type makes the cast
            // throw.
            get { string val = ""; if (!_DObj.Vals.ContainsKey("Name")) { _DObj["Name"] = val; } return (string)_DObj["Name"]; }
            set { _DObj["Name"] = value; }
        }

        public bool Archive
        {
            get { bool val = true; if (!_DObj.Vals.ContainsKey("Archive")) { _DObj["Archive"] = val; } return (bool)_DObj["Archive"]; }
            set { _DObj["Archive"] = value; }
        }

        public bool RunFile
        {
            get { bool val = true; if (!_DObj.Vals.ContainsKey("RunFile")) { _DObj["RunFile"] = val; } return (bool)_DObj["RunFile"]; }
            set { _DObj["RunFile"] = value; }
        }

        public string RunFilePath
        {
            get { string val = ""; if (!_DObj.Vals.ContainsKey("RunFilePath")) { _DObj["RunFilePath"] = val; } return (string)_DObj["RunFilePath"]; }
            set { _DObj["RunFilePath"] = value; }
        }

        public bool SendEmailNotification
        {
            get { bool val = true; if (!_DObj.Vals.ContainsKey("SendEmailNotification")) { _DObj["SendEmailNotification"] = val; } return (bool)_DObj["SendEmailNotification"]; }
            set { _DObj["SendEmailNotification"] = value; }
        }

        public bool SendNetMessage
        {
            get { bool val = true; if (!_DObj.Vals.ContainsKey("SendNetMessage")) { _DObj["SendNetMessage"] = val; } return (bool)_DObj["SendNetMessage"]; }
            set { _DObj["SendNetMessage"] = value; }
        }

        public bool SendSMSNotification
        {
            get { bool val = true; if (!_DObj.Vals.ContainsKey("SendSMSNotification")) { _DObj["SendSMSNotification"] = val; } return (bool)_DObj["SendSMSNotification"]; }
            set { _DObj["SendSMSNotification"] = value; }
        }

        public bool IsDefaultProfile
        {
            // A profile missing this flag reads as a default profile, and that value is saved.
            get { bool val = true; if (!_DObj.Vals.ContainsKey("IsDefaultProfile")) { _DObj["IsDefaultProfile"] = val; } return (bool)_DObj["IsDefaultProfile"]; }
            set { _DObj["IsDefaultProfile"] = value; }
        }

        public List<Guid> EmailNotificationGroups
        {
            get { List<Guid> val = new List<Guid>(); if (!_DObj.Vals.ContainsKey("EmailNotificationGroups")) { _DObj["EmailNotificationGroups"] = val; } return (List<Guid>)_DObj["EmailNotificationGroups"]; }
            set { _DObj["EmailNotificationGroups"] = value; }
        }

        public List<Guid> EmailNotificationUsers
        {
            get { List<Guid> val = new List<Guid>(); if (!_DObj.Vals.ContainsKey("EmailNotificationUsers")) { _DObj["EmailNotificationUsers"] = val; } return (List<Guid>)_DObj["EmailNotificationUsers"]; }
            set { _DObj["EmailNotificationUsers"] = value; }
        }

        public List<Guid> SMSNotificationUsers
        {
            // The SMS and net lists from here on are stored under "SmsMessage…" and "NetMessage…"
            // keys that differ from their property names.
            get { List<Guid> val = new List<Guid>(); if (!_DObj.Vals.ContainsKey("SmsMessageUsers")) { _DObj["SmsMessageUsers"] = val; } return (List<Guid>)_DObj["SmsMessageUsers"]; }
            set { _DObj["SmsMessageUsers"] = value; }
        }

        public List<Guid> SMSNotificationGroups
        {
            get { List<Guid> val = new List<Guid>(); if (!_DObj.Vals.ContainsKey("SmsMessageGroups")) { _DObj["SmsMessageGroups"] = val; } return (List<Guid>)_DObj["SmsMessageGroups"]; }
            set { _DObj["SmsMessageGroups"] = value; }
        }

        public List<Guid> NetNotificationGroups
        {
            get { List<Guid> val = new List<Guid>(); if (!_DObj.Vals.ContainsKey("NetMessageGroups")) { _DObj["NetMessageGroups"] = val; } return (List<Guid>)_DObj["NetMessageGroups"]; }
            set { _DObj["NetMessageGroups"] = value; }
        }

        public List<Guid> NetNotificationUsers
        {
            get { List<Guid> val = new List<Guid>(); if (!_DObj.Vals.ContainsKey("NetMessageUsers")) { _DObj["NetMessageUsers"] = val; } return (List<Guid>)_DObj["NetMessageUsers"]; }
            set { _DObj["NetMessageUsers"] = value; }
        }

        public bool SendSNMPTrapsAlert
        {
            // The only flag in this class whose missing value defaults to false.
            get { bool val = false; if (!_DObj.Vals.ContainsKey("SendSNMPTrapsAlert")) { _DObj["SendSNMPTrapsAlert"] = val; } return (bool)_DObj["SendSNMPTrapsAlert"]; }
            set { _DObj["SendSNMPTrapsAlert"] = value; }
        }
    }
}
