/*
 * Defines the eight syslog severity levels. Each member's implicit value equals the number in its
 * FD label, from Emergency = 0 to Debug = 7, so a lower value is more severe.
 */
using landetro.NSM.Attributes;

namespace landetro.NSM.Properties
{
    /// <summary>
    /// All the possible severities. Defined in the syslog protocol.
    /// </summary>
    [Order(false)]
    public enum Severity
    {
        [FD("0 - Emergency")]
        Emergency,
        [FD("1 - Alert")]
        Alert,
        [FD("2 - Critical")]
        Critical,
        [FD("3 - Error")]
        Error,
        [FD("4 - Warning")]
        Warning,
        [FD("5 - Notice")]
        Notice,
        [FD("6 - Informational")]
        Informational,
        [FD("7 - Debug")]
        Debug
    }
}
