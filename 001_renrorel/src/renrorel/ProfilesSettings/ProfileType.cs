/*
 * Profile kinds with explicit values that leave 3 unassigned, so each stored number maps to one
 * member.
 */
namespace renrorel.ProfilesSettings
{
    public enum ProfileType
    {
        WindowsEvents = 0,
        SyslogEvents = 1,
        W3CEvents = 2,
        SqlServerAuditEvents = 4,
        CustomTextLogEvents = 5,
        SNMPTrapsEvents = 6,
        OracleAuditEvents = 7
    }
}
