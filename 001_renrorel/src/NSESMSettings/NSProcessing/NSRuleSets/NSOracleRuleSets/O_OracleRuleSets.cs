/*
 * Gives static access to the Oracle Audit rule-set configuration object, resolved through
 * ConfigMgr.LocObj on each read.
 */
using renrorel;

namespace NSESMSettings.NSProcessing.NSRuleSets.NSOracleRuleSets
{
    public static class O_OracleRuleSets
    {
        private const string OBJECT_ID = "ESM Settings.Processing.Rule Sets.Oracle Audit";
        public static renrorel.ESMSettings.Data.DObj _DObj { get { return ConfigMgr.LocObj(OBJECT_ID); } }
    }
}
