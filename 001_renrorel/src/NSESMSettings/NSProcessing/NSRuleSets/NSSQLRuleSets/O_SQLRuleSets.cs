/*
 * Resolves the rule-set configuration object stored under the "Sql Audit" ID through
 * ConfigMgr.LocObj on every read.
 */
using renrorel;

namespace NSESMSettings.NSProcessing.NSRuleSets.NSSQLRuleSets
{
    public static class O_SQLRuleSets
    {
        private const string OBJECT_ID = "ESM Settings.Processing.Rule Sets.Sql Audit";
        public static renrorel.ESMSettings.Data.DObj _DObj { get { return ConfigMgr.LocObj(OBJECT_ID); } }
    }
}
