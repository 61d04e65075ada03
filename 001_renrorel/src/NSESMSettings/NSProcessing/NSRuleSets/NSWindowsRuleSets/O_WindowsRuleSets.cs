/*
 * Gives static access to the Windows rule-set configuration object, resolved through
 * ConfigMgr.LocObj on each read.
 */
using renrorel;

namespace NSESMSettings.NSProcessing.NSRuleSets.NSWindowsRuleSets
{
    public static class O_WindowsRuleSets
    {
        private const string OBJECT_ID = "ESM Settings.Processing.Rule Sets.Windows";
        public static renrorel.ESMSettings.Data.DObj _DObj { get { return ConfigMgr.LocObj(OBJECT_ID); } }
    }
}
