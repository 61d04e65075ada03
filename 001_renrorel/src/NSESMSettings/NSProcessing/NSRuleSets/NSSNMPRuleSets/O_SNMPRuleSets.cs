/*
 * Gives static access to the SNMP Traps rule-set configuration object, resolved through
 * ConfigMgr.LocObj on each read.
 */
using renrorel;

namespace NSESMSettings.NSProcessing.NSRuleSets.NSSNMPRuleSets
{
    public static class O_SNMPRuleSets
    {
        private const string OBJECT_ID = "ESM Settings.Processing.Rule Sets.SNMP Traps";
        public static renrorel.ESMSettings.Data.DObj _DObj { get { return ConfigMgr.LocObj(OBJECT_ID); } }
    }
}
