/*
 * Maps event log settings onto the configuration tree: O_EventLogs names the ESM Settings.Event
 * Logs node and each C_LogInfo addresses one child entry beneath it. C_LogInfo's typed properties
 * go through _DObj, which looks the node up again on every access; a getter stores a default (0 or
 * "") when its key is missing and then returns the stored value.
 */
using System;
using renrorel.ESMSettings.Data;
using EncryptionModule;
using System.Data.OleDb;
using System.Data.Common;

namespace NSESMSettings.NSEventLogs
{
    public static class O_EventLogs
    {
        private  const string OBJECT_ID = "ESM Settings.Event Logs";
        public static renrorel.ESMSettings.Data.DObj _DObj
        {
            get
            {
                return renrorel.ConfigMgr.LocObj(OBJECT_ID);
            }
        }// Component Object
    }
    public class C_LogInfo
    {
        private string OBJECT_ID;
        private string PARENT_OBJECT_ID = "ESM Settings.Event Logs.";

        public C_LogInfo(string objId)
        {
            // new C_LogInfo("Security") targets ESM Settings.Event Logs.Security; the two-argument
            // constructor swaps in another parent path.
            OBJECT_ID = PARENT_OBJECT_ID + objId;
        }

        public C_LogInfo(string parentName, string objId)
        {
            PARENT_OBJECT_ID = parentName + '.';
            OBJECT_ID = PARENT_OBJECT_ID + objId;
        }

        public renrorel.ESMSettings.Data.DObj _DObj
        {
            get
            {
                return renrorel.ConfigMgr.LocObj(OBJECT_ID);
            }
        }// Component Object



        public int Id
        {
            get
            {
                // An absent Id is written as 0 before being read back, so an entry never set
                // reports 0 and keeps that key afterwards.
                int val_Or_Def_Val = 0;
                if (!_DObj.Vals.ContainsKey("Id"))
                    _DObj["Id"] = val_Or_Def_Val;
                // Unboxing cast: a value stored under Id as anything but an int, a long or a
                // string included, throws InvalidCastException.
                return (int)_DObj["Id"];
            }
            set
            {
                _DObj["Id"] = value;
            }
        }
        public string ModuleStringId
        {
            get
            {
                string val_Or_Def_Val = "";
                if (!_DObj.Vals.ContainsKey("ModuleStringId"))
                    _DObj["ModuleStringId"] = val_Or_Def_Val;
                return (string)_DObj["ModuleStringId"];
            }
            set
            {
                _DObj["ModuleStringId"] = value;
            }
        }
        public string TableName
        {
            get
            {
                string val_Or_Def_Val = "";
                if (!_DObj.Vals.ContainsKey("TableName"))
                    _DObj["TableName"] = val_Or_Def_Val;
                return (string)_DObj["TableName"];
            }
            set
            {
                _DObj["TableName"] = value;
            }
        }
        public int Type
        {
            get
            {
                // Type defaults to 0 the same way, so an unset entry cannot be told apart from one
                // explicitly set to 0.
                int val_Or_Def_Val = 0;
                if (!_DObj.Vals.ContainsKey("Type"))
                    _DObj["Type"] = val_Or_Def_Val;
                return (int)_DObj["Type"];
            }
            set
            {
                _DObj["Type"] = value;
            }
        }
        public string LogName
        {
            get
            {
                string val_Or_Def_Val = "";
                if (!_DObj.Vals.ContainsKey("LogName"))
                    _DObj["LogName"] = val_Or_Def_Val;
                return (string)_DObj["LogName"];
            }
            set
            {
                _DObj["LogName"] = value;
            }
        }
        public int Index
        {
            get
            {
                // Index is only the stored number, 0 when unset; nothing here ties it to the order
                // of entries.
                int val_Or_Def_Val = 0;
                if (!_DObj.Vals.ContainsKey("Index"))
                    _DObj["Index"] = val_Or_Def_Val;
                return (int)_DObj["Index"];
            }
            set
            {
                _DObj["Index"] = value;
            }
        }
    }
}
