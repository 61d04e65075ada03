/*
 * Exposes the stored settings of one database entry under ESM Settings.Databases as typed
 * properties. The constructor fixes the dotted id, and every property read or write resolves the
 * node again through ConfigMgr.LocObj via _DObj. Getters first write a default into the node when
 * their key is absent, so merely reading a property can add keys to the stored settings; setters
 * overwrite without checks.
 */
using System;
using renrorel.ESMSettings.Data;
using EncryptionModule;
using System.IO;
using System.Data.OleDb;
using System.Data.Common;

namespace NSESMSettings.NSDatabases
{
    public class C_Database
    {
        private string OBJECT_ID;
        private string PARENT_OBJECT_ID = "ESM Settings.Databases.";

        public C_Database(string objId)
        {
            // With the default parent, new C_Database("Main") reads and writes the node ESM
            // Settings.Databases.Main.
            OBJECT_ID = PARENT_OBJECT_ID + objId;
        }

        public C_Database(string parentName, string objId)
        {
            // Any parent path may be given and a dot is appended, so parentName "X" with objId
            // "Main" gives "X.Main".
            PARENT_OBJECT_ID = parentName + '.';
            OBJECT_ID = PARENT_OBJECT_ID + objId;
        }

        public renrorel.ESMSettings.Data.DObj _DObj
        {
            get
            {
                // The node is resolved anew on every access, so one property get calls LocObj two
                // or three times (key check, optional default write, read); hold it in a local
                // when doing many reads.
                return renrorel.ConfigMgr.LocObj(OBJECT_ID);
            }
        }// Component Object



        public string Server
        {
            get
            {
                // A missing key gets "" stored first, so the read below always finds an entry and
                // later reads skip this branch.
                string val_Or_Def_Val = "";
                if (!_DObj.Vals.ContainsKey("Server"))
                    _DObj["Server"] = val_Or_Def_Val;
                return (string)_DObj["Server"];
            }
            set
            {
                _DObj["Server"] = value;
            }
        }
        public string Path
        {
            get
            {
                string val_Or_Def_Val = "";
                if (!_DObj.Vals.ContainsKey("Path"))
                    _DObj["Path"] = val_Or_Def_Val;
                return (string)_DObj["Path"];
            }
            set
            {
                _DObj["Path"] = value;
            }
        }
        public string Database
        {
            get
            {
                string val_Or_Def_Val = "";
                if (!_DObj.Vals.ContainsKey("Database"))
                    _DObj["Database"] = val_Or_Def_Val;
                return (string)_DObj["Database"];
            }
            set
            {
                _DObj["Database"] = value;
            }
        }
        public string Username
        {
            get
            {
                string val_Or_Def_Val = "";
                if (!_DObj.Vals.ContainsKey("Username"))
                    _DObj["Username"] = val_Or_Def_Val;
                return (string)_DObj["Username"];
            }
            set
            {
                _DObj["Username"] = value;
            }
        }
        public string Password
        {
            get
            {
                string val_Or_Def_Val = "";
                if (!_DObj.Vals.ContainsKey("Password"))
                    _DObj["Password"] = val_Or_Def_Val;
                // The value is stored and returned exactly as given to the setter; this class
                // applies no encryption to it.
                return (string)_DObj["Password"];
            }
            set
            {
                _DObj["Password"] = value;
            }
        }
        public string EncryptionPassword
        {
            get
            {
                string val_Or_Def_Val = "";
                if (!_DObj.Vals.ContainsKey("EncryptionPassword"))
                    _DObj["EncryptionPassword"] = val_Or_Def_Val;
                return (string)_DObj["EncryptionPassword"];
            }
            set
            {
                _DObj["EncryptionPassword"] = value;
            }
        }
        public bool EncryptDb
        {
            get
            {
                // Flags default to false when absent. The cast below unboxes, so a value stored
                // under this key as any type other than bool throws InvalidCastException.
                bool val_Or_Def_Val = false;
                if (!_DObj.Vals.ContainsKey("EncryptDb"))
                    _DObj["EncryptDb"] = val_Or_Def_Val;
                return (bool)_DObj["EncryptDb"];
            }
            set
            {
                _DObj["EncryptDb"] = value;
            }
        }
        public bool UseWinAuth
        {
            get
            {
                bool val_Or_Def_Val = false;
                if (!_DObj.Vals.ContainsKey("UseWinAuth"))
                    _DObj["UseWinAuth"] = val_Or_Def_Val;
                return (bool)_DObj["UseWinAuth"];
            }
            set
            {
                _DObj["UseWinAuth"] = value;
            }
        }
        public bool IsUnicode
        {
            get
            {
                bool val_Or_Def_Val = false;
                if (!_DObj.Vals.ContainsKey("IsUnicode"))
                    _DObj["IsUnicode"] = val_Or_Def_Val;
                return (bool)_DObj["IsUnicode"];
            }
            set
            {
                _DObj["IsUnicode"] = value;
            }
        }
    }
}
