using System;
using renrorel.FilteringConfig;

namespace renrorel.RulesSettings
{
    /// <summary>
    /// Type of action to perform from Rule's processing abstraction
    /// </summary>
    public enum RuleActionType
    {
        Ignore = 0,
        UseDefault = 1,
        UseAProfile = 2
    }
    /// <summary>
    /// Different types of rules that can exist in the Rule settings list
    /// </summary>
    public enum RuleType
    {
        AllTypes = -1,
        WindowsEvents = 0,
        SyslogEvents = 1,
        W3CLogs = 2,
        SqlServerAudit = 3,
        CustomTextLog = 4,
        SNMPTraps = 5,
        OracleAudit = 6
    }
    /// <summary>
    /// Type of NOT for NOT rules.
    /// </summary>
    public enum NOTType
    {
        AnyTime = 0,
        InsideNOT = 1,
        OutsideNOT = 2
    }
}
