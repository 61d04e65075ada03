/*
 * Top-level alerting switches stored in the "General Settings.Alerting Options" object: Unicode
 * email, alert on error and alert on rollover. As with the other wrappers, _DObj looks the object
 * up again on every access. Each getter writes its default when the key is absent, then casts the
 * stored value to Boolean.
 */
using System;

namespace NSGeneralSettings.NSAlertingOptions
{
    public static class O_AlertingOptions
    {
        public static global::renrorel.ESMSettings.Data.DObj _DObj
        {
            get { return global::renrorel.ConfigMgr.LocObj(OBJECT_ID); }
        }

        /// <summary>
        /// Prefix of the Email and SnmpAlerts object paths.
        /// </summary>
        const string OBJECT_ID = "General Settings.Alerting Options";
        public static  System.Boolean  SendUnicodeEmail
        {
            get
            {
                System.Boolean dfltVal = (Boolean)false;
                if (!(_DObj.Vals.ContainsKey("SendUnicodeEmail")))
                {
                    _DObj["SendUnicodeEmail"] = (global::renrorel.ESMSettings.Data.DVal)dfltVal;
                }
                return (System.Boolean)_DObj["SendUnicodeEmail"];
            }
            set { _DObj["SendUnicodeEmail"] = (global::renrorel.ESMSettings.Data.DVal)value; }
        }

        public static  System.Boolean  SendAlertOnError
        {
            get
            {
                // The only default here that is true, so an object that never had this key reads
                // as true and gets true stored.
                System.Boolean dfltVal = (Boolean)true;
                if (!(_DObj.Vals.ContainsKey("SendAlertOnError")))
                {
                    _DObj["SendAlertOnError"] = (global::renrorel.ESMSettings.Data.DVal)dfltVal;
                }
                return (System.Boolean)_DObj["SendAlertOnError"];
            }
            set { _DObj["SendAlertOnError"] = (global::renrorel.ESMSettings.Data.DVal)value; }
        }

        public static  System.Boolean  SendAlertOnRollover
        {
            get
            {
                // Default false, written back on the first read of an absent key.
                System.Boolean dfltVal = (Boolean)false;
                if (!(_DObj.Vals.ContainsKey("SendAlertOnRollover")))
                {
                    _DObj["SendAlertOnRollover"] = (global::renrorel.ESMSettings.Data.DVal)dfltVal;
                }
                return (System.Boolean)_DObj["SendAlertOnRollover"];
            }
            set { _DObj["SendAlertOnRollover"] = (global::renrorel.ESMSettings.Data.DVal)value; }
        }

    };
}
