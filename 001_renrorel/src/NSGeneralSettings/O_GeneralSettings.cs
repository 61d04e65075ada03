/*
 * Resolves the root "General Settings" configuration object, under which all the alerting paths
 * sit.
 */
namespace NSGeneralSettings
{
    public static class O_GeneralSettings
    {
        public static global::renrorel.ESMSettings.Data.DObj _DObj
        {
            get { return global::renrorel.ConfigMgr.LocObj(OBJECT_ID); }
        }

        const string OBJECT_ID = "General Settings";
    }
}
