/*
 * Defines the choices offered by service, daemon, command-line, VBScript and Exchange checks. Each
 * FD text completes a phrase in the check's settings, for example a service that is "running" or
 * output that "contains the string specified below:". VbScriptSuccessTypes adds exact equality
 * tests to the two contains tests that CommandLineSuccessTypes offers. No member has an explicit
 * value, so each takes its position from zero. Inserting or reordering members therefore changes
 * the number behind every later choice, and the first member is what an unset field holds.
 */
using landetro.NSM.Attributes;
namespace landetro.NSM.CustomProperties
{
    // Service status
    /// <summary>
    /// Service status
    /// </summary>
    public enum ServiceStatus
    {
        /// <summary>
        /// Running
        /// </summary>
        [FD("running")]
        Running,
        /// <summary>
        /// Stopped
        /// </summary>
        [FD("stopped")]
        Stoped
    }

    /// <summary>
    /// Chooses whether a service is matched by its internal name or by its display name;
    /// InternalName is 0, so an unset field matches by internal name.
    /// </summary>
    public enum ServiceNameRules
    {
        /// <summary>
        /// Use service name.
        /// </summary>
        [FD("with internal name")]
        InternalName,

        /// <summary>
        /// Use service display name.
        /// </summary>
        [FD("with display name")]
        DisplayName
    }

       // Daemon status
    /// <summary>
    /// Daemon status
    /// </summary>
    public enum DaemonStatusTypes
    {
        /// <summary>
        /// Daemon is running
        /// </summary>
        [FD("is running")]
        IsRunning,
        /// <summary>
        /// Daemon is stopped
        /// </summary>
        [FD("is stopped")]
        IsStopped
    }

    // CommandLine success types
    /// <summary>
    /// CommandLine success types
    /// </summary>
    public enum CommandLineSuccessTypes
    {
        /// <summary>
        /// Result contains
        /// </summary>
        [FD("contains the string specified below:")]
        ContainsString,
        /// <summary>
        /// Result does not contain
        /// </summary>
        [FD("does not contain the string specified below:")]
        NotContainsString
    }

    // VbScript success types
    /// <summary>
    /// VbScript success types
    /// </summary>
    public enum VbScriptSuccessTypes
    {
        /// <summary>
        /// Result is equal
        /// </summary>
        [FD("is equal")]
        IsEqual,
        /// <summary>
        /// Result is not equal
        /// </summary>
        [FD("is not equal")]
        IsNotEqual,
        /// <summary>
        /// Result contins the string
        /// </summary>
        [FD("contains the string specified below:")]
        ContainsString,
        /// <summary>
        /// Result does not contain the string.
        /// </summary>
        [FD("does not contain the string specified below:")]
        NotContainsString
    }

    // Exchange server type
    /// <summary>
    /// Exchange server type
    /// </summary>
    public enum ExchangeServerTypes
    {
        /// <summary>
        /// Exchange 2000
        /// </summary>
        [FD("Exchange 2000")]
        Exchange2000,
        /// <summary>
        /// Exchange 2003
        /// </summary>
        [FD("Exchange 2003")]
        Exchange2003,
        /// <summary>
        /// Exchange 2007
        /// </summary>
        [FD("Exchange 2007")]
        Exchange2007,
        /// <summary>
        /// Exchange 2010
        /// </summary>
        [FD("Exchange 2010")]
        Exchange2010,
        /// <summary>
        /// Exchange 2013
        /// </summary>
        [FD("Exchange 2013")]
        Exchange2013,
    }
}
