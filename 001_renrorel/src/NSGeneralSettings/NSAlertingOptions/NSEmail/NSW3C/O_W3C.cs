/*
 * Follows the same pattern for the "Email.W3C" path. Subject, Message and HTMLFormat are read
 * through a freshly resolved configuration object, and a getter that finds its key absent stores
 * the default before returning it. Because of that, just reading a property can add keys to the
 * object.
 */
using System;

namespace NSGeneralSettings.NSAlertingOptions.NSEmail.NSW3C
{
    public static class O_W3C
    {
        /// <summary>
        /// Dotted configuration path; the class has no per-instance state, only this constant.
        /// </summary>
        const string OBJECT_ID = "General Settings.Alerting Options.Email.W3C";
        public static  System.String  Subject
        {
            get
            {
                System.String dfltVal = (String)"";
                if (!(_DObj.Vals.ContainsKey("Subject")))
                {
                    _DObj["Subject"] = (global::renrorel.ESMSettings.Data.DVal)dfltVal;
                }
                return (System.String)_DObj["Subject"];
            }
            set { _DObj["Subject"] = (global::renrorel.ESMSettings.Data.DVal)value; }
        }

        public static global::renrorel.ESMSettings.Data.DObj _DObj
        {
            get { return global::renrorel.ConfigMgr.LocObj(OBJECT_ID); }
        }

        /// <summary>
        /// Stored as a DVal; false is both the default and what an absent key becomes on first
        /// read.
        /// </summary>
        public static  System.Boolean  HTMLFormat
        {
            get
            {
                System.Boolean dfltVal = (Boolean)false;
                if (!(_DObj.Vals.ContainsKey("HTMLFormat")))
                {
                    _DObj["HTMLFormat"] = (global::renrorel.ESMSettings.Data.DVal)dfltVal;
                }
                return (System.Boolean)_DObj["HTMLFormat"];
            }
            set { _DObj["HTMLFormat"] = (global::renrorel.ESMSettings.Data.DVal)value; }
        }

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

    };
}
