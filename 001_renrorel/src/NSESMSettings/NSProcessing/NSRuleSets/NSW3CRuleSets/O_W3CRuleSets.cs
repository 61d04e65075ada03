/*
 * Gives static access to the W3C rule-set configuration object, resolved through ConfigMgr.LocObj
 * on each read.
 */
using renrorel;

namespace NSESMSettings.NSProcessing.NSRuleSets.NSW3CRuleSets
{
    public static class O_W3CRuleSets
    {
        private const string OBJECT_ID = "ESM Settings.Processing.Rule Sets.W3C";
        public static renrorel.ESMSettings.Data.DObj _DObj { get { return ConfigMgr.LocObj(OBJECT_ID); } }
    }
}
