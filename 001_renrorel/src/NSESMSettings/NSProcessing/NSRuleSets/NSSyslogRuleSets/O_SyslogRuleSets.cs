/*
 * Gives static access to the Syslog rule-set configuration object, resolved through
 * ConfigMgr.LocObj on each read.
 */
using renrorel;

namespace NSESMSettings.NSProcessing.NSRuleSets.NSSyslogRuleSets
{
    public static class O_SyslogRuleSets
    {
        private const string OBJECT_ID = "ESM Settings.Processing.Rule Sets.Syslog";
        public static renrorel.ESMSettings.Data.DObj _DObj { get { return ConfigMgr.LocObj(OBJECT_ID); } }
    }
}
