/*
 * Wraps the single Message string of the "SnmpAlerts.Syslog" object; reading an absent key first
 * stores an empty string.
 */
using System;

namespace NSGeneralSettings.NSAlertingOptions.NSSnmpAlerts.NSSyslog
{
    public static class O_Syslog
    {
        const string OBJECT_ID = "General Settings.Alerting Options.SnmpAlerts.Syslog";
        /// <summary>
        /// Same get/set path as the other alert wrappers, with the object resolved again on each
        /// call.
        /// </summary>
        public static  System.String  Message
        {
            get
            {
                System.String dfltVal = (String)"";
                if (!(_DObj.Vals.ContainsKey("Message")))
                {
                    _DObj["Message"] = (global::renrorel.ESMSettings.Data.DVal)dfltVal;
                }
                return (System.String)_DObj["Message"];
            }
            set { _DObj["Message"] = (global::renrorel.ESMSettings.Data.DVal)value; }
        }

        public static global::renrorel.ESMSettings.Data.DObj _DObj
        {
            get { return global::renrorel.ConfigMgr.LocObj(OBJECT_ID); }
        }

    };
}
