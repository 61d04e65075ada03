/*
 * Values the MISC checks read: user account flags (USER_INFO_2.usri2_flags), the audit flags of an
 * audit policy category (POLICY_AUDIT_EVENT_*) and the text of a successful ping.
 */
namespace landetro.NSM.Engine
{
    enum __LocalUserFlags
    {
        UF_ACCOUNTDISABLE = 0x0002
    }

    enum _POLICY_AUDIT_POLICY
    {
        POLICY_AUDIT_EVENT_SUCCESS = 0x0001,
        POLICY_AUDIT_EVENT_FAILURE = 0x0002
    }

    enum PingTestResultType
    {
        Success
    }
}
