/*
 * Resolves the root email alerting object and its one flag, UseInternalServer, which defaults to
 * false and is written into the object the first time it is read while absent.
 */
using System;

namespace NSGeneralSettings.NSAlertingOptions.NSEmail
{
    public static class O_Email
    {
        /// <summary>
        /// Looked up again from the path below on each access.
        /// </summary>
        public static global::renrorel.ESMSettings.Data.DObj _DObj
        {
            get { return global::renrorel.ConfigMgr.LocObj(OBJECT_ID); }
        }

        const string OBJECT_ID = "General Settings.Alerting Options.Email";
        public static  System.Boolean  UseInternalServer
        {
            get
            {
                System.Boolean dfltVal = (Boolean)false;
                if (!(_DObj.Vals.ContainsKey("UseInternalServer")))
                {
                    _DObj["UseInternalServer"] = (global::renrorel.ESMSettings.Data.DVal)dfltVal;
                }
                return (System.Boolean)_DObj["UseInternalServer"];
            }
            set { _DObj["UseInternalServer"] = (global::renrorel.ESMSettings.Data.DVal)value; }
        }

    };
}
