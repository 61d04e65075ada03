/*
 * Exposes email-server settings kept in the configuration tree that ConfigMgr.LocObj resolves from
 * dotted path strings. O_Servers returns the container object for all servers. Each C_Server
 * instance is bound to one child path, fixed at construction, and offers typed properties over
 * that child's values. Neither class keeps the fetched DObj, so every property access calls LocObj
 * again with the stored path. Each getter first assigns its default through the indexer when the
 * key is absent from Vals, which means reading a property can add a key to the configuration
 * object.
 */
using System;

namespace NSGeneralSettings.NSAlertingOptions.NSEmail.NSServers
{
    public static class O_Servers
    {
        public static global::renrorel.ESMSettings.Data.DObj _DObj
        {
            get { return global::renrorel.ConfigMgr.LocObj(OBJECT_ID); }
        }

        const string OBJECT_ID = "General Settings.Alerting Options.Email.Servers";    }
    
    public class C_Server
    {
        /// <summary>
        /// Uses the default parent path from the field initializer, which runs before this body, so
        /// objId "S1" gives "General Settings.Alerting Options.Email.Servers.S1".
        /// </summary>
        public C_Server(string objId)
        {
            OBJECT_ID = PARENT_OBJECT_ID + objId;
        }

        /// <summary>
        /// Replaces the default parent with parentName plus a dot, so parentName "A.B" with objId
        /// "C" gives the path "A.B.C".
        /// </summary>
        public C_Server(string parentName,string objId)
        {
            PARENT_OBJECT_ID = parentName + '.';

            OBJECT_ID = PARENT_OBJECT_ID + objId;
        }
        /// <summary>
        /// Full dotted path handed to LocObj; only the constructors set it.
        /// </summary>
        private string OBJECT_ID;
        /// <summary>
        /// Ends with a dot so the constructors can append objId directly.
        /// </summary>
        private string PARENT_OBJECT_ID = "General Settings.Alerting Options.Email.Servers.";
        public global::renrorel.ESMSettings.Data.DObj _DObj
        {
            get { return global::renrorel.ConfigMgr.LocObj(OBJECT_ID); }
        }
        public  System.String  Name
        {
            get
            {
                System.String dfltVal = (String)"";
                if (!(_DObj.Vals.ContainsKey("Name")))
                {
                    // When the key is missing, the empty-string default is assigned first, so the
                    // read below and later reads use it.
                    _DObj["Name"] = (global::renrorel.ESMSettings.Data.DVal)dfltVal;
                }
                return (System.String)_DObj["Name"];
            }
            set { _DObj["Name"] = (global::renrorel.ESMSettings.Data.DVal)value; }
        }

        public  System.Int32  Port
        {
            get
            {
                // Default assigned and returned when the server object has no Port key yet; the
                // setter accepts any Int32 with no range check.
                System.Int32 dfltVal = (Int32)25;
                if (!(_DObj.Vals.ContainsKey("Port")))
                {
                    _DObj["Port"] = (global::renrorel.ESMSettings.Data.DVal)dfltVal;
                }
                return (System.Int32)_DObj["Port"];
            }
            set { _DObj["Port"] = (global::renrorel.ESMSettings.Data.DVal)value; }
        }

        public  System.Boolean  LogonRequired
        {
            get
            {
                System.Boolean dfltVal = (Boolean)false;
                if (!(_DObj.Vals.ContainsKey("LogonRequired")))
                {
                    _DObj["LogonRequired"] = (global::renrorel.ESMSettings.Data.DVal)dfltVal;
                }
                return (System.Boolean)_DObj["LogonRequired"];
            }
            set { _DObj["LogonRequired"] = (global::renrorel.ESMSettings.Data.DVal)value; }
        }

        public  System.String  Username
        {
            get
            {
                System.String dfltVal = (String)"";
                if (!(_DObj.Vals.ContainsKey("Username")))
                {
                    _DObj["Username"] = (global::renrorel.ESMSettings.Data.DVal)dfltVal;
                }
                return (System.String)_DObj["Username"];
            }
            set { _DObj["Username"] = (global::renrorel.ESMSettings.Data.DVal)value; }
        }

        public  System.String  Password
        {
            get
            {
                System.String dfltVal = (String)"";
                if (!(_DObj.Vals.ContainsKey("Password")))
                {
                    _DObj["Password"] = (global::renrorel.ESMSettings.Data.DVal)dfltVal;
                }
                return (System.String)_DObj["Password"];
            }
            set { _DObj["Password"] = (global::renrorel.ESMSettings.Data.DVal)value; }
        }

        public  System.String  SenderEmail
        {
            get
            {
                System.String dfltVal = (String)"";
                if (!(_DObj.Vals.ContainsKey("SenderEmail")))
                {
                    _DObj["SenderEmail"] = (global::renrorel.ESMSettings.Data.DVal)dfltVal;
                }
                return (System.String)_DObj["SenderEmail"];
            }
            set { _DObj["SenderEmail"] = (global::renrorel.ESMSettings.Data.DVal)value; }
        }

        public  System.String  SenderDisplayName
        {
            get
            {
                System.String dfltVal = (String)"";
                if (!(_DObj.Vals.ContainsKey("SenderDisplayName")))
                {
                    _DObj["SenderDisplayName"] = (global::renrorel.ESMSettings.Data.DVal)dfltVal;
                }
                return (System.String)_DObj["SenderDisplayName"];
            }
            set { _DObj["SenderDisplayName"] = (global::renrorel.ESMSettings.Data.DVal)value; }
        }

    };
}
