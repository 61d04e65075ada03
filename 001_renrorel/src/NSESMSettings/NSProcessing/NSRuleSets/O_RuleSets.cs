/*
 * Resolves the Rule Sets configuration object, whose ID begins each per-source rule-set ID, on
 * every read.
 */
using renrorel;

namespace NSESMSettings.NSProcessing.NSRuleSets
{
    public static class O_RuleSets
    {
        private const string OBJECT_ID = "ESM Settings.Processing.Rule Sets";
        public static renrorel.ESMSettings.Data.DObj _DObj { get { return ConfigMgr.LocObj(OBJECT_ID); } }
    }
}
