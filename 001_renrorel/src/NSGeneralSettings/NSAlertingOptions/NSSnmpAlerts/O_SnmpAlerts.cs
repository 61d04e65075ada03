/*
 * Resolves the SnmpAlerts parent configuration object by path; it defines no typed settings of its
 * own.
 */
namespace NSGeneralSettings.NSAlertingOptions.NSSnmpAlerts
{
    public static class O_SnmpAlerts
    {
        public static global::renrorel.ESMSettings.Data.DObj _DObj
        {
            get { return global::renrorel.ConfigMgr.LocObj(OBJECT_ID); }
        }

        const string OBJECT_ID = "General Settings.Alerting Options.SnmpAlerts";}
}
