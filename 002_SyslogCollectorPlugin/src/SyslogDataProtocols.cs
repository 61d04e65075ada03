namespace SyslogDataProtocols
{
    /// <summary>
    /// Data protocol the host sends to start the syslog server; only its name is used.
    /// </summary>
    public class SyslogStartServer
    {
    }

    /// <summary>
    /// Data protocol the host sends to stop the syslog server; only its name is used.
    /// </summary>
    public class SyslogStopServer
    {
    }
}
